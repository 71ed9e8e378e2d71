/*
 * Numbers the kinds of device the client handles. NoDevice is zero, the default value.
 */
namespace ElreTec.Shared {
	public enum DeviceType {
		NoDevice = 0,
		Usb = 1,
		Meter = 2,
		Esp32 = 3
	}
}
