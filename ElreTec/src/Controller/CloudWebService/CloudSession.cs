/*
 * Keeps one shared sign-in session for the process. The access token lives only in memory, while
 * the refresh token is read from a file at startup and written back on every SetTokens. Reads and
 * writes of both tokens go through _tokenLock. RefreshIfNeeded adds the separate _refreshLock, so
 * threads that hit an unauthorized response wait their turn and the delegate they pass does the
 * HTTP refresh. A successful refresh stores both new tokens. Any other result clears the session
 * and deletes the stored file.
 */
using System;
using System.Security.Cryptography;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Model.CloudV2;

namespace ElreTec.Controller.CloudWebService {
    /// <summary>
    /// Holds the sign-in session. Access token in memory; refresh token persisted on disk.
    /// Singleton. Thread-safe for concurrent REST threads.
    /// </summary>
    public sealed class CloudSession {
        /// <summary>
        /// Eager static initialisation runs the private constructor exactly once, so the token file
        /// is read a single time, when the type is first used.
        /// </summary>
        private static readonly CloudSession _instance = new CloudSession();
        public static CloudSession Instance { get { return _instance; } }

        private static string RefreshTokenFile {
            get { return System.IO.Path.Combine(Common.CommonProgramDir, "cloudtoken.bin"); }
        }

        private readonly object _tokenLock = new object();
        private readonly object _refreshLock = new object();

        private string _access = "";
        private string _refresh = "";

        private CloudSession() {
            _refresh = SecureStore.LoadString(RefreshTokenFile) ?? "";
        }

        public string AccessToken { get { lock (_tokenLock) { return _access; } } }
        public string RefreshTokenValue { get { lock (_tokenLock) { return _refresh; } } }
        public bool IsLoggedIn { get { lock (_tokenLock) { return !string.IsNullOrEmpty(_access); } } }
        public bool HasStoredRefreshToken { get { lock (_tokenLock) { return !string.IsNullOrEmpty(_refresh); } } }

        public MeDto Me { get; set; }
        public long? ActiveCustomerId { get; set; }

        public bool RestBlocked { get; set; }

        public void SetTokens(string access, string refresh) {
            // Null tokens are stored as empty strings, so IsLoggedIn and HasStoredRefreshToken
            // read them as absent.
            lock (_tokenLock) { _access = access ?? ""; _refresh = refresh ?? ""; }
            SecureStore.SaveString(RefreshTokenFile, refresh);
            // Mirror into the legacy login fields.
            ElreTec.Model.NoiseWebService.Login.Token = access;
            ElreTec.Model.NoiseWebService.Login.RefreshToken = refresh;
        }

        public void Clear() {
            lock (_tokenLock) { _access = ""; _refresh = ""; }
            SecureStore.DeleteFile(RefreshTokenFile);
            Me = null;
            ActiveCustomerId = null;
            ElreTec.Model.NoiseWebService.Login.Token = "";
            ElreTec.Model.NoiseWebService.Login.RefreshToken = "";
        }

        /// Called by any thread whose request was rejected as unauthorized.
        /// Many concurrent callers serialise on refresh lock; only the first does HTTP.
        /// Returns true if a new access token is now in place.
        public bool RefreshIfNeeded(string accessUsed, Func<string, RefreshOutcome> doHttpRefresh) {
            lock (_refreshLock) {
                // Another caller already refreshed — current token differs from the one used.
                if (IsLoggedIn && !string.Equals(accessUsed, AccessToken, StringComparison.Ordinal))
                    return true;

                string rt = RefreshTokenValue;
                if (string.IsNullOrEmpty(rt)) return false;

                // The delegate runs while _refreshLock is held, so every other refresher blocks
                // for the whole HTTP call. Token reads use only _tokenLock and do not wait.
                RefreshOutcome r = doHttpRefresh(rt);
                if (r.Ok && !string.IsNullOrEmpty(r.Access)) {
                    SetTokens(r.Access, r.Refresh);
                    return true;
                }

                // Signs the user out when the outcome is not Ok, and also when it is Ok but
                // carries an empty access token.
                Clear();
                return false;
            }
        }
    }

    public struct RefreshOutcome {
        public bool Ok;
        public string Access;
        public string Refresh;
    }
}
