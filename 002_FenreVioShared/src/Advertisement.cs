/*
 * Holds the state every ad shares: its type, when it expires and whether it has been closed. An ad
 * counts as expired once Close has run or once its expiration time has passed. SetResponseData
 * stamps a new expiration time from ParseExpiration, and subclasses override it to read their own
 * data after calling the base version.
 */
using System;
using Windows.ApplicationModel;
using Windows.Storage;
using System.Globalization;
using Windows.Storage.Streams;
using Windows.UI.Core;
using System.Runtime.CompilerServices;
namespace FenreVio.Shared
{
    internal class Advertisement : IAdvertisement
    {
        internal const string ElemAdResponse = "adrsp";
        internal const string ElemAd = "ad";
        internal const string ElemRenderer = "rdr";        
        internal const string ElemParam = "prm";        

        internal const string AttrCode = "code";
        internal const string AttrMessage = "message";
        internal const string AttrStatus = "status";
        internal const string AttrValue = "value";

        internal const string AdResponseCodeNoAd = "2000";
        internal const string AdResponseStatusError = "err";
        internal const string AdResponseStatusOk = "ok";
                
        internal const string RapidAdsUrlProperty = "u";
        internal const string RapidAdsMessageProperty = "m";
        internal const int DefaultTTLMinutes = 30;

        private bool closed;

        private readonly Object lockObj = new Object();


        protected DateTime expirationTime = DateTime.Now;
        protected AdType adType;

        public Advertisement()
        {
        }

        public virtual void SetResponseData(object adResponseNode, string adNodeString, string prmNodeString)
        {
            // Passing null makes ParseExpiration fall back to the default, so every ad stays valid
            // for 30 minutes from this call and the arguments play no part here.
            expirationTime = ParseExpiration(null);
        }

        public bool Expired
        {
            get
            {
                // Closing ends validity at once, whatever time is left; otherwise the ad expires
                // exactly when UTC now reaches the stored time.
                return closed || (this.expirationTime <= DateTime.UtcNow);
            }
        }

        public bool HasBeenDisplayed
        {
            get;
            set;
        }

        public AdType AdType
        {
            get
            {
                return this.adType;
            }
        }

        
        public virtual void Close()
        {
            // The lock serializes concurrent Close calls, and the flag only ever moves from false
            // to true, so closing twice has no further effect.
            lock (lockObj)
            {
                if (!closed)
                {
                    closed = true;
                }
            }
        }

        /// <summary>
        /// Turns a TTL string in minutes into an absolute UTC time. For example "15" gives now plus
        /// 15 minutes, while null, "abc", "0" or "-5" all give now plus 30.
        /// </summary>
        internal static DateTime ParseExpiration(string adTTLMin)
        {
            DateTime now = DateTime.UtcNow;

            long minutesValidity = 0;
            if (adTTLMin != null)
            {
                try
                {
                    minutesValidity = Int64.Parse(adTTLMin, NumberFormatInfo.InvariantInfo);
                }
                catch (FormatException)
                {
                }
                catch (OverflowException)
                {
                }
            }

            if (minutesValidity <= 0)
            {
                minutesValidity = DefaultTTLMinutes;
            }

            // A TTL that parses but is too large, such as several trillion minutes, makes
            // AddMinutes throw, and then the default is used instead.
            try
            {
                return now.AddMinutes(minutesValidity);
            }
            catch (ArgumentOutOfRangeException)
            {
            }

            return now.AddMinutes(DefaultTTLMinutes);
        }
    }
}
