/*
 * Decodes raw device bytes into location and analog-output settings and broadcasts each result
 * through a static event. It also relays firmware-update progress, step descriptions and errors to
 * whatever subscribes. Both config classes follow one pattern: SetConfig decodes through
 * Controller.Helpers, keeps the result in a static field, then raises OnConfigChange. The ToBytes
 * methods go the other way for sending. All state and events are static, so every subscriber in
 * the process gets the same notifications until it unsubscribes.
 */
using ElreTec.DebugTools;
using System;

namespace ElreTec.Model
{
    public static class LatLong 
    {
        /// <summary>
        /// Location configuration to init the server with
        /// </summary>
        [Serializable]
        public struct Config 
        {
            public float lat;
            public float lng;
        }

        /// <summary>
        /// Creats a Config from BLE Bytes
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Config LatLongInitFromBytes(byte[] data) 
        {
            return Controller.Helpers.DeserializeMsg<Config>(data);
        }

        /// <summary>
        /// Convert a Config to BLE Bytes
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public static byte[] LatLongToBytes(Config config) 
        {
            return Controller.Helpers.SerializeMessage(config);
        }


        /// <summary>
        /// Holds the last location that decoded successfully. The assignment only happens once
        /// deserialization returns, so a failed decode leaves the previous value in place.
        /// </summary>
        static Config _config;

        public delegate void ConfigChange(Config config);

        public static event ConfigChange OnConfigChange;


        /// <summary>
        /// Setup the Latitude and Longitude from BLE Bytes
        /// </summary>
        /// <param name="data"></param>
        public static void SetConfig(byte[] data) 
        {
            // Any exception from decoding or from a subscriber is caught and logged with a
            // "Location:" prefix, so the caller never sees it. If one handler throws, the handlers
            // subscribed after it are not called for this update.
            try
            {
                _config = LatLongInitFromBytes(data);
                if (OnConfigChange != null)
                {
                    OnConfigChange(_config);
                }
            }
            catch (Exception ex) 
            {
                DebugLog.Log("Location: " + ex.Message);
            }
        }
    }

    public static class AnalogOutput
    {
        /// <summary>
        /// Create a Config from BLE bytes
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static Shared.Structures.AnalogConfig AnalogInitFromBytes(byte[] data)
        {
            return Controller.Helpers.DeserializeMsg<Shared.Structures.AnalogConfig>(data);
        }

        /// <summary>
        /// Create BLE bytes from a Config
        /// </summary>
        /// <param name="config"></param>
        /// <returns></returns>
        public static byte[] AnalogToBytes(Shared.Structures.AnalogConfig config)
        {
            return Controller.Helpers.SerializeMessage(config);
        }


        /// <summary>
        /// Last analog configuration that decoded successfully. It is kept unchanged when decoding
        /// throws.
        /// </summary>
        static Shared.Structures.AnalogConfig _config;

        public delegate void ConfigChange(Shared.Structures.AnalogConfig config);
        public static event ConfigChange OnConfigChange;

        /// <summary>
        /// Get Analog configuration
        /// </summary>
        /// <param name="data"></param>
        public static void SetConfig(byte[] data)
        {
            // Same handling as LatLong.SetConfig. Failures from decoding or from a handler are
            // logged with an "AOUT:" prefix and not rethrown.
            try
            {
                _config = AnalogInitFromBytes(data);
                if (OnConfigChange != null) 
                {
                    OnConfigChange(_config);
                }
            }
            catch (Exception ex) 
            {
                DebugLog.Log("AOUT: " + ex.Message);
            }
        }
    }   

    /// <summary>
    /// Command Progression for FW update
    /// </summary>
    public static class CommandProgress
    {
        // Returns progress in percent
        public delegate void ProgressCallback(int percent);
        /// <summary>
        /// Receives the percent exactly as HandleProgress is given it, with no clamping to 0–100.
        /// </summary>
        public static event ProgressCallback OnProgressCallback;

        // Returns error description
        public delegate void StringCallback(string desc);
        public static event StringCallback OnErrorCallback, OnDescriptionCallback;

        /// <summary>
        /// Starts as an empty string and is replaced by each HandleError call.
        /// </summary>
        private static string _lastError = "";


        /// <summary>
        /// Describe Action with event: OnDescriptionCallback
        /// </summary>
        /// <param name="desc"></param>
        public static void DescribeAction(string desc)
        {
            // With no subscribers, the description is simply dropped.
            if (OnDescriptionCallback != null) 
            {
                OnDescriptionCallback(desc);
            }
        }

        /// <summary>
        /// Handles progress
        /// </summary>
        /// <param name="percent"></param>
        public static void HandleProgress(int percent)
        {
            if (OnProgressCallback != null)
            {
                OnProgressCallback(percent);
            }
        }

        /// <summary>
        /// Handles an error message
        /// </summary>
        /// <param name="description"></param>
        public static void HandleError(string description)
        {
            // Stored before the event is raised, so the latest error is kept even when nobody
            // listens, and handlers receive the same string.
            _lastError = description;
            if (OnErrorCallback != null)
            {
                OnErrorCallback(_lastError);
            }
        }
    }
}
