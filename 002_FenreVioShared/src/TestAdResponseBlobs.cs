/*
 * Holds canned JSON ad responses, one per ad format and size, and exposes them through one static
 * dictionary keyed by names such as Image_300x250. The responses are compile-time string
 * constants. The static constructor copies each one into Blobs under a key equal to its constant
 * name, so a caller indexes Blobs with that name and hands the string to whatever parses ad
 * responses. Three JSON shapes appear: a version 3.0 layout with an asset array under ad.cr.ast, a
 * version 1.0 layout with named child nodes under ad, and one flatter layout with a prm node. Each
 * T_ entry repeats its unprefixed twin and changes only the renderer script location in rdr.
 */
namespace FenreVio.Shared
{
    using System.Collections.Generic;

    /// <summary>
    /// This class provides sample response strings to use for testing.
    /// </summary>
    internal class TestAdResponseBlobs
    {
        #region Private string members containing sample responses

        /// <summary>
        /// Version 3.0 response shape. Everything sits under adrsp, the creative is ad.cr with type
        /// RapidAd, and ad.cr.ast is an array of assets told apart by their type field (image,
        /// phone and uri here). Sizes, ttl and code are JSON strings, not numbers, so a consumer
        /// must parse "600" to get 600. In the verbatim literal a doubled quote is one quote, and
        /// \/ stays as two characters, which a JSON parser turns into a plain slash. The single rdr
        /// entry names the image renderer script for class html5_w8.
        /// </summary>
        private const string Image_160x600 = 
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""600"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_160x600.jpg"", ""w"": ""160"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Same 3.0 shape as the 160x600 entry, but with five assets in this order: the 250 by 250
        /// image, a 1918 by 980 background image, a 640 by 360 mp4 video, then the phone and uri
        /// entries. The rdr entry names the imageToImage renderer instead of the plain image one.
        /// Code that picks a renderer from rdr therefore gets a different script for this key.
        /// </summary>
        private const string Image_250x250 = 
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [ { ""alt"": ""Microsoft"", ""h"": ""250"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_250x250.jpg"", ""w"": ""250"" }, { ""alt"": ""Microsoft"", ""h"": ""980"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/grandbg_01.jpg"", ""w"": ""1918"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.imageToImage.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Holds the same fields as the 250x250 entry, but in a different order. The adrsp metadata
        /// (adsrc, code, rdr, status, version) comes before ad, and inside ad, ttl precedes cr and
        /// cr.type precedes ast. A parser that reads by property name gets the same values as for
        /// the other image blobs. Its rdr names the imageToVideo renderer, and the asset list still
        /// holds the image, background, video, phone and uri entries.
        /// </summary>
        private const string Image_300x250 = 
            @"{ ""adrsp"": { ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.imageToVideo.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"", ""ad"": { ""ttl"": ""300"", ""cr"": { ""type"": ""RapidAd"", ""ast"": [ { ""alt"": ""Microsoft"", ""h"": ""250"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_300x250.jpg"", ""w"": ""300"" }, { ""alt"": ""Microsoft"", ""h"": ""980"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/grandbg_01.jpg"", ""w"": ""1918"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" } } } } }";

        /// <summary>
        /// Single-image 3.0 response: one image asset whose w and h strings (300 and 600) match the
        /// key, followed by the phone and uri assets, with the plain image renderer. The 320x480,
        /// 320x50 and 728x90 entries below keep this exact layout and change only the image file
        /// and its w and h.
        /// </summary>
        private const string Image_300x600 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""600"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_300x600.jpg"", ""w"": ""300"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Portrait variant of the single-image layout, with w "320" and h "480".
        /// </summary>
        private const string Image_320x480 = 
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""480"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_320x480.jpg"", ""w"": ""320"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Banner variant with w "320" and h "50". The impression event under evt (action impr) and
        /// the ttl of "300" match the other image responses.
        /// </summary>
        private const string Image_320x50 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""50"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_320x50.jpg"", ""w"": ""320"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Widest single-image case, with w "728" and h "90", the same image renderer, and the same
        /// trailing phone and uri assets.
        /// </summary>
        private const string Image_728x90 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""90"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_728x90.jpg"", ""w"": ""728"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Version 1.0 response shape, which differs from the 3.0 one. Here adrsp carries ver, id
        /// and cid instead of version and mguid, and ad is an object of named nodes rather than an
        /// asset array. Each node has a short type code t (txt, img or url), with text in tx and
        /// links in u. Background gives w "160" and h "120", and rdr names the imageText renderer.
        /// ClickUrl and ImpUrl carry the same u value.
        /// </summary>
        private const string ImageText_160x120 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.imageText.js"" } ], ""ad"": { ""Text"": { ""t"": ""txt"", ""tx"": ""Join the launch special and buy Gears of War 3 for only $39.99"" }, ""Background"": { ""t"": ""img"", ""w"": ""160"", ""h"": ""120"", ""u"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/imgtxt_160x120.png"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } }}}";

        /// <summary>
        /// The tx text holds the JSON escape \r\n as four literal characters in this verbatim
        /// string. Only a JSON parser turns it into a carriage return and line feed, which gives
        /// two lines of ad text after parsing. The Background node is 160 by 160 and points to a
        /// png.
        /// </summary>
        private const string ImageText_160x160 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.imageText.js"" } ], ""ad"": { ""Text"": { ""t"": ""txt"", ""tx"": ""Gears of War 3.\r\nOnly at Gamestop"" }, ""Background"": { ""t"": ""img"", ""w"": ""160"", ""h"": ""160"", ""u"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/imgtxt_160x160.png"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } }}}";

        /// <summary>
        /// Same 1.0 imageText layout with a 250 by 250 background. Along with its T_ twin, this is
        /// the only imageText entry whose background u ends in .jpg rather than .png.
        /// </summary>
        private const string ImageText_250x250 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.imageText.js"" } ], ""ad"": { ""Text"": { ""t"": ""txt"", ""tx"": ""Reserve your copy today and wipe all Locust from the planet in Gears of War 3"" }, ""Background"": { ""t"": ""img"", ""w"": ""250"", ""h"": ""250"", ""u"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/imgtxt_250x250.jpg"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } }}}";

        /// <summary>
        /// Banner-sized imageText case, with Background w "320" and h "50" and a single-line tx.
        /// </summary>
        private const string ImageText_320x50 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.imageText.js"" } ], ""ad"": { ""Text"": { ""t"": ""txt"", ""tx"": ""Wipe all Locust from the planet in Gears of War 3"" }, ""Background"": { ""t"": ""img"", ""w"": ""320"", ""h"": ""50"", ""u"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/imgtxt_320x50.png"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } }}}";

        /// <summary>
        /// Text creative in the 3.0 shape. The ast array holds two text assets told apart by name
        /// (title and description), a uri asset with both label and value, and a 640 by 360 video
        /// asset. The description contains \r\n\r\n escapes, so after parsing it has three
        /// paragraphs separated by blank lines. rdr names the textToVideo renderer, and mguid
        /// differs from the one in the image responses.
        /// </summary>
        private const string Text_300x250 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [ { ""name"": ""title"", ""type"": ""text"", ""value"": ""Gears of War 3 on Sale Now!"" }, { ""name"": ""description"", ""type"": ""text"", ""value"": ""Pre-order your copy today and receive a life-sized plush toy of the gun blade used by Marcus.\r\n\r\nAlso get $30 off additional purchases for your strategy guide and a wool map of the game's secret locations.\r\n\r\nGet it now while supplies last."" }, { ""label"": ""http:\/\/www.microsoft.com"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }],""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" },""type"": ""RapidAd"" },""ttl"": ""300"" },""adsrc"": ""ECN"",""code"": ""0"",""message"": ""No error"",""mguid"": ""6725e561-eb52-4acb-8eba-5a82736fedd0"",""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.textToVideo.js"" }],""status"": ""ok"",""test"": ""1"",""type"": ""SingletonAd"",""version"": ""3.0"" }}";

        /// <summary>
        /// Short text case. The description is one sentence with no line breaks, and rdr names the
        /// plain text renderer rather than textToVideo even though a video asset is still present.
        /// The uri asset's label and value are different strings here, unlike in the 300x250 text
        /// entry, so displayed label and link target do not match.
        /// </summary>
        private const string Text_320x50 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [ { ""name"": ""title"", ""type"": ""text"", ""value"": ""Gears of War 3 on Sale Now!"" }, { ""name"": ""description"", ""type"": ""text"", ""value"": ""Pre-order your copy today and receive a life-sized plush toy of the gun blade used by Marcus."" }, { ""label"": ""http:\/\/www.contoso.com"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" } ],""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" },""type"": ""RapidAd"" },""ttl"": ""300"" },""adsrc"": ""ECN"",""code"": ""0"",""message"": ""No error"",""mguid"": ""6725e561-eb52-4acb-8eba-5a82736fedd0"",""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.text.js"" }],""status"": ""ok"",""test"": ""1"",""type"": ""SingletonAd"",""version"": ""3.0"" }}";

        /// <summary>
        /// This string is character-for-character the same as the Text_300x250 constant; only the
        /// dictionary key that reaches it differs.
        /// </summary>
        private const string Text_320x250 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [ { ""name"": ""title"", ""type"": ""text"", ""value"": ""Gears of War 3 on Sale Now!"" }, { ""name"": ""description"", ""type"": ""text"", ""value"": ""Pre-order your copy today and receive a life-sized plush toy of the gun blade used by Marcus.\r\n\r\nAlso get $30 off additional purchases for your strategy guide and a wool map of the game's secret locations.\r\n\r\nGet it now while supplies last."" }, { ""label"": ""http:\/\/www.microsoft.com"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }],""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" },""type"": ""RapidAd"" },""ttl"": ""300"" },""adsrc"": ""ECN"",""code"": ""0"",""message"": ""No error"",""mguid"": ""6725e561-eb52-4acb-8eba-5a82736fedd0"",""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.textToVideo.js"" }],""status"": ""ok"",""test"": ""1"",""type"": ""SingletonAd"",""version"": ""3.0"" }}";

        /// <summary>
        /// 1.0-shape video response. ad holds a Video node (t video, w "320", h "180", an mp4 in
        /// u), a ClickUrl, a Text node and an ImpUrl. The dimensions a parser reads come from the
        /// Video node, not from the key, and rdr names the video renderer.
        /// </summary>
        private const string Video_300x250 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.video.js"" } ], ""ad"": { ""Video"": { ""t"": ""video"", ""w"": ""320"", ""h"": ""180"", ""u"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_320x180.mp4"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""Text"": { ""t"": ""txt"", ""tx"": ""Gears of War 3. Only at Gamestop"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } } }}";

        /// <summary>
        /// Identical text to the Video_300x250 constant, including the 320 by 180 Video node, so
        /// the two keys resolve to equal strings.
        /// </summary>
        private const string Video_320x480 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.video.js"" } ], ""ad"": { ""Video"": { ""t"": ""video"", ""w"": ""320"", ""h"": ""180"", ""u"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_320x180.mp4"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""Text"": { ""t"": ""txt"", ""tx"": ""Gears of War 3. Only at Gamestop"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } } }}";

        /// <summary>
        /// First of the T_ twins. Every field matches Image_160x600 except the rdr value, which
        /// loads the html5_w8 image script from a different host and path. Switching between
        /// Image_160x600 and T_Image_160x600 therefore changes only where the renderer script comes
        /// from.
        /// </summary>
        private const string T_Image_160x600 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""600"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_160x600.jpg"", ""w"": ""160"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Twin of Image_250x250, with the same five assets and the imageToImage script taken from
        /// the alternate renderer location.
        /// </summary>
        private const string T_Image_250x250 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [ { ""alt"": ""Microsoft"", ""h"": ""250"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_250x250.jpg"", ""w"": ""250"" }, { ""alt"": ""Microsoft"", ""h"": ""980"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/grandbg_01.jpg"", ""w"": ""1918"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.imageToImage.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Twin of Image_300x250 that keeps its reordered keys (metadata before ad, ttl before cr),
        /// so that ordering exists for both renderer locations.
        /// </summary>
        private const string T_Image_300x250 =
            @"{ ""adrsp"": { ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.imageToVideo.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"", ""ad"": { ""ttl"": ""300"", ""cr"": { ""type"": ""RapidAd"", ""ast"": [ { ""alt"": ""Microsoft"", ""h"": ""250"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_300x250.jpg"", ""w"": ""300"" }, { ""alt"": ""Microsoft"", ""h"": ""980"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/grandbg_01.jpg"", ""w"": ""1918"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" } } } } }";

        /// <summary>
        /// Twin of Image_300x600, with the image renderer loaded from the alternate location.
        /// </summary>
        private const string T_Image_300x600 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""600"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_300x600.jpg"", ""w"": ""300"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Twin of Image_320x480; only rdr differs.
        /// </summary>
        private const string T_Image_320x480 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""480"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_320x480.jpg"", ""w"": ""320"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Twin of Image_320x50; only rdr differs.
        /// </summary>
        private const string T_Image_320x50 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""50"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_320x50.jpg"", ""w"": ""320"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// Twin of Image_728x90; only rdr differs. This closes the set of seven T_ image responses.
        /// </summary>
        private const string T_Image_728x90 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [{ ""alt"": ""Microsoft"", ""h"": ""90"", ""media"": ""image\/jpeg"", ""type"": ""image"", ""uri"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/image_728x90.jpg"", ""w"": ""728"" }, { ""type"": ""phone"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"", ""value"": ""18005553792"" }, { ""label"": ""Tag line below the image"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" } ], ""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" }, ""type"": ""RapidAd"" }, ""ttl"": ""300"" }, ""adsrc"": ""ECN"", ""code"": ""0"", ""message"": ""No error"", ""mguid"": ""73eeacb4-0255-473c-9b6c-a3ded5ef7aab"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.image.js"" } ], ""status"": ""ok"", ""test"": ""1"", ""type"": ""SingletonAd"", ""version"": ""3.0"" }}";

        /// <summary>
        /// The T_ twins of the 1.0 imageText responses start here. Each keeps the Text, Background,
        /// ClickUrl and ImpUrl nodes of its unprefixed twin and changes only the imageText script
        /// location.
        /// </summary>
        private const string T_ImageText_160x120 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.imageText.js"" } ], ""ad"": { ""Text"": { ""t"": ""txt"", ""tx"": ""Join the launch special and buy Gears of War 3 for only $39.99"" }, ""Background"": { ""t"": ""img"", ""w"": ""160"", ""h"": ""120"", ""u"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/imgtxt_160x120.png"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } }}}";

        /// <summary>
        /// Twin of ImageText_160x160, so its tx still carries the \r\n escape that becomes a line
        /// break after parsing.
        /// </summary>
        private const string T_ImageText_160x160 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.imageText.js"" } ], ""ad"": { ""Text"": { ""t"": ""txt"", ""tx"": ""Gears of War 3.\r\nOnly at Gamestop"" }, ""Background"": { ""t"": ""img"", ""w"": ""160"", ""h"": ""160"", ""u"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/imgtxt_160x160.png"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } }}}";

        /// <summary>
        /// Twin of ImageText_250x250, still with a jpg background.
        /// </summary>
        private const string T_ImageText_250x250 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.imageText.js"" } ], ""ad"": { ""Text"": { ""t"": ""txt"", ""tx"": ""Reserve your copy today and wipe all Locust from the planet in Gears of War 3"" }, ""Background"": { ""t"": ""img"", ""w"": ""250"", ""h"": ""250"", ""u"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/imgtxt_250x250.jpg"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } }}}";

        /// <summary>
        /// Twin of ImageText_320x50, with the same 320 by 50 png background and single-line tx.
        /// </summary>
        private const string T_ImageText_320x50 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.imageText.js"" } ], ""ad"": { ""Text"": { ""t"": ""txt"", ""tx"": ""Wipe all Locust from the planet in Gears of War 3"" }, ""Background"": { ""t"": ""img"", ""w"": ""320"", ""h"": ""50"", ""u"": ""http:\/\/ads1.msn.com\/ads\/abuimg\/w8\/assets\/gow\/imgtxt_320x50.png"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } }}}";

        /// <summary>
        /// First T_ twin of the 3.0 text responses. It matches Text_300x250 apart from the
        /// textToVideo script location.
        /// </summary>
        private const string T_Text_300x250 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [ { ""name"": ""title"", ""type"": ""text"", ""value"": ""Gears of War 3 on Sale Now!"" }, { ""name"": ""description"", ""type"": ""text"", ""value"": ""Pre-order your copy today and receive a life-sized plush toy of the gun blade used by Marcus.\r\n\r\nAlso get $30 off additional purchases for your strategy guide and a wool map of the game's secret locations.\r\n\r\nGet it now while supplies last."" }, { ""label"": ""http:\/\/www.microsoft.com"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }],""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" },""type"": ""RapidAd"" },""ttl"": ""300"" },""adsrc"": ""ECN"",""code"": ""0"",""message"": ""No error"",""mguid"": ""6725e561-eb52-4acb-8eba-5a82736fedd0"",""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.textToVideo.js"" }],""status"": ""ok"",""test"": ""1"",""type"": ""SingletonAd"",""version"": ""3.0"" }}";

        /// <summary>
        /// Twin of Text_320x50, keeping the plain text renderer and the uri label that differs from
        /// its value.
        /// </summary>
        private const string T_Text_320x50 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [ { ""name"": ""title"", ""type"": ""text"", ""value"": ""Gears of War 3 on Sale Now!"" }, { ""name"": ""description"", ""type"": ""text"", ""value"": ""Pre-order your copy today and receive a life-sized plush toy of the gun blade used by Marcus."" }, { ""label"": ""http:\/\/www.contoso.com"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" } ],""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" },""type"": ""RapidAd"" },""ttl"": ""300"" },""adsrc"": ""ECN"",""code"": ""0"",""message"": ""No error"",""mguid"": ""6725e561-eb52-4acb-8eba-5a82736fedd0"",""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.text.js"" }],""status"": ""ok"",""test"": ""1"",""type"": ""SingletonAd"",""version"": ""3.0"" }}";

        /// <summary>
        /// Twin of Text_320x250, and therefore the same string as T_Text_300x250.
        /// </summary>
        private const string T_Text_320x250 =
            @"{ ""adrsp"": { ""ad"": { ""cr"": { ""ast"": [ { ""name"": ""title"", ""type"": ""text"", ""value"": ""Gears of War 3 on Sale Now!"" }, { ""name"": ""description"", ""type"": ""text"", ""value"": ""Pre-order your copy today and receive a life-sized plush toy of the gun blade used by Marcus.\r\n\r\nAlso get $30 off additional purchases for your strategy guide and a wool map of the game's secret locations.\r\n\r\nGet it now while supplies last."" }, { ""label"": ""http:\/\/www.microsoft.com"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" }, { ""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }],""evt"": { ""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345"" },""type"": ""RapidAd"" },""ttl"": ""300"" },""adsrc"": ""ECN"",""code"": ""0"",""message"": ""No error"",""mguid"": ""6725e561-eb52-4acb-8eba-5a82736fedd0"",""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.textToVideo.js"" }],""status"": ""ok"",""test"": ""1"",""type"": ""SingletonAd"",""version"": ""3.0"" }}";

        /// <summary>
        /// Twin of Video_300x250, with the video script loaded from the alternate location; the
        /// Video node is still 320 by 180.
        /// </summary>
        private const string T_Video_300x250 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.video.js"" } ], ""ad"": { ""Video"": { ""t"": ""video"", ""w"": ""320"", ""h"": ""180"", ""u"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_320x180.mp4"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""Text"": { ""t"": ""txt"", ""tx"": ""Gears of War 3. Only at Gamestop"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } } }}";

        /// <summary>
        /// Same string as T_Video_300x250, just as the two unprefixed video entries are equal to
        /// each other.
        /// </summary>
        private const string T_Video_320x480 =
            @"{ ""adrsp"": { ""ver"": ""1.0"", ""id"": ""978324974365"", ""cid"": ""123456789012"", ""status"": ""ok"", ""rdr"": [ { ""c"": ""html5_w8"", ""value"": ""http:\/\/devhost.example\/ads\/w8\/renderers\/microsoft.advertising.renderers.html5.video.js"" } ], ""ad"": { ""Video"": { ""t"": ""video"", ""w"": ""320"", ""h"": ""180"", ""u"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_320x180.mp4"" }, ""ClickUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" }, ""Text"": { ""t"": ""txt"", ""tx"": ""Gears of War 3. Only at Gamestop"" }, ""ImpUrl"": { ""t"": ""url"", ""u"": ""http:\/\/g.msn.com\/456"" } } }}";

        /// <summary>
        /// Third response shape. It has no adrsp wrapper, top-level f and v fields, and rdr entries
        /// keyed c and u rather than c and value, with class w8 instead of html5_w8. The ad.cr
        /// creative matches the Text_320x50 one, so a parser can be checked on the new envelope
        /// against content already known from the older shape. The extra prm node holds identifier
        /// strings and timestamp fields that no other blob carries.
        /// </summary>
        private const string Text_320x50_NewJSON =
            @"{""f"": ""raf"", ""v"": ""1.0"", ""rdr"": [{""c"": ""w8"", ""u"": ""http:\/\/ads1.msn.com\/ads\/w8\/20120223\/microsoft.advertising.renderers.html5.text.js"" }], ""ad"": {""cr"": {""ast"": [{""name"": ""title"", ""type"": ""text"", ""value"": ""Gears of War 3 on Sale Now!""}, {""name"": ""description"", ""type"": ""text"", ""value"": ""Pre-order your copy today and receive a life-sized plush toy of the gun blade used by Marcus.""}, { ""label"": ""http:\/\/www.contoso.com"", ""type"": ""uri"", ""value"": ""http:\/\/www.microsoft.com"" }, {""alt"": ""Microsoft"", ""h"": ""360"", ""media"": ""video\/mp4"", ""type"": ""video"", ""uri"": ""http:\/\/msnads.dl.msecn.net\/w8\/gears_of_war_3_dust_to_dust_640x360.mp4"", ""w"": ""640"" }], ""evt"": {""action"": ""impr"", ""uri"": ""http:\/\/contoso.com\/track?id=1235345345""}, ""type"": ""RapidAd""}, ""ttl"": ""300"" }, ""prm"": { ""_id"": ""1000000000000188"", ""_pid"": ""23452345"", ""_tid"": ""3456365"", ""time"": ""10:23:47"", ""date"": ""20110112"" }}";


        #endregion // private strings

        /// <summary>
        /// The test string blobs.
        /// </summary>
        public static Dictionary<string, string> Blobs = new Dictionary<string, string>();

        /// <summary>
        /// Static initializer for this class.
        /// </summary>
        static TestAdResponseBlobs()
        {
            // populate the dictionary with the images
            Blobs.Add("Image_160x600", Image_160x600);
            // The static constructor runs once, before Blobs is first read, so the table is full
            // by the time any caller indexes it. Dictionary.Add throws ArgumentException on a
            // repeated key. A new entry therefore needs a key not used elsewhere in this
            // constructor, or type initialization fails and every later access to the class throws
            // TypeInitializationException.
            Blobs.Add("Image_250x250", Image_250x250);
            // Keys repeat the constant names exactly. The default string comparer is ordinal and
            // case-sensitive, so a lookup of image_300x250 in lower case finds nothing.
            Blobs.Add("Image_300x250", Image_300x250);
            Blobs.Add("Image_300x600", Image_300x600);
            // Here insertion order differs from the order of the constant declarations (320x50
            // before 320x480). Lookups go by key, so this order has no effect on indexing.
            Blobs.Add("Image_320x50", Image_320x50);
            Blobs.Add("Image_320x480", Image_320x480);
            // Seven image keys end here. Reading a missing key through the indexer throws
            // KeyNotFoundException, while TryGetValue returns false instead.
            Blobs.Add("Image_728x90", Image_728x90);

            // populate the dictionary with the imageTexts
            Blobs.Add("ImageText_160x120", ImageText_160x120);
            // Each imageText key maps to a 1.0-shape blob, so a caller parsing these must handle
            // the named-node layout rather than the ast array.
            Blobs.Add("ImageText_160x160", ImageText_160x160);
            Blobs.Add("ImageText_250x250", ImageText_250x250);
            Blobs.Add("ImageText_320x50", ImageText_320x50);

            // populate the dictionary with the texts
            Blobs.Add("Text_300x250", Text_300x250);
            // Text_320x50 is the only text key whose renderer is the plain text script; the other
            // two text keys map to equal strings that use textToVideo.
            Blobs.Add("Text_320x50", Text_320x50);
            Blobs.Add("Text_320x250", Text_320x250);

            // populate the dictionary with the videos
            Blobs.Add("Video_300x250", Video_300x250);
            // Both video keys hold the same string, so parsing either one yields equal values.
            Blobs.Add("Video_320x480", Video_320x480);

            // populate the dictionary with the images
            Blobs.Add("T_Image_160x600", T_Image_160x600);
            // The T_ keys mirror the unprefixed ones one for one. Putting T_ in front of any key
            // above selects the same ad, served with the alternate renderer location.
            Blobs.Add("T_Image_250x250", T_Image_250x250);
            Blobs.Add("T_Image_300x250", T_Image_300x250);
            Blobs.Add("T_Image_300x600", T_Image_300x600);
            Blobs.Add("T_Image_320x50", T_Image_320x50);
            Blobs.Add("T_Image_320x480", T_Image_320x480);
            Blobs.Add("T_Image_728x90", T_Image_728x90);

            // populate the dictionary with the imageTexts
            Blobs.Add("T_ImageText_160x120", T_ImageText_160x120);
            // T_ imageText keys. As with the image set, each blob differs from its unprefixed twin
            // only in the rdr value.
            Blobs.Add("T_ImageText_160x160", T_ImageText_160x160);
            Blobs.Add("T_ImageText_250x250", T_ImageText_250x250);
            Blobs.Add("T_ImageText_320x50", T_ImageText_320x50);

            // populate the dictionary with the texts
            Blobs.Add("T_Text_300x250", T_Text_300x250);
            // T_Text_320x50 keeps the plain text renderer, matching its unprefixed twin.
            Blobs.Add("T_Text_320x50", T_Text_320x50);
            Blobs.Add("T_Text_320x250", T_Text_320x250);

            // populate the dictionary with the videos
            Blobs.Add("T_Video_300x250", T_Video_300x250);
            // With this key the table holds 16 unprefixed and 16 T_ entries. The NewJSON key added
            // next has no T_ twin and brings the total to 33.
            Blobs.Add("T_Video_320x480", T_Video_320x480);

            // test the newest JSON (mentions prm node which is new)
            Blobs.Add("Text_320x50_NewJSON", Text_320x50_NewJSON);
        }
    }
}
