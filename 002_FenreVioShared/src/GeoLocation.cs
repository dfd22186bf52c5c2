/*
 * A latitude/longitude pair in which (0, 0) stands for "no location", so a point lying exactly at
 * zero, zero also reads as undefined.
 */
namespace FenreVio.Shared
{
    internal struct GeoLocation
    {
        public GeoLocation(double latitude, double longitude)
            : this()
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }

        public double Longitude { get; set; }

        public bool IsDefined { 
            get
            {
                return (Latitude != 0 || Longitude != 0);
            } 
        }
        
    }
}
