/*
 * Stores strings in files encrypted with Windows DPAPI for the current user, so the bytes can be
 * decrypted only under that user. SaveString and LoadString catch and log failures: a failed save
 * leaves a trace only in the log, and a failed load returns null, just like a missing file. Saving
 * null or an empty string deletes the file instead, so a later load returns null, not an empty
 * string.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using ElreTec.DebugTools;

namespace ElreTec.Controller
{
    /// <summary>
    /// Simple DPAPI (user scope) helpers for storing small secrets on disk in an encrypted form.
    /// </summary>
    public static class SecureStore
    {
        public static byte[] Protect(byte[] data)
        {
            // No extra entropy is supplied, so Unprotect must also pass null.
            return ProtectedData.Protect(data, null, DataProtectionScope.CurrentUser);
        }

        public static byte[] Unprotect(byte[] data)
        {
            return ProtectedData.Unprotect(data, null, DataProtectionScope.CurrentUser);
        }

        public static void SaveString(string path, string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    DeleteFile(path);
                    return;
                }
                var raw = Encoding.UTF8.GetBytes(value);
                var enc = Protect(raw);
                // WriteAllBytes replaces any existing file at the path.
                File.WriteAllBytes(path, enc);
            }
            catch (Exception ex)
            {
                DebugLog.Log("SecureStore.SaveString failed: " + ex.Message);
            }
        }

        public static string LoadString(string path)
        {
            try
            {
                if (!File.Exists(path))
                    return null;

                var enc = File.ReadAllBytes(path);
                // A zero-length file counts as no value, which matches SaveString deleting the
                // file rather than writing an empty one.
                if (enc.Length == 0)
                    return null;

                // Bytes protected by another user, or corrupted bytes, make Unprotect throw; the
                // catch then logs the error and returns null.
                var raw = Unprotect(enc);
                return Encoding.UTF8.GetString(raw);
            }
            catch (Exception ex)
            {
                DebugLog.Log("SecureStore.LoadString failed: " + ex.Message);
                return null;
            }
        }

        public static void DeleteFile(string path)
        {
            try
            {
                if (File.Exists(path))
                    File.Delete(path);
            }
            catch (Exception ex)
            {
                DebugLog.Log("SecureStore.DeleteFile failed: " + ex.Message);
            }
        }
    }
}
