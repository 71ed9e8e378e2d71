/*
 * Redirects type names read from serialized settings and report data to the program's current
 * types, so data saved when those types sat in other namespaces or were nested differently still
 * loads. BindToType first checks a table of known names: generic List names are matched by prefix
 * and plain names exactly, with old and new spellings of one type both leading to it. Any other
 * name is logged, resolved by name and assembly, and passed to IsAllowed, which rejects anything
 * outside a fixed set of kinds with a SerializationException. Types found in the table skip that
 * check.
 */
using ElreTec.Controller;
using ElreTec.Controller.Reporting;
using ElreTec.DebugTools;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;
using ElreTec.Shared.Structures;
using System;
using System.Collections.Generic;

namespace ElreTec
{
    /// <summary>
    /// A formatter given this binder hands it each type name it meets in the stream and builds
    /// whatever type comes back.
    /// </summary>
    internal class NamespaceRemappingBinder : System.Runtime.Serialization.SerializationBinder
    {
        /// <summary>
        /// The table is tried first, so names of types that no longer exist under that name never
        /// reach Type.GetType, and the assemblyName argument is only used by the fallback.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // A list's type name carries its element type in double brackets followed by that
            // element's assembly details, so only the start is compared. For example, a list of
            // ElreTec.Model.KnownDevice binds to List<KnownDevice> whatever assembly details
            // follow. Any element name that merely begins with the listed text also matches.
            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Shared.KnownDevice"))
                return typeof(List<KnownDevice>);
            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Model.KnownDevice"))
                return typeof(List<KnownDevice>);

            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Shared.Structures+DeviceVersion"))
                return typeof(List<Shared.Structures.DeviceVersion>);
            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Model.Common+DeviceVersion"))
                return typeof(List<Shared.Structures.DeviceVersion>);

            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Model.Common+ColumnIndex"))
                return typeof(List<Model.Common.ColumnIndex>);

            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Model.Library+KnownLibraryDevice"))
                return typeof(List<KnownLibraryDevice>);
            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Model.Reporting.ReportSection"))
                return typeof(List<ReportSection>);

            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Controller.Reporting.PeriodicReport"))
                return typeof(List<PeriodicReport>);

            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Model.Common+Measurement"))
                return typeof(List<Measurement>);
            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Shared.Measurements+Measurement"))
                return typeof(List<Measurement>);
            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Model.Reporting.PeriodicReport"))
                return typeof(List<PeriodicReport>);
            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Controller.Reporting.ReportSection"))
                return typeof(List<ReportSection>);
            if (typeName.StartsWith("System.Collections.Generic.List`1[[ElreTec.Shared.Devices+KnownLibraryDevice"))
                return typeof(List<KnownLibraryDevice>);

            // Plain names are compared whole, and a '+' marks a nested type, so
            // ElreTec.Model.Common+LedConfig is LedConfig nested in Common. Each name returns one
            // fixed type, so the order of these checks does not change the result.
            if (typeName == "ElreTec.Shared.KnownDevice")
                return typeof(KnownDevice);
            if (typeName == "ElreTec.Model.KnownDevice")
                return typeof(KnownDevice);
            if (typeName == "ElreTec.Shared.Structures+LedConfig")
                return typeof(LedConfig);
            if (typeName == "ElreTec.Model.Common+LedConfig")
                return typeof(LedConfig);
            if (typeName == "ElreTec.Shared.Measurements+Measurement")
                return typeof(Measurement);
            if (typeName == "ElreTec.Model.Common+Measurement")
                return typeof(Measurement);
            // The AnalogOutput+Config nested name and the standalone AnalogConfig name both bind
            // to AnalogConfig, so data saved under either layout loads into it.
            if (typeName == "ElreTec.Shared.Structures+AnalogOutput+Config")
                return typeof(AnalogConfig);
            if (typeName == "ElreTec.Model.AnalogOutput+Config")
                return typeof(AnalogConfig);
            if (typeName == "ElreTec.Shared.Structures+AnalogConfig")
                return typeof(AnalogConfig);
            if (typeName == "ElreTec.Model.AnalogOutput+OutputType")
                return typeof(OutputType);
            if (typeName == "ElreTec.Shared.Structures+AnalogOutput+OutputType")
                return typeof(OutputType);
            if (typeName == "ElreTec.Model.WirelessDevices+WirelessType")
                return typeof(WirelessType);
            if (typeName == "ElreTec.Shared.Structures+WirelessType")
                return typeof(WirelessType);
            if (typeName == "ElreTec.Model.LevelMeter+MountingVariant")
                return typeof(MountingVariant);
            if (typeName == "ElreTec.Shared.Structures+MountingVariant")
                return typeof(MountingVariant);
            if (typeName == "ElreTec.Shared.Devices+KnownLibraryDevice")
                return typeof(KnownLibraryDevice);
            if (typeName == "ElreTec.Model.Library+KnownLibraryDevice")
                return typeof(KnownLibraryDevice);
            if (typeName == "ElreTec.Shared.Structures+NightConfig")
                return typeof(NightConfig);
            if (typeName == "ElreTec.Model.Common+NightConfig")
                return typeof(NightConfig);
            if (typeName == "ElreTec.Shared.Structures+DeviceVersion")
                return typeof(Shared.Structures.DeviceVersion);
            if (typeName == "ElreTec.Model.Common+DeviceVersion")
                return typeof(Shared.Structures.DeviceVersion);
            if (typeName == "ElreTec.Model.Reporting.DailyLimitsDetailed")
                return typeof(DailyLimitsDetailed);
            if (typeName == "ElreTec.Controller.Reporting.DailyLimitsDetailed")
                return typeof(DailyLimitsDetailed);

