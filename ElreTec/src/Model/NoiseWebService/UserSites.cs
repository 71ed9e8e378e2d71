/*
 * A user's site entry, plus three device shapes. Those three have no access modifier, so they are
 * internal and visible only inside this assembly.
 */
using System;

namespace ElreTec.Model.NoiseWebService
{
    public class UserSites
    {
        public long ID { get; set; }
        public string SiteName { get; set; }
        public string SiteDescription { get; set; }
    }

    class Device
    {
        public long ID { get; set; }
        public string SoundMeterName { get; set; }
        /// <summary>
        /// Latitude and Longitude are nullable, so a device with no position reads as null rather
        /// than 0,0.
        /// </summary>
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
    }

    class DeviceWithLocation
    {
        /// <summary>
        /// One flat row that pairs a meter with its measurement location and its site, each given
        /// by id and name.
        /// </summary>
        public long SoundMeterID { get; set; }
        public string SoundMeterName { get; set; }
        public double? Latitude { get; set; }
        public double? Longitude { get; set; }
        public long MeasurementLocationID { get; set; }
        public string MeasurementLocationName { get; set; }
        public long SiteID { get; set; }
        public string SiteName { get; set; }
    }

    class DeviceDates
    {
        public int id { get; set; }
        public DateTime date { get; set; }
    }
}
