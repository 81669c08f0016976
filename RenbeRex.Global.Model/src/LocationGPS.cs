/*
 * Records one GPS fix as a data contract: position, altitude, bearing, speed and accuracy, with a
 * Has flag for the optional values, the provider, a mock-provider flag, raw time fields and a
 * detection date. The two _String properties give latitude and longitude with a dot as decimal
 * separator and carry no DataMember, so they are never serialized.
 */
using System;
using System.Runtime.Serialization;

namespace RenbeRex.Global.Model
{
    [DataContract]
    [Serializable]
    public class LocationGPS
    {
        [DataMember]
        public float Accuracy { get; set; }

        [DataMember]
        public double Altitude { get; set; }

        [DataMember]
        public float Bearing { get; set; }

        [DataMember]
        public long ElapsedRealtimeNanos { get; set; }

        [DataMember]
        public bool HasAccuracy { get; set; }

        [DataMember]
        public bool HasAltitude { get; set; }

        [DataMember]
        public bool HasBearing { get; set; }

        [DataMember]
        public bool HasSpeed { get; set; }

        [DataMember]
        public bool IsFromMockProvider { get; set; }

        [DataMember]
        public double Latitude { get; set; }

        public string Latitude_String
        {
            get
            {
                // ToString() follows the current culture, so under a culture that uses a comma
                // 45.5 comes out as "45,5" and the Replace turns it into "45.5".
                return this.Latitude.ToString().Replace(",", ".").ToString();
            }
        }

        [DataMember]
        public double Longitude { get; set; }

        /// <summary>
        /// Same conversion as Latitude_String, for the longitude.
        /// </summary>
        public string Longitude_String
        {
            get
            {
                return this.Longitude.ToString().Replace(",", ".").ToString();
            }
        }
        [DataMember]
        public string Provider { get; set; }

        [DataMember]
        public float Speed { get; set; }

        [DataMember]
        public long Time { get; set; }

        [DataMember]
        public DateTime DateDetection { get; set; }
    }
}
