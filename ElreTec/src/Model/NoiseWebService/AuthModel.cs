/*
 * Request and response shapes for an e-mail and password login. Login's static properties hold one
 * token pair and one site choice for the whole process.
 */
using ElreTec.Model.CloudV2;
using System.Collections.Generic;

namespace ElreTec.Model.NoiseWebService
{
    public class AuthFailedResponse
    {
        public IEnumerable<string> Errors { get; set; }
    }

    public class AuthSuccessResponse
    {
        public string Token { get; set; }
        public string RefreshToken { get; set; }
    }

    public class User
    {
        public string name { get; set; }
    }

    public class UserLoginRequest
    {
        public string Email { get; set; }
        public string Password { get; set; }
    }

    public class Login
    {
        /// <summary>
        /// These are static, so every reader sees the last value assigned anywhere. The site ids
        /// are strings here, while SiteDto uses long.
        /// </summary>
        public static string Token { get; set; }
        public static string RefreshToken { get; set; }
        public static string SiteId { get; set; }
        public static string SiteLegacyId { get; set; }

    }
}
