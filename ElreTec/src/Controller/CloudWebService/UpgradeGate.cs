/*
 * Fetches the cloud's client version descriptor and compares its MinimumRequired string with the
 * running assembly's version. It returns the descriptor only when this build is lower, and null in
 * every other case, including errors.
 */
using System;
using System.Linq;
using System.Reflection;
using ElreTec.DebugTools;

namespace ElreTec.Controller.CloudWebService {
    /// <summary>
    /// Checks the cloud's /clients/version endpoint and
    /// returns a non-null DTO if the running build is older than MinimumRequired.
    /// </summary>
    public static class UpgradeGate {
        /// <summary>Returns the cloud's version descriptor if this build is below
        /// MinimumRequired, null otherwise (including on any cloud/network error —
        /// we never block on a failed version check).</summary>
        public static async System.Threading.Tasks.Task<ElreTec.Model.CloudV2.ClientVersionDto> CheckBlockedAsync() {
            try {
                var cloud = await ElreTec.Model.Common.NoiseWebService.GetClientVersionAsync();
                // A missing descriptor, or a blank minimum, means no version gate is applied.
                if (cloud == null || string.IsNullOrWhiteSpace(cloud.MinimumRequired)) return null;

                var current = CurrentVersion();
                if (IsBelow(current, cloud.MinimumRequired)) {
                    return cloud;
                }
            } catch (Exception e) {
                DebugLog.Log("UpgradeGate check failed (not blocking): " + e.Message);
            }
            return null;
        }

        private static System.Version CurrentVersion() {
            return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
        }

        private static bool IsBelow(System.Version current, string minimum) {
            // Compare only Major.Minor.Build (X.Y.Z) — cloud MinimumRequired is 3-part.
            var min = ParseThreePart(minimum);
            var cur = new System.Version(Math.Max(0, current.Major), Math.Max(0, current.Minor), Math.Max(0, current.Build));
            return cur < min;
        }

        private static System.Version ParseThreePart(string s) {
            // Missing or non-numeric parts become 0, so "3" and "3.x" both parse as 3.0.0.
            var parts = (s ?? "").Split('.');
            int maj = parts.Length > 0 ? SafeInt(parts[0]) : 0;
            int min = parts.Length > 1 ? SafeInt(parts[1]) : 0;
            int bld = parts.Length > 2 ? SafeInt(parts[2]) : 0;
            return new System.Version(maj, min, bld);
        }

        private static int SafeInt(string s) { int v; return int.TryParse(s, out v) ? v : 0; }
    }
}
