/*
 * Decides when noise alarm mails are sent, using three inputs: measurements from wireless devices,
 * high-resolution records and real-time level meter data. A wireless measurement with a positive
 * EmailAlarmCounter sends a mail at most once every five minutes per device, with send times
 * tracked in _deviceSendTimes. Records and real-time data go to one AlarmMonitorDevice per device.
 * That monitor sends only after the level has stayed above the device's threshold for its
 * AlarmDelay, and at most once per minute. Monitors are created in the constructor for USB and
 * MQTT devices, and later for each device reported by Common.OnKnownDeviceAdded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ElreTec.Shared;
using ElreTec.Model;
using ElreTec.DebugTools;

namespace ElreTec.Controller
{
    public class AlarmMonitor
    {
        /// <summary>
        /// Holds at most one monitor per UniqueId for devices added later, because the add handler
        /// checks for an existing one. The constructor adds one for each qualifying entry in
        /// KnownDevices without that check.
        /// </summary>
        private List<AlarmMonitorDevice> _deviceMonitors = new List<AlarmMonitorDevice>();
        /// <summary>
        /// Holds at most one entry per device, because MessageWasSent removes the old entry before
        /// adding a new one.
        /// </summary>
        private List<DeviceEmailTime> _deviceSendTimes = new List<DeviceEmailTime>();

        public AlarmMonitor()
        {
            if (Common.KnownDevices != null)
            {
                foreach (var dev in Common.KnownDevices)
                {
                    // At start-up only USB-connected and MQTT wireless devices get a monitor.
                    // Devices added later get one whatever their connection type.
                    if (dev.ConnectedOnUsb || dev.WirelessDeviceType  == Shared.Structures.WirelessType.Mqtt)
                    {
                        AlarmMonitorDevice ana = new AlarmMonitorDevice(dev);
                        _deviceMonitors.Add(ana);
                    }
                }
            }
            // Every handler is attached to a static event, so it keeps receiving events for as
            // long as those events hold it.
            WirelessDevices.OnMeasurementReceived += WirelessDevices_OnMeasurementReceived;
            Common.OnNewHighResRecord += Common_OnNewHighResRecord;
            Common.OnKnownDeviceAdded += Common_OnKnownDeviceAdded;
        }

        private void Common_OnKnownDeviceAdded(KnownDevice newDev)
        {
            if (!_deviceMonitors.Exists( x=> x._device.UniqueId == newDev.UniqueId))
            {
                AlarmMonitorDevice ana = new AlarmMonitorDevice(newDev);
                _deviceMonitors.Add(ana);
            }
        }

        /// <summary>
        /// Allows a send when the device has no recorded send or its last one is at least five
        /// minutes old: a mail at 10:00 blocks another until 10:05. It only reads state;
        /// MessageWasSent must be called to start a new window.
        /// </summary>
        private bool IsValidForSend(KnownDevice device)
        {
            const int cTimeBetweenEmailsMin = 5;

            bool send = true;
            if (_deviceSendTimes.Exists(x=> x.Device.UniqueId == device.UniqueId))
            {
                DeviceEmailTime emailTime = _deviceSendTimes.First(x => x.Device.UniqueId == device.UniqueId);
                if ((DateTime.Now - emailTime.SendTime).TotalMinutes >= cTimeBetweenEmailsMin)
                    send = true;
                else
                    send = false;
            }
            return send;
        }

        private void MessageWasSent(KnownDevice device)
        {
            if (_deviceSendTimes.Exists(x => x.Device.UniqueId == device.UniqueId))
            {
                DeviceEmailTime emailTime = _deviceSendTimes.First(x => x.Device.UniqueId == device.UniqueId);
                _deviceSendTimes.Remove(emailTime);
            }
            DeviceEmailTime newTime = new DeviceEmailTime()
            {
                SendTime = DateTime.Now,
                Device = device
            };
            _deviceSendTimes.Add(newTime);
        }

        /// <summary>
        /// No threshold or delay is checked here: a positive EmailAlarmCounter is enough, subject
        /// only to the five-minute limit. The level reported in the mail is LAeq1sMax.
        /// </summary>
        private void WirelessDevices_OnMeasurementReceived(int id, Common.MeasurementFromWirelessV2 meas, int rssi)
        {
            try
            {
                KnownDevice dev = Common.DeviceFromUniqueId(id.ToString());

                if (meas.EmailAlarmCounter > 0)        
                {
                    if (IsValidForSend(dev) == true)
                    {
                        AlarmEmail email = new AlarmEmail();
                        email.SendAlarmEmail(
                            dev,
                            meas.MeasurementTime,
                            meas.LAeq1sMax,
                            "dB(A)");
                        // The time is recorded when the mail is handed to its thread, not when the
                        // server accepts it, so a failed send still starts the five-minute wait.
                        MessageWasSent(dev);
                    }
                }
            }
            catch(Exception ex)
            {
                DebugLog.Log("WL alarm email exception: " + ex.Message);
            }
        }

        private void Common_OnNewHighResRecord(int id, Common.HighResRecordV2 record)
        {

            try
            {
                // Unknown ids and devices without a monitor are ignored, so their records neither
                // update actualLevel nor trigger mail.
                if (!Common.IsDeviceKnown(id.ToString())) 
                    return;

                KnownDevice dev = Common.DeviceFromUniqueId(id.ToString());
                if (!_deviceMonitors.Exists(x=> x._device.UniqueId == dev.UniqueId))
                {
                    return;
                }
                // Only the record's first LAeq1s value becomes the device's current level. An
                // empty list throws here and the catch logs it.
                dev.actualLevel = record.LAeq1s[0];
                var first = _deviceMonitors.First(x => { return x._device.UniqueId == dev.UniqueId; });
                first?.AddHighResRecord(record);
            }
            catch (Exception ex)
            {
                DebugLog.Log("Common_OnNewHighResRecord alarm email exception: " + ex.Message);
            }
        }

        /// <summary>
        /// Shares two timestamps between the live-meter path and the record path: dtLevelBelow, the
        /// last time the level was at or below the threshold, and dtLastSent, the time of the last
        /// mail.
        /// </summary>
        class AlarmMonitorDevice
        {
            public KnownDevice _device;
            /// <summary>
            /// Starting at construction time means that, if the level is already high, the delay
            /// counts from the moment the monitor was created.
            /// </summary>
            private DateTime dtLevelBelow = DateTime.Now;
            /// <summary>
            /// MinValue lets the first alarm pass the 60-second check at once.
            /// </summary>
            private DateTime dtLastSent = DateTime.MinValue;

            public AlarmMonitorDevice(KnownDevice dev)
            {
                _device = dev;
                // Every monitor subscribes to the same static meter event and filters by
                // LevelMeter.Id in the handler.
                LevelMeter.OnRealTimeDataBasic += LevelMeter_OnRealTimeDataBasic;
            }

            private void LevelMeter_OnRealTimeDataBasic(DateTime dt, float dBAfast, float laeq1s, float dBAslow, float LCpeak, float dbCfast, float dbCslow, float lceq1s)
            {
                // The Id check is part of this condition, so data from a different meter falls
                // into the else branch and also resets dtLevelBelow for this device.
                if (Model.LevelMeter.Id == _device.UniqueId && laeq1s > _device.AlarmThreshold)
                {
                    // With AlarmDelay 10000, the level must stay above the threshold for 10 s of
                    // wall-clock time after the last reading at or below it. Mails then repeat at
                    // most every 60 s while it stays high.
                    if (DateTime.Now.Subtract(dtLevelBelow).TotalMilliseconds >= _device.AlarmDelay)
                    {
                        if (DateTime.Now.Subtract(dtLastSent).TotalMilliseconds > 60000)
                        {
                            AlarmEmail email = new AlarmEmail();
                            email.SendAlarmEmail(_device, dt, laeq1s, "dB(A)");
                            dtLastSent = DateTime.Now;
                        }
                    }
                }
                else
                    dtLevelBelow = DateTime.Now;
            }

            public void AddHighResRecord(Common.HighResRecordV2 record)
            {
                // Sample i is stamped StartTime + i × IntervalSecs; for example, StartTime
                // 12:00:00 with IntervalSecs 1 gives 12:00:03 for i = 3.
                DateTime CurrentTime = record.StartTime;

                for (int i = 0; i < record.LAeq1s.Count; i++)
                {
                    if(record.LAeq1s[i] > _device.AlarmThreshold)
                    {
                        // The delay is measured in record time, but the 60-second limit uses
                        // wall-clock time. A single record that covers a long loud period
                        // therefore sends one mail, not one per recorded minute.
                        if (CurrentTime.Subtract(dtLevelBelow).TotalMilliseconds >= _device.AlarmDelay)
                        {
                            if (DateTime.Now.Subtract(dtLastSent).TotalMilliseconds > 60000)
                            {
                                AlarmEmail email = new AlarmEmail();
                                email.SendAlarmEmail(_device, CurrentTime, record.LAeq1s[i], "dB(A)");
                                dtLastSent = DateTime.Now;
                            }
                        }
                    }
                    else
                        dtLevelBelow = CurrentTime;
                    CurrentTime = CurrentTime.AddSeconds(record.IntervalSecs);
                }
            }
        }

        internal class DeviceEmailTime
        {
            public KnownDevice Device { get; set; }  
            public DateTime SendTime { get; set; }   
        }

    }
}
