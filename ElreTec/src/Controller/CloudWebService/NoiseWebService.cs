/*
 * Wraps the cloud service's REST API for the desktop client. Authenticated calls go through
 * ExecuteRequest or ExecuteRequestAsync, which attach the current access token from the shared
 * CloudSession singleton and, on a 401, refresh once through RefreshToken and DoHttpRefresh before
 * resending the same request. List endpoints are read with GetAllPages or GetAllPagesAsync, which
 * follow each page's next link until it runs out or a page fails. Measurement loading splits a
 * date range into one local-time window per day, queries each window in UTC and turns the rows
 * into per-type collections stamped with local OLE Automation dates. Device, credential and
 * deletion calls first find the meter by serial number in the active customer's meter list, and
 * most report failure through null, false, -1 or an outcome value rather than by throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RestSharp;
using RestSharp.Authenticators;
using ElreTec.DebugTools;
using ElreTec.Model;
using ElreTec.Model.CloudV2;
using ElreTec.Shared;
using ElreTec.Shared.Devices;
using ElreTec.Shared.Measurements;

namespace ElreTec.Controller.CloudWebService
{
    /// <summary>
    /// Talks to the cloud service. Auth is JWT:
    ///  - POST /api/v1/auth/token/       -> { access, refresh }   (only at login, uses username/password)
    ///  - POST /api/v1/auth/token/refresh/ -> { access, refresh }
    /// All other calls send Authorization: Bearer {access}. On a 401 we try
    /// to refresh once and retry.
    /// </summary>
    public class NoiseWebService
    {
        /// <summary>
        /// Expression-bodied, so Common.CloudBaseUrl is read again each time a RestClient is built
        /// here.
        /// </summary>
        private static string ApiUrl => Common.CloudBaseUrl;

        /// <summary>
        /// Reset to null when CreateDevice starts and set only by CreateDevice when its meter or
        /// location POST fails, so callers read it after CreateDevice returns null; an exception
        /// path leaves it null.
        /// </summary>
        public string LastError { get; private set; }

        /// <summary>
        /// Pulls the "detail" message out of an error body, if present.
        /// </summary>
        private static string ExtractDetail(IRestResponse response)
        {
            // A null response or an empty body yields null rather than an empty message.
            if (response == null || string.IsNullOrEmpty(response.Content)) return null;
            try
            {
                // JObject.Parse throws on bodies that are not a JSON object, such as an HTML error
                // page or a JSON array, and the empty catch lets those fall through to returning
                // the raw body.
                var body = JObject.Parse(response.Content);
                var detail = body["detail"];
                // A string detail comes back as its plain text, while an object or array detail
                // comes back as its JSON text.
                if (detail != null) return detail.ToString();
            }
            catch { }

            // Reached when the body is a JSON object without a detail key or does not parse at
            // all; in both cases the whole raw body becomes the message.
            return response.Content;
        }

        public bool IsLoggedIn()
        {
            return false;
        }

        public void LogOut()
        {
            // Clears the shared CloudSession singleton, which every authenticated call in this
            // class reads its access token from and the customer-scoped calls read
            // ActiveCustomerId from.
            CloudSession.Instance.Clear();
        }

        /// <summary>
        /// Asks the server for the currently supported client versions.
        /// </summary>
        public async Task<ClientVersionDto> GetClientVersionAsync()
        {
            // Sent through a plain RestClient rather than ExecuteRequestAsync, so no bearer token
            // is attached and no refresh is attempted.
            const string resource = "api/v1/client-version";

            var client = new RestClient(ApiUrl);
            var request = new RestRequest(resource, Method.GET);
            request.RequestFormat = DataFormat.Json;

            IRestResponse resp = await client.ExecuteAsync(request);

            // Any status but 200 is logged and returns null, including a transport failure, for
            // which RestSharp reports status 0.
            if (resp.StatusCode != HttpStatusCode.OK)
            {
                DebugLog.Log("client-version check: " + resp.StatusCode);
                return null;
            }

            // Deserialization can still give null for a body such as the JSON literal null.
            return JsonConvert.DeserializeObject<ClientVersionDto>(resp.Content);
        }

        /// <summary>
        /// Authenticate with username + password for a JWT.
        /// Stores both tokens in CloudSession.
        /// </summary>
        public async Task<bool> LoginAsync(string user, string pass)
        {
            throw new Exception("This version of AlnoTor Software works locally only and cannot sign in.");
            const string resource = "api/v1/auth/token/";

            var client = new RestClient(ApiUrl);
            // no Authorization header for login
            var request = new RestRequest(resource, Method.POST);
            request.RequestFormat = DataFormat.Json;
            request.AddJsonBody(new { email = user, password = pass });

            IRestResponse resp = await client.ExecuteAsync(request);
            return HandleLoginResponse(resp);
        }

        /// <summary>
        /// Synchronous version of LoginAsync.
        /// </summary>
        public bool Login(string user, string pass)
        {
            throw new Exception("This version of AlnoTor Software works locally only and cannot sign in.");
        }

        private bool HandleLoginResponse(IRestResponse response)
        {
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(response.Content);
                CloudSession.Instance.SetTokens(tokenResponse.Access, tokenResponse.Refresh);
                return true;
            }

            string reason = "Failed to login";
            try
            {
                AuthErrorResponse error = JsonConvert.DeserializeObject<AuthErrorResponse>(response.Content);
                if (error != null && !string.IsNullOrEmpty(error.Detail))
                {
                    reason = "Failed to login: " + error.Detail;
                }
            }
            catch { }

            throw new Exception(reason);
        }

        /// <summary>
        /// Returns true (and logs the response) when the call came back as a 401.
        /// </summary>
        private bool HasExpired(IRestResponse response)
        {
            // Only 401 counts as expired; 403 Forbidden passes through untouched, which is what
            // lets CreateDevice and MintMqttCredential report permission errors with their own
            // messages.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                DebugLog.Log(response.ErrorMessage);
                DebugLog.Log(response.StatusCode.ToString());
                DebugLog.Log(response.ResponseStatus.ToString());
                DebugLog.Log(response.ToString());

                return true;
            }

            return false;
        }

        /// <summary>
        /// Generic authenticated call.
        /// - sets Authorization: Bearer {access}
        /// - retries once if 401 AND refresh works
        /// </summary>
        private IRestResponse ExecuteRequest(string resource, Method method, object body, int timeout = 60000)
        {
            // Read once for the first attempt; after a refresh the token is read from CloudSession
            // again, so the retry sends whatever token the refresh stored.
            string accessToken = CloudSession.Instance.AccessToken;

            // build client & request
            var client = new RestClient(ApiUrl);
            // JwtAuthenticator adds the header Authorization: Bearer followed by the token to each
            // request this client sends.
            client.Authenticator = new JwtAuthenticator(accessToken);
            var request = new RestRequest(resource, method);
            request.RequestFormat = DataFormat.Json;
            // In milliseconds, so the default 60000 is 60 seconds; the async variant sets no
            // timeout and keeps RestSharp's default.
            request.Timeout = timeout;

            // A null body sends no JSON content, which the GET and DELETE callers rely on.
            if (body != null)
                request.AddJsonBody(body);

            // Synchronous: blocks the calling thread, including the paging loops and the
            // thread-pool worker started by LogActivity.
            var response = client.Execute(request);

            // first attempt came back as 401, so we refresh
            if (HasExpired(response))
            {
                DebugLog.Log("Access token rejected, refreshing..");
                // The refresh decision is delegated to CloudSession through RefreshToken; a false
                // result ends the call with the original response.
                if (!RefreshToken())
                {
                    return response; // give them back the 401
                }

                // rebuild the client with the NEW access token
                client = new RestClient(ApiUrl);
                // A new client is needed because the first client's authenticator still holds the
                // rejected token; the body is added again below so a POST resends identical
                // content.
                client.Authenticator = new JwtAuthenticator(CloudSession.Instance.AccessToken);
                request = new RestRequest(resource, method);
                request.RequestFormat = DataFormat.Json;
                request.Timeout = timeout;

                if (body != null)
                    request.AddJsonBody(body);

                // Only one retry is made: if this second attempt also returns 401, that response
                // is returned with no further refresh.
                response = client.Execute(request);
            }

            return response;
        }

        /// <summary>
        /// Async version of ExecuteRequest.
        /// </summary>
        private async Task<IRestResponse> ExecuteRequestAsync(string resource, Method method, object body)
        {
            // Same flow as ExecuteRequest but awaited and without a request timeout.
            string accessToken = CloudSession.Instance.AccessToken;

            var client = new RestClient(ApiUrl);
            client.Authenticator = new JwtAuthenticator(accessToken);
            var request = new RestRequest(resource, method);
            request.RequestFormat = DataFormat.Json;

            if (body != null)
                request.AddJsonBody(body);

            IRestResponse response = await client.ExecuteAsync(request);

            if (HasExpired(response))
            {
                DebugLog.Log("Access token rejected, refreshing..");
                // RefreshToken is synchronous, so the refresh POST blocks this async method's
                // thread until it finishes.
                if (!RefreshToken())
                {
                    return response;
                }

                client = new RestClient(ApiUrl);
                client.Authenticator = new JwtAuthenticator(CloudSession.Instance.AccessToken);
                request = new RestRequest(resource, method);
                request.RequestFormat = DataFormat.Json;

                if (body != null)
                    request.AddJsonBody(body);

                response = await client.ExecuteAsync(request);
            }

            return response;
        }

        #region "users"

        /// <summary>
        /// Calls /api/v1/me/ and returns the signed-in user.
        /// </summary>
        public async Task<MeDto> GetMeAsync()
        {
            // Sends the current token, so a 401 here goes through the same single refresh and
            // retry as every other call.
            var response = await ExecuteRequestAsync("api/v1/me/", Method.GET, null);
            if (response.StatusCode != HttpStatusCode.OK)
            {
                DebugLog.Log("GetMe failed: " + response.StatusCode);
                return null;
            }

            var dto = JsonConvert.DeserializeObject<MeDto>(response.Content);
            // The result is cached on CloudSession.Me only on success; a failed call returns null
            // and leaves any earlier value in place.
            CloudSession.Instance.Me = dto;
            return dto;
        }

        public async Task<string> GetName()
        {
            var me = await GetMeAsync();
            // Yields an empty string, never null, when the lookup fails.
            return me != null ? me.DisplayName : "";
        }

        /// <summary>
        /// Turns the absolute next link of a paged response into a resource relative to ApiUrl: a
        /// link whose path and query are /api/v1/sites/?page=2 becomes api/v1/sites/?page=2, and
        /// its scheme and host are dropped so the next page is requested from ApiUrl.
        /// </summary>
        private static string NextRelative(string next)
        {
            if (string.IsNullOrEmpty(next)) return null;
            try
            {
                // new Uri throws on a relative or malformed link, which gives null and so ends
                // paging.
                return new Uri(next).PathAndQuery.TrimStart('/');
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Collects the results of every page in order; a non-200 page stops the loop and returns
        /// what was gathered so far, so a partial list looks the same to callers as a complete one.
        /// </summary>
        private async Task<List<T>> GetAllPagesAsync<T>(string firstResource)
        {
            var all = new List<T>();
            string resource = firstResource;

            while (!string.IsNullOrEmpty(resource))
            {
                var response = await ExecuteRequestAsync(resource, Method.GET, null);

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    DebugLog.Log("Paged GET failed: " + resource + " -> " + response.StatusCode);
                    break;
                }

                // A page that deserializes to null, or has no Results, adds nothing and, having no
                // next link, ends the loop.
                var page = JsonConvert.DeserializeObject<Paginated<T>>(response.Content);
                if (page != null && page.Results != null)
                    all.AddRange(page.Results);

                // Each page decides the next request; a missing or empty next link leaves resource
                // null and exits the while loop.
                resource = NextRelative(page != null ? page.Next : null);
            }

            return all;
        }

        /// <summary>
        /// Synchronous twin of GetAllPagesAsync with the same stop rules, used by the blocking
        /// site, device and measurement calls.
        /// </summary>
        private List<T> GetAllPages<T>(string firstResource)
        {
            var all = new List<T>();
            string resource = firstResource;

            while (!string.IsNullOrEmpty(resource))
            {
                var response = ExecuteRequest(resource, Method.GET, null);

                if (response.StatusCode != HttpStatusCode.OK)
                {
                    DebugLog.Log("Paged GET failed: " + resource + " -> " + response.StatusCode);
                    break;
                }

                var page = JsonConvert.DeserializeObject<Paginated<T>>(response.Content);
                if (page != null && page.Results != null)
                    all.AddRange(page.Results);

                resource = NextRelative(page != null ? page.Next : null);
            }

            return all;
        }

        public async Task<List<SiteDto>> GetSitesForCustomerAsync(long customerId)
        {
            DebugLog.Log("Getting sites for customer " + customerId);
            // Takes the customer explicitly, unlike GetSitesForActiveCustomer, which uses
            // CloudSession.ActiveCustomerId.
            List<SiteDto> sites = await GetAllPagesAsync<SiteDto>($"api/v1/customers/{customerId}/sites/");
            return sites;
        }

        #endregion

        /// <summary>
        /// Passes CloudSession the access token that was just rejected together with DoHttpRefresh
        /// as the function that performs the HTTP exchange; the returned bool decides whether the
        /// caller retries.
        /// </summary>
        private bool RefreshToken()
        {
            string failedAccess = CloudSession.Instance.AccessToken;
            return CloudSession.Instance.RefreshIfNeeded(failedAccess, DoHttpRefresh);
        }

        /// <summary>
        /// Sends the refresh token without an Authorization header and hands the new pair back in a
        /// RefreshOutcome instead of storing it; any status but 200 gives Ok false with no tokens.
        /// </summary>
        private RefreshOutcome DoHttpRefresh(string refreshToken)
        {
            DebugLog.Log("Refreshing token");

            var client = new RestClient(ApiUrl);
            var request = new RestRequest("api/v1/auth/token/refresh/", Method.POST);
            request.RequestFormat = DataFormat.Json;
            request.AddJsonBody(new { refresh = refreshToken });

            var response = client.Execute(request);
            if (response.StatusCode == HttpStatusCode.OK)
            {
                var tokenResponse = JsonConvert.DeserializeObject<TokenResponse>(response.Content);
                DebugLog.Log("Refreshed");

                return new RefreshOutcome
                {
                    Ok = true,
                    Access = tokenResponse.Access,
                    Refresh = tokenResponse.Refresh
                };
            }

            DebugLog.Log("Refresh failed: " + response.StatusCode);
            return new RefreshOutcome { Ok = false };
        }

        /// <summary>
        /// Load measurements for a single device across selected dates/time window.
        /// </summary>
        private DeviceMeasurements GetMeasurementBin(
            KnownLibraryDevice device,
            List<DateTime> dates,
            TimeSpan start,
            TimeSpan end,
            List<Measurement> types)
        {
            // The result is keyed by MeasPointId here, while both LoadMeasurements methods build
            // their own container keyed by UniqueId and copy only the Measurements list across.
            var deviceMeas = new DeviceMeasurements
            {
                Id = device.MeasPointId,
                Name = device.Name,
                Measurements = new List<MeasurementCollection>()
            };

            // MeasPointId carries the meter's cloud Id as a string, as GetDevices and
            // GetKnownDevices fill it from RouteId, and it becomes the path segment of the
            // measurements endpoint.
            string routeId = device.MeasPointId;

            var rows = new List<MeasurementDto>();

            foreach (var d in dates)
            {
                // d.Date drops any time part, the window is read as local time and then moved to
                // UTC; on a machine at UTC+2 with start 08:00 and end 18:00, a day's window
                // becomes 06:00Z to 16:00Z of that same day.
                DateTime fromUtc = DateTime.SpecifyKind(d.Date.Add(start), DateTimeKind.Local).ToUniversalTime();
                DateTime toUtc = DateTime.SpecifyKind(d.Date.Add(end), DateTimeKind.Local).ToUniversalTime();

                rows.AddRange(FetchMeasurements(routeId, fromUtc, toUtc));
            }

            // With no rows at all, the device comes back with an empty Measurements list and no
            // collections.
            if (rows.Count == 0) return deviceMeas;

            // Each call adds a collection only when that type was requested; note the pairings
            // laeq1s to LAeq1sMax and slowdBA to LASmax.
            AddCollection(deviceMeas, types, rows, Measurement.laeq1s, x => x.LAeq1sMax);
            AddCollection(deviceMeas, types, rows, Measurement.leq1min, x => x.LAeq1min);
            AddCollection(deviceMeas, types, rows, Measurement.slowdBA, x => x.LASmax);
            AddCollection(deviceMeas, types, rows, Measurement.LCpeak, x => x.LCpeak);
            AddCollection(deviceMeas, types, rows, Measurement.leq15min, x => x.LAeq15min);
            AddCollection(deviceMeas, types, rows, Measurement.leq60min, x => x.LAeq60min);
            // Peak counts are widened to double; a row with a null count is skipped for that
            // series only.
            AddCollection(deviceMeas, types, rows, Measurement.peaksAbove105, x => x.LCpeak105dBCount.HasValue ? (double?)x.LCpeak105dBCount.Value : null);
            AddCollection(deviceMeas, types, rows, Measurement.peaksAbove110, x => x.LCpeak110dBCount.HasValue ? (double?)x.LCpeak110dBCount.Value : null);
            AddCollection(deviceMeas, types, rows, Measurement.peaksAbove115, x => x.LCpeak115dBCount.HasValue ? (double?)x.LCpeak115dBCount.Value : null);
            AddCollection(deviceMeas, types, rows, Measurement.peaksAbove120, x => x.LCpeak120dBCount.HasValue ? (double?)x.LCpeak120dBCount.Value : null);

            return deviceMeas;
        }

        private List<MeasurementDto> FetchMeasurements(string routeId, DateTime fromUtc, DateTime toUtc)
        {
            // Only logs: the request below is still sent whatever the span.
            if ((toUtc - fromUtc).TotalDays > 92)
                DebugLog.Log("Measurement range exceeds the 92-day cap; cloud will reject: "
                             + fromUtc + ".." + toUtc);

            // Both ends are UTC times written with a literal Z suffix, for example 06:00:00Z, and
            // placed in the query string.
            string from = fromUtc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z";
            string to = toUtc.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture) + "Z";

            string resource = $"api/v1/sound-meters/{routeId}/measurements/?from={from}&to={to}";

            // Reads every page synchronously; a failing page returns the rows gathered before it.
            return GetAllPages<MeasurementDto>(resource);
        }

        private static void AddCollection(
            DeviceMeasurements target,
            List<Measurement> types,
            List<MeasurementDto> rows,
            Measurement type,
            Func<MeasurementDto, double?> selector)
        {
            // An unrequested type produces no collection at all, while a requested type whose rows
            // are all null still adds an empty collection.
            if (!types.Contains(type)) return;
            var coll = new MeasurementCollection(100_000) { Type = type };
            foreach (var r in rows)
            {
                double? v = selector(r);
                if (!v.HasValue) continue;
                // The row's Datetime is treated as UTC whatever its Kind, converted to local time
                // and stored as an OLE Automation date, whole days plus the fraction of a day, so
                // local noon ends in .5.
                DateTime local = DateTime.SpecifyKind(r.Datetime, DateTimeKind.Utc).ToLocalTime();
                coll.Add(local.ToOADate(), v.Value);
            }
            target.AddMeasurementCollection(coll);
        }

        /// <summary>
        /// Load measurements for a single device across selected dates/time window and add them to the library.
        /// </summary>
        public void LoadMeasurements(
            int requestId,
            KnownLibraryDevice device,
            List<DateTime> dates,
            TimeSpan measStart,
            TimeSpan measEnd,
            List<Measurement> types)
        {
            // Blocks for the whole range, fetching one day per request so CommandProgress can name
            // each day before it loads.
            var meas = new DeviceMeasurements();
            meas.Id = device.UniqueId;
            meas.Name = device.Name;
            foreach (var date in dates)
            {
                CommandProgress.DescribeAction("Loading " + date.ToShortDateString());
                var m = GetMeasurementBin(device, new List<DateTime> { date }, measStart, measEnd, types);
                foreach (var mm in m.Measurements)
                {
                    meas.AddMeasurementCollection(mm);
                }
                DebugLog.Log("Adding date " + date.ToString());
            }
            // Handed to the library once, after all days, under requestId, even when no day
            // returned data.
            Model.Library.AddDeviceMeasurements(requestId, meas);
        }

        /// <summary>
        /// The do-while always adds start, even when end is not after it; later days are added
        /// while they fall before end, so start at midnight of day 1 with end at midnight of day 3
        /// gives days 1 and 2, and end at noon of day 3 gives days 1, 2 and 3.
        /// </summary>
        private List<DateTime> CreateDateList(DateTime start, DateTime end)
        {
            List<DateTime> list = new List<DateTime>();

            var dt = start;
            do
            {
                list.Add(dt);
                dt = dt.AddDays(1);
            } while (dt < end);

            return list;
        }

        public List<DeviceMeasurements> LoadMeasurements(
            List<KnownLibraryDevice> devices,
            DateTime start,
            DateTime end,
            TimeSpan startOfDay,
            TimeSpan endOfDay,
            List<Measurement> types,
            string token,
            bool silent)
        {
            // Each device gets its own container keyed by UniqueId, filled day by day from
            // GetMeasurementBin; devices are processed one after another in a single blocking
            // call.
            var ldms = new List<DeviceMeasurements>();

            var dates = CreateDateList(start, end);

            foreach (var device in devices)
            {
                var meas = new DeviceMeasurements();
                meas.Id = device.UniqueId;
                meas.Name = device.Name;

                foreach (var date in dates)
                {
                    var m = GetMeasurementBin(device, new List<DateTime> { date }, startOfDay, endOfDay, types);

                    if (!silent)
                    {
                        // Posted after that day has been fetched, unlike the single-device
                        // overload, which reports before fetching; silent suppresses it.
                        ProgressIndicator.DescribeAction("Loading " + date.ToShortDateString());
                    }

                    foreach (var mm in m.Measurements)
                    {
                        meas.AddMeasurementCollection(mm);
                    }
                }

                ldms.Add(meas);
            }
            return ldms;
        }

        /// <summary>
        /// Gets list of dates that the device has measurements for.
        /// </summary>
        public async Task<List<DateTime>> GetAvailableDates(string uid)
        {
            DebugLog.Log("Getting dates for " + uid);
            // A 401 goes through the usual single refresh and retry before the status check below.
            var response = await ExecuteRequestAsync(
                $"api/v1/sound-meters/{uid}/measurement-dates/", Method.GET, null);

            var dates = new List<DateTime>();

            if (response.StatusCode != HttpStatusCode.OK)
            {
                DebugLog.Log("GetAvailableDates failed: " + response.StatusCode);
                // A failed call returns an empty list, the same as a meter with no data.
                return dates;
            }

            var payload = JsonConvert.DeserializeObject<MeasurementDatesDto>(response.Content);
            if (payload != null && payload.Dates != null)
            {
                foreach (var s in payload.Dates)
                {
                    // Each entry is read as UTC and only its date part kept; entries that do not
                    // parse are skipped without logging.
                    if (DateTime.TryParse(s, CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out var dt))
                    {
                        dates.Add(dt.Date);
                    }
                }
            }

            // Drops dates more than two days past today's local date: with today as day D, D plus
            // 2 is kept and D plus 3 removed.
            dates.RemoveAll(x => x.Date > DateTime.Now.Date.AddDays(2));
            return dates;
        }

        /// <summary>
        /// Joins a site location to the meter mounted on it; RouteId is the meter's cloud Id and
        /// Serial is its serial number, or the Id when it has no serial.
        /// </summary>
        private struct SiteDevicePair
        {
            public SoundMeterDto Meter;  
            public LocationDto Location; 
            public string RouteId;       
            public string Serial;        
        }

        private List<SiteDevicePair> GetSiteDevicePairs(string siteId)
        {
            var pairs = new List<SiteDevicePair>();
            // With no active customer the path uses 0.
            long customerId = CloudSession.Instance.ActiveCustomerId ?? 0;

            List<SoundMeterDto> meters = GetAllPages<SoundMeterDto>(
                $"api/v1/customers/{customerId}/sound-meters/");

            List<LocationDto> locations = GetAllPages<LocationDto>(
                $"api/v1/sites/{siteId}/locations/");

            var meterById = new Dictionary<long, SoundMeterDto>();
            // Indexed by cloud Id; if an Id repeats, the later meter wins.
            foreach (var m in meters) meterById[m.Id] = m;

            foreach (var loc in locations)
            {
                // Deleted locations, locations with no meter, and locations whose meter is not in
                // this customer's list are all left out.
                if (loc.IsDeleted) continue;              
                if (!loc.SoundMeter.HasValue) continue;   

                SoundMeterDto meter;
                if (!meterById.TryGetValue(loc.SoundMeter.Value, out meter)) continue; 

                // DeleteDevice and MintMqttCredentialBySerial match only on SerialNo, so a meter
                // listed here under its Id has no serial for them to find.
                string serial = meter.SerialNo.HasValue ? meter.SerialNo.Value.ToString()
                              : meter.Id.ToString();     

                pairs.Add(new SiteDevicePair
                {
                    Meter = meter,
                    Location = loc,
                    RouteId = meter.Id.ToString(),
                    Serial = serial
                });
            }

            return pairs;
        }

        /// <summary>
        /// list of devices / locations at a site.
        /// </summary>
        public List<KnownLibraryDevice> GetDevices(string siteId)
        {
            DebugLog.Log("Getting Library devices");
            var devices = new List<KnownLibraryDevice>();

            try
            {
                // Any exception is logged and swallowed, keeping whatever devices were added
                // before it; the list is then sorted by location name with SemiNumericComparer.
                var pairs = GetSiteDevicePairs(siteId);
                foreach (var p in pairs)
                {
                    devices.Add(new KnownLibraryDevice
                    {
                        Name = p.Location.Name,   
                        UniqueId = p.Serial,      
                        MeasPointId = p.RouteId,    // /api/v1/sound-meters/{id}/... (measurements endpoint)
                        WirelessDeviceType = Shared.Structures.WirelessType.Mqtt,
                        ConnectedOnUsb = false
                    });
                }
            }
            catch (Exception e)
            {
                DebugLog.Log(e.Message);
            }

            devices = devices.OrderBy(x => x.Name, new SemiNumericComparer()).ToList();
            return devices;
        }

        /// <summary>
        /// Returns a flat list of all measurement devices at the site.
        /// </summary>
        public List<KnownDevice> GetKnownDevices(string siteId)
        {
            DebugLog.Log("Get devices");
            var devices = new List<KnownDevice>();

            try
            {
                // Same pairs and same error handling as GetDevices, returned as KnownDevice
                // objects.
                var pairs = GetSiteDevicePairs(siteId);
                foreach (var p in pairs)
                {
                    var dev = new KnownDevice();
                    dev.UniqueId = p.Serial;          
                    dev.MeasPointId = p.RouteId;        // measurements path uses this
                    dev.Name = p.Location.Name;
                    dev.WirelessDeviceType = Shared.Structures.WirelessType.Mqtt;
                    dev.ConnectedOnUsb = false;
                    devices.Add(dev);
                }
            }
            catch (Exception e)
            {
                DebugLog.Log(e.Message);
            }

            devices = devices.OrderBy(x => x.Name, new SemiNumericComparer()).ToList();
            return devices;
        }

        /// <summary>
        /// List of sites in the active customer.
        /// </summary>
        public List<Model.NoiseWebService.UserSites> GetSitesForActiveCustomer()
        {
            long customerId = CloudSession.Instance.ActiveCustomerId ?? 0;
            // No try block here: a paging failure yields a shorter list, and an exception reaches
            // the caller.
            List<SiteDto> sites = GetAllPages<SiteDto>($"api/v1/customers/{customerId}/sites/");

            return sites.Select(s => new Model.NoiseWebService.UserSites
            {
                ID = s.Id,
                SiteName = s.Name,
                SiteDescription = s.Description ?? ""
            }).ToList();
        }

        /// <summary>
        /// Create a new site under the active customer.
        /// </summary>
        public int CreateNewSite(string siteName)
        {
            long customerId = CloudSession.Instance.ActiveCustomerId ?? 0;

            var response = ExecuteRequest(
                $"api/v1/customers/{customerId}/sites/",
                Method.POST,
                new { name = siteName });

            // Both 201 and 200 count as success; anything else gives -1, as does a body that
            // deserializes to null.
            if (response.StatusCode != HttpStatusCode.Created &&
                response.StatusCode != HttpStatusCode.OK)
            {
                DebugLog.Log("CreateNewSite failed: " + response.StatusCode);
                return -1;
            }

            var dto = JsonConvert.DeserializeObject<SiteDto>(response.Content);
            if (dto == null) return -1;

            return (int)dto.Id;
        }

        /// <summary>
        /// Create (or find) a SoundMeter and put a named Location for it at the site.
        /// Returns the created/existing meter.
        /// </summary>
        public SoundMeterDto CreateDevice(string siteId, string deviceId, string deviceName)
        {
            // Steps in order: find an existing meter by numeric serial, otherwise create one, then
            // add a location for it at the site unless a live location there already holds that
            // meter.
            LastError = null;

            try
            {
                long customerId = CloudSession.Instance.ActiveCustomerId ?? 0;
                long serial;
                // Only a numeric deviceId is looked up, so a non-numeric one always leads to a new
                // meter.
                bool isNumericDeviceId = long.TryParse(deviceId, out serial);

                SoundMeterDto meter = null;

                if (isNumericDeviceId)
                {
                    List<SoundMeterDto> existing = GetAllPages<SoundMeterDto>(
                        $"api/v1/customers/{customerId}/sound-meters/");
                    meter = existing.FirstOrDefault(
                        m => m.SerialNo.HasValue && m.SerialNo.Value == serial);
                }

                if (meter == null)
                {
                    // A non-numeric id posts an empty object, so the new meter has no serial_no
                    // from this call.
                    object meterBody = isNumericDeviceId
                        ? (object)new { serial_no = serial }
                        : new { };

                    IRestResponse meterResp = ExecuteRequest(
                        $"api/v1/customers/{customerId}/sound-meters/",
                        Method.POST,
                        meterBody);

                    if (meterResp.StatusCode != HttpStatusCode.Created &&
                        meterResp.StatusCode != HttpStatusCode.OK)
                    {
                        DebugLog.Log("CreateDevice (meter) failed: " + meterResp.StatusCode + " " + meterResp.Content);
                        // 409 gets a fixed message about the meter being mounted in another
                        // organisation; other failures use the server's detail or raw body.
                        LastError = meterResp.StatusCode == HttpStatusCode.Conflict
                            ? "This device is still mounted on an active location in another organisation and can't be moved. Retire it there first."
                            : ExtractDetail(meterResp);
                        return null;
                    }
                    meter = JsonConvert.DeserializeObject<SoundMeterDto>(meterResp.Content);
                }

                if (meter == null) return null;

                List<LocationDto> locations = GetAllPages<LocationDto>(
                    $"api/v1/sites/{siteId}/locations/");
                LocationDto existingLocation = locations.FirstOrDefault(
                    l => !l.IsDeleted && l.SoundMeter.HasValue && l.SoundMeter.Value == meter.Id);

                // Repeat calls for the same meter and site create nothing and return the meter,
                // without renaming the existing location to deviceName.
                if (existingLocation != null) return meter;

                IRestResponse locResp = ExecuteRequest(
                    $"api/v1/sites/{siteId}/locations/",
                    Method.POST,
                    new { name = deviceName, sound_meter = meter.Id });

                if (locResp.StatusCode != HttpStatusCode.Created &&
                    locResp.StatusCode != HttpStatusCode.OK)
                {
                    DebugLog.Log("CreateDevice (location) failed: " + locResp.StatusCode + " " + locResp.Content);
                    // 403 gets a fixed read-only message; other failures use the server's detail
                    // or raw body.
                    LastError = locResp.StatusCode == HttpStatusCode.Forbidden
                        ? "Your account has read-only access to this organisation, so you cannot add devices. Ask an administrator."
                        : ExtractDetail(locResp);
                    return null;
                }

                return meter;
            }
            catch (Exception e)
            {
                // Exceptions return null with LastError left null.
                DebugLog.Log("CreateDevice error: " + e.Message);
                return null;
            }
        }

        /// <summary>
        /// Resolves the meter by its serial number and mints an MQTT credential for it.
        /// </summary>
        public MqttCredentialResult MintMqttCredentialBySerial(string serial, string generation = null)
        {
            long serialNo;
            // A non-numeric serial returns FeatureDark without any request.
            if (!long.TryParse(serial, out serialNo))
            {
                return new MqttCredentialResult { Outcome = MqttCredentialOutcome.FeatureDark };
            }

            try
            {
                long customerId = CloudSession.Instance.ActiveCustomerId ?? 0;

                List<SoundMeterDto> meters = GetAllPages<SoundMeterDto>(
                    $"api/v1/customers/{customerId}/sound-meters/");

                SoundMeterDto meter = meters.FirstOrDefault(
                    m => m.SerialNo.HasValue && m.SerialNo.Value == serialNo);

                // A meter missing from the active customer's list also returns FeatureDark, so
                // callers cannot tell it apart from the server's 404 in MintMqttCredential.
                if (meter == null)
                {
                    DebugLog.Log("MintMqttCredentialBySerial: meter " + serial + " not registered/visible; falling back to shared.");
                    return new MqttCredentialResult { Outcome = MqttCredentialOutcome.FeatureDark };
                }

                return MintMqttCredential(meter.Id, generation);
            }
            catch (Exception e)
            {
                DebugLog.Log("MintMqttCredentialBySerial error: " + e.Message);
                return new MqttCredentialResult { Outcome = MqttCredentialOutcome.Error };
            }
        }

        /// <summary>
        /// Asks the cloud for an MQTT credential for the given meter.
        /// </summary>
        public MqttCredentialResult MintMqttCredential(long meterId, string generation)
        {
            var result = new MqttCredentialResult();

            try
            {
                // generation is sent only when non-empty; otherwise the POST body is an empty JSON
                // object.
                object body = !string.IsNullOrEmpty(generation)
                    ? (object)new { generation = generation }
                    : new { };

                IRestResponse resp = ExecuteRequest(
                    $"api/v1/sound-meters/{meterId}/mqtt-credential/",
                    Method.POST,
                    body);

                HttpStatusCode status = resp.StatusCode;

                // Status decides first: 404 gives FeatureDark, 403 gives Forbidden with the
                // server's detail, and any other status besides 200 or 201 gives Error.
                if (status == HttpStatusCode.NotFound)
                {
                    result.Outcome = MqttCredentialOutcome.FeatureDark;
                    return result;
                }

                if (status == HttpStatusCode.Forbidden)
                {
                    result.Outcome = MqttCredentialOutcome.Forbidden;
                    result.Reason = ExtractDetail(resp);
                    return result;
                }

                if (status != HttpStatusCode.OK && status != HttpStatusCode.Created)
                {
                    DebugLog.Log("MintMqttCredential unexpected status: " + status + " " + resp.Content);
                    result.Outcome = MqttCredentialOutcome.Error;
                    return result;
                }

                JObject json = JObject.Parse(resp.Content);

                // exempt is checked before ok, so a body with both true is reported as Exempt; a
                // value that cannot be cast to bool throws and is caught below as Error.
                if (json["exempt"] != null && (bool)json["exempt"])
                {
                    result.Outcome = MqttCredentialOutcome.Exempt;
                    result.Reason = (string)json["reason"];
                    return result;
                }

                if (json["ok"] != null && (bool)json["ok"])
                {
                    result.Outcome = MqttCredentialOutcome.Minted;
                    result.Username = (string)json["username"];
                    result.Secret = (string)json["secret"];
                    result.Url = (string)json["url"];
                    // A missing port leaves Port at 0.
                    result.Port = json["port"] != null ? (int)json["port"] : 0;
                    return result;
                }

                // A success status whose body has neither flag true is treated as Error.
                DebugLog.Log("MintMqttCredential: unrecognised 200 body: " + resp.Content);
                result.Outcome = MqttCredentialOutcome.Error;
                return result;
            }
            catch (Exception e)
            {
                DebugLog.Log("MintMqttCredential error: " + e.Message);
                result.Outcome = MqttCredentialOutcome.Error;
                return result;
            }
        }

        /// <summary>
        /// Deletes a device by its serial number, resolved to the meter first.
        /// </summary>
        public bool DeleteDevice(string siteId, string deviceId)
        {
            try
            {
                long customerId = CloudSession.Instance.ActiveCustomerId ?? 0;

                List<SoundMeterDto> meters = GetAllPages<SoundMeterDto>(
                    $"api/v1/customers/{customerId}/sound-meters/");

                // Compared as text against SerialNo's decimal form, so 007 does not match serial
                // 7.
                SoundMeterDto meter = meters.FirstOrDefault(
                    m => m.SerialNo.HasValue && m.SerialNo.Value.ToString() == deviceId);

                if (meter == null)
                {
                    DebugLog.Log("DeleteDevice: meter with serial_no " + deviceId + " not found");
                    return false;
                }

                // Deletes the meter record itself, not a location at the site.
                IRestResponse resp = ExecuteRequest(
                    $"api/v1/sound-meters/{meter.Id}/",
                    Method.DELETE,
                    null);

                // Only 204 and 200 count as success; a 401 after a failed refresh, or any other
                // status, gives false.
                return resp.StatusCode == HttpStatusCode.NoContent ||
                       resp.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
                DebugLog.Log("DeleteDevice error: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Delete a measurement location within a site.
        /// </summary>
        public bool DeleteMeasLocationName(string siteId, string MeasLocationName)
        {
            try
            {
                List<LocationDto> locations = GetAllPages<LocationDto>(
                    $"api/v1/sites/{siteId}/locations/");

                // Exact, case-sensitive match on a live location; if several share the name, only
                // the first is deleted.
                LocationDto match = locations.FirstOrDefault(
                    l => !l.IsDeleted && l.Name == MeasLocationName);

                if (match == null)
                {
                    DebugLog.Log("DeleteMeasLocationName: location '" + MeasLocationName + "' not found");
                    return false;
                }

                IRestResponse resp = ExecuteRequest(
                    $"api/v1/locations/{match.Id}/",
                    Method.DELETE,
                    null);

                return resp.StatusCode == HttpStatusCode.NoContent ||
                       resp.StatusCode == HttpStatusCode.OK;
            }
            catch (Exception e)
            {
                DebugLog.Log("DeleteMeasLocationName error: " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Logs a write/activity action to the cloud, fire-and-forget. Never throws and never blocks the UI
        /// thread; if the user isn't signed in this is silently skipped.
        /// </summary>
        public void LogActivity(string summary, object context = null,
                                long? locationId = null, long? customerId = null)
        {
            try
            {
                // Skipped when the session is not logged in or REST is blocked.
                if (!CloudSession.Instance.IsLoggedIn || CloudSession.Instance.RestBlocked) return;

                var body = new System.Collections.Generic.Dictionary<string, object>();
                string s = summary ?? "";
                // The summary is capped at 500 characters, so a 620-character summary is sent as
                // its first 500; a null summary is sent as empty.
                body["summary"] = s.Length > 500 ? s.Substring(0, 500) : s;
                if (context != null) body["context"] = context;
                if (locationId.HasValue) body["location_id"] = locationId.Value;
                // An explicit customerId takes precedence over the active customer; with neither,
                // customer_id is left out.
                var cid = customerId ?? CloudSession.Instance.ActiveCustomerId;
                if (cid.HasValue) body["customer_id"] = cid.Value;

                // The task is not awaited, so the call returns at once; the POST, and any 401
                // refresh it triggers, run on a thread-pool thread.
                Task.Run(() =>
                {
                    try
                    {
                        ExecuteRequest("api/v1/activity", Method.POST, body);
                    }
                    catch (Exception e)
                    {
                        DebugLog.Log("LogActivity post failed: " + e.Message);
                    }
                });
            }
            catch (Exception e)
            {
                // Catches errors raised while reading the session or building the body, before any
                // task starts.
                DebugLog.Log("LogActivity error: " + e.Message);
            }
        }
    }
}