            if (typeName == "ElreTec.Model.Reporting.PeriodicReport")
                return typeof(PeriodicReport);
            if (typeName == "ElreTec.Controller.Reporting.PeriodicReport")
                return typeof(PeriodicReport);

            if (typeName == "ElreTec.Controller.Reporting.PeriodicReport+Interval")
                return typeof(PeriodicReport.Interval);

            if (typeName == "ElreTec.Model.Reporting.ReportSection")
                return typeof(ReportSection);
            if (typeName == "ElreTec.Model.Reporting.SectionType")
                return typeof(SectionType);
            if (typeName == "ElreTec.Controller.Reporting.ReportSection")
                return typeof(ReportSection);
            if (typeName == "ElreTec.Model.Common+ColumnIndex")
                return typeof(Model.Common.ColumnIndex);
            if (typeName == "ElreTec.Shared.Structures+OutputType")
                return typeof(OutputType);

            if (typeName == "ElreTec.Controller.Reporting.ReportSection")
                return typeof(ReportSection);

            if (typeName == "ElreTec.Controller.Reporting.SectionType")
                return typeof(SectionType);

            if (typeName == "ElreTec.Model.Reporting.PeriodicReport+Interval")
                return typeof(PeriodicReport.Interval);

            if (typeName == "ElreTec.Model.Common+BrokerDetails")
                return typeof(Model.Common.BrokerDetails);
            if (typeName == "ElreTec.Model.Common+AlarmSettingsWireless")
                return typeof(Model.Common.AlarmSettingsWireless);
            if (typeName == "ElreTec.Model.FloorplanConfig")
                return typeof(Model.FloorplanConfig);

            // Reached only when no table entry matched; the log shows names that may need an entry
            // of their own.
            DebugLog.Log("No conversion for: " + typeName);
            // The single-string Type.GetType returns null instead of throwing when the type or
            // assembly cannot be found. IsAllowed rejects null, so an unresolvable name ends in
            // the same exception as a disallowed one.
            var type = System.Type.GetType(String.Format("{0}, {1}", typeName, assemblyName));
            if (!IsAllowed(type))
                throw new System.Runtime.Serialization.SerializationException("Type not allowed in a settings file: " + typeName);
            return type;
        }

        /// <summary>
        /// What the saved settings and reports hold: the program's own types, the simple framework
        /// types, arrays and lists of those, and the bitmap of a report's company image.
        /// </summary>
        private static bool IsAllowed(Type type)
        {
            // Null comes from a name that Type.GetType could not resolve.
            if (type == null)
                return false;
            // Arrays are judged by their element type, recursively, so int[][] passes through
            // int[] to int.
            if (type.IsArray)
                return IsAllowed(type.GetElementType());
            // List<T> is the only generic that passes, and only when T passes. Dictionary<,> and
            // Nullable<T> are rejected, so a nullable value or dictionary type not in the table
            // cannot bind here.
            if (type.IsGenericType)
                return type.GetGenericTypeDefinition() == typeof(List<>) && IsAllowed(type.GetGenericArguments()[0]);
            // Every type from this assembly or from the shared model assembly passes, as does an
            // enum from any assembly. IsPrimitive covers bool, char, the integer types, float and
            // double, but not decimal, string or DateTime, which are therefore listed by hand.
            return type.Assembly == typeof(NamespaceRemappingBinder).Assembly || type.Assembly == typeof(SharedModel.DeviceMeasurementsShared).Assembly
                || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime)
                || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(System.Drawing.Bitmap);
        }
    }
}
