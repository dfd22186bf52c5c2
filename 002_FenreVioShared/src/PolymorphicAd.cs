/*
 * An ad drawn by a renderer at a URL, with the "ad" and "prm" JSON sections kept as strings to
 * pass on to it. When the factory builds it, the JSON wrapper is given first and SetResponseData
 * then fills it in. That call sets the expiry through the base class, picks the renderer URL from
 * the "rdr" array and stores the strings. The three-string constructor sets values directly and
 * stores no wrapper, so SetResponseData cannot be used on an instance built that way.
 */
using System;
using System.Collections.Generic;
namespace FenreVio.Shared
{
    internal class PolymorphicAd : Advertisement
    {
        internal const string AttrCanvas = "c";
        internal const string CanvasTypeHtml5Win8 = "html5_w8";
        internal const string CanvasTypeRapidAdsWin8 = "w8";
        private IJSONWrapper jsonWrapper;
        
        public string RendererUrl
        {
            get;
            internal set;
        }        

        public string AdParameters
        {
            get;
            internal set;
        }

        public string PrmParameters
        {
            get;
            internal set;
        }

        public PolymorphicAd(IJSONWrapper jsonWrapper)
        {
            this.adType = AdType.PolymorphicAd;
            this.jsonWrapper = jsonWrapper;
        }

        public PolymorphicAd(string rendererUrl, string adParameters, string prmParameters)
        {
            this.adType = AdType.PolymorphicAd;
            this.RendererUrl = rendererUrl;
            this.AdParameters = adParameters;
            this.PrmParameters = prmParameters;
        }

        public override void SetResponseData(object adResponseNode, string adNodeString, string prmNodeString)
        {
            base.SetResponseData(adResponseNode, adNodeString, prmNodeString);

            
            IList<object> rendererArray = jsonWrapper.ExtractNamedJsonArray(adResponseNode, Advertisement.ElemRenderer, false);

            this.RendererUrl = ExtractRendererUrl(rendererArray);
            this.AdParameters = adNodeString;
            this.PrmParameters = prmNodeString;
        }

        /// <summary>
        /// Scans the renderer entries in order and uses the first one whose "c" canvas is "w8" or
        /// "html5_w8", in any case. It takes that entry's "u" value, or its "value" value when "u"
        /// is empty, and stops there, so later entries are never tried. For example, [{c:"x"},
        /// {c:"W8", u:" a "}] gives "a". A result that is null or empty after trimming throws
        /// AdException.
        /// </summary>
        private string ExtractRendererUrl(IList<object> rendererArray)
        {
            string rendererUrl = null;

            for (int i = 0; i < rendererArray.Count; i++)
            {
                string canvas = jsonWrapper.ExtractStringPropertyValue(rendererArray[i], PolymorphicAd.AttrCanvas, false);
                if (canvas.Equals(PolymorphicAd.CanvasTypeRapidAdsWin8, StringComparison.OrdinalIgnoreCase) ||
                    canvas.Equals(PolymorphicAd.CanvasTypeHtml5Win8, StringComparison.OrdinalIgnoreCase))
                {
                    rendererUrl = jsonWrapper.ExtractStringPropertyValue(rendererArray[i], Advertisement.RapidAdsUrlProperty, true);
                    if (!string.IsNullOrEmpty(rendererUrl))
                    {
                        break;
                    }
                    else
                    {                        
                        rendererUrl = jsonWrapper.ExtractStringPropertyValue(rendererArray[i], Advertisement.AttrValue, false);
                        break;
                    }
                }
            }

            if (rendererUrl != null)
            {
                rendererUrl = rendererUrl.Trim();
            }
            
            if (string.IsNullOrEmpty(rendererUrl))
            {
                throw new AdException(AdErrorKind.InvalidServerResponse, "renderer URL is mandatory for a polymorphic ad");
            }

            return rendererUrl;
        }
    }
}
