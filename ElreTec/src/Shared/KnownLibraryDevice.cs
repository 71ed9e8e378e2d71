/*
 * A device whose measurements are in the library: the database, a library folder or the cloud.
 * Old settings files name it ElreTec.Shared.Devices+KnownLibraryDevice or
 * ElreTec.Model.Library+KnownLibraryDevice; NamespaceRemappingBinder maps both to this type.
 */
using System;

namespace ElreTec.Shared.Devices
{
    [Serializable]
    public class KnownLibraryDevice
    {
        public string Name { get; set; }
        public string UniqueId { get; set; }
        public string MeasPointId { get; set; }
        /// <summary>
        /// Folder of the device's per-day CSV files (legacy library), empty for database devices.
        /// </summary>
        public string LibraryPath { get; set; }
        /// <summary>
        /// Library subfolder the device was found in (USB, Internal, PC or Wireless).
        /// </summary>
        public string Origin { get; set; }
        public bool ConnectedOnUsb { get; set; }
        public Structures.WirelessType WirelessDeviceType { get; set; } = Structures.WirelessType.None;
    }
}
