/*
 * Stand-in for the Windows HID library (UsbLibrary) that USBProtocol talks to, written from
 * USBProtocol's calls alone. The real library reaches meters through the Windows HID API, which
 * does not exist here; this one lists no device unless the simulated meter (SimulatedMeter.cs) is
 * switched on with the environment variable ELRETEC_SIMULATED_METER, so the program also runs with
 * no meter. The simulated meter is listed under any vendor and product id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace UsbLibrary
{
    public class DataRecievedEventArgs : EventArgs
    {
        public byte[] data;

        public DataRecievedEventArgs(byte[] data)
        {
            this.data = data;
        }
    }

    public delegate void DataRecievedEventHandler(object sender, DataRecievedEventArgs args);

    public static class HIDDevice
    {
        /// <summary>
        /// Paths of the attached devices with this vendor and product id.
        /// </summary>
        public static List<string> GetAllDevices(int vid, int pid)
        {
            var devices = new List<string>();
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("ELRETEC_SIMULATED_METER")))
                devices.Add(SimulatedMeter.DevicePath);
            return devices;
        }
    }

    /// <summary>
    /// The opened device: reports sent to it go to the device.
    /// </summary>
    public abstract class SpecifiedDevice
    {
        public abstract void SendData(byte[] report);
    }

    public class UsbHidPort
    {
        public int ProductId { get; set; }
        public int VendorId { get; set; }
        public SpecifiedDevice SpecifiedDevice { get; protected set; }

        public event EventHandler OnSpecifiedDeviceRemoved;
        public event EventHandler OnSpecifiedDeviceArrived;
        public event EventHandler OnDeviceArrived;
        public event EventHandler OnDeviceRemoved;
        public event EventHandler OnDataSend;
        public event DataRecievedEventHandler OnDataRecieved;

        /// <summary>
        /// Device notifications come from the device itself here, not from window messages.
        /// </summary>
        public void RegisterHandle(IntPtr handle)
        {
        }

        public void ParseMessages(ref Message m)
        {
        }

        public void OpenSpecifiedDevice(string devicePath)
        {
            if (devicePath == SimulatedMeter.DevicePath)
                Arrived(new SimulatedMeter(this));
        }

        internal void Arrived(SpecifiedDevice device)
        {
            SpecifiedDevice = device;
            OnSpecifiedDeviceArrived?.Invoke(this, EventArgs.Empty);
        }

        internal void Removed()
        {
            SpecifiedDevice = null;
            OnSpecifiedDeviceRemoved?.Invoke(this, EventArgs.Empty);
        }

        internal void Received(byte[] report)
        {
            OnDataRecieved?.Invoke(this, new DataRecievedEventArgs(report));
        }
    }
}
