/*
 * Lets the user give the device a time zone, either the PC's own zone or a region and city picked
 * by hand, and turns that choice into a POSIX TZ string held in a ConnectivityConfig. The
 * constructor indexes the static IANA-to-POSIX table into two lookups, one from POSIX string to
 * IANA ids and one from region to city names. It then fills the region list and loads a default
 * config built from the PC's zone. Writing Config pushes a device's POSIX string into the UI
 * through ConfigUpdated, which picks the automatic or manual page. Reading Config recomputes the
 * POSIX string from whichever page is showing. The selected tab page is the shared state: the
 * radio buttons switch it, and AutoOrManualChoice reads it.
 */
using System;
using System.Management;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Ports;
using static ElreTec.Model.Common;
using ElreTec.Shared.Structures;
using System.Linq;
using System.Net.Http;
using Newtonsoft.Json;
using System.Security.Cryptography;
using System.Net.Http.Headers;
using ElreTec.DebugTools;
using MQTTnet;
using MQTTnet.Client;
using System.ComponentModel.Design;
using MQTTnet.Extensions.ManagedClient;
using Newtonsoft.Json.Linq;
using RestSharp;
using ElreTec.Model;
using System.Linq.Expressions;
using System.ComponentModel.Design.Serialization;
using TimeZoneConverter;

namespace ElreTec.View
{
    public partial class TimeConfig : UserControl
    {
        #region Init
        /// <summary>
        /// Last mounting variant reported by LevelMeter, stored on the UI thread by
        /// LevelMeter_OnMountingVariant.
        /// </summary>
        MountingVariant _singleDeviceVariant;
        /// <summary>
        /// Region part of a two-part IANA id mapped to its city parts, for example "Europe" to a
        /// list holding "Berlin", "Paris" and so on. It feeds the two combo boxes. Three-part ids
        /// such as "America/Argentina/Salta" are not in it.
        /// </summary>
        Dictionary<string, List<string>> _ianaMajorMinor;
        /// <summary>
        /// POSIX string mapped to every IANA id in IanaToPosixDb that shares it, in table order.
        /// Many ids share one string, so the value is a list. For example
        /// "CET-1CEST,M3.5.0,M10.5.0/3" lists "Africa/Ceuta" first, then "Arctic/Longyearbyen",
        /// then the European cities. ConfigUpdated uses it to tell whether a device string matches
        /// the PC's zone.
        /// </summary>
        Dictionary<string, List<string>> _posixToIana;

        /// <summary>
        /// Signature used to re-run ConfigUpdated on the UI thread through Invoke.
        /// </summary>
        private delegate void dConfigUpdated(ConnectivityConfig config);

        /// <summary>
        /// The lookups must be built before InitializeComponent and ClearFields, because
        /// ClearFields reaches ConfigUpdated, which reads _posixToIana.
        /// </summary>
        public TimeConfig()
        {
            _ianaMajorMinor = new Dictionary<string, List<string>>();
            _posixToIana = new Dictionary<string, List<string>>();
            // Walks the whole IanaToPosixDb table once; the table is only read here.
            foreach ((string ianaId, string posixTz) in IanaToPosixDb)
            {
                // Ids without a slash are left out of both lookups. Every entry in the table has
                // at least one slash.
                if (ianaId.Contains('/'))
                {
                    // Add posix mapping
                    if (!_posixToIana.ContainsKey(posixTz))
                    {
                        // A list is created only right before its first id is added, so no stored
                        // list is ever empty.
                        _posixToIana[posixTz] = new List<string>();
                    }

                    // Skips duplicate ids, so each id appears once per POSIX string even if the
                    // table repeated it.
                    if (!_posixToIana[posixTz].Contains(ianaId))
                    {
                        _posixToIana[posixTz].Add(ianaId);
                    }
                    // Splitting on '/' gives two parts for "Europe/Berlin" and three for
                    // "America/Indiana/Knox". Only the two-part case reaches the combo boxes, so
                    // three-part ids can be matched but not picked by hand.
                    string[] idParts = ianaId.Split('/');
                    if (idParts.Length == 2)
                    {
                        string major = idParts[0];
                        string minor = idParts[1];

                        // If the dictionary doesn't already contain the 'major' key, add it
                        if (!_ianaMajorMinor.ContainsKey(major))
                        {
                            _ianaMajorMinor[major] = new List<string>();
                        }
                        // Keeps each city once per region. The region list is sorted when shown,
                        // and the city list is sorted when a region is picked.
                        if (!_ianaMajorMinor[major].Contains(minor))
                        {
                            _ianaMajorMinor[major].Add(minor);
                        }
                    }
                }
            }
            // Creates the designer controls. Everything below touches them, so it must come after
            // this call.
            InitializeComponent();
            // Subscribes to a static event. The handler may be raised off the UI thread and
            // marshals itself.
            LevelMeter.OnMountingVariant += LevelMeter_OnMountingVariant;
            // Populate time zone lists
            foreach (var major in _ianaMajorMinor.Keys.OrderBy(v => v))
            {
                // Regions are listed alphabetically. A config written through Config, the first
                // one below included, finds these items present when it selects a region.
                timezoneMajor.Items.Add(major);
            }
            // Runs the Config setter with the PC's POSIX string, so the page choice is set before
            // the control is shown.
            ClearFields();
            // Show local time zone
            try{
                // The result is not used. The call runs so that a PC zone with no IANA match lands
                // in the catch below.
                string ianaTimeZoneName = TZConvert.KnownIanaTimeZoneNames.Contains(TimeZoneInfo.Local.Id) ? TimeZoneInfo.Local.Id : TZConvert.WindowsToIana(TimeZoneInfo.Local.Id);
                // The Windows display name is shown, not the IANA id or the POSIX string.
                localTz.Text = TimeZoneInfo.Local.DisplayName ?? "";
            }
            catch (InvalidTimeZoneException)
            {
                // This runs after ClearFields, so it overrides the page ClearFields chose. The
                // manual page is shown because no automatic zone can be derived.
                localTz.Text = "(Cannot determine current time zone for this PC)";
                tabs.SelectTab(manualTab);
            }
        }

        // The config model
        ConnectivityConfig _config = new ConnectivityConfig();
        /// <summary>
        /// Reading recomputes PosixTimeZone from the page on screen, overwriting what the setter
        /// stored. The same instance is returned, so callers see later changes.
        /// </summary>
        public ConnectivityConfig Config
        {
            get
            {
                // Get time zones
                switch (AutoOrManualChoice)
                {
                    case TimeZoneSetup.AutoSetup:
                        // Auto page: the PC's zone converted to POSIX. If the PC zone cannot be
                        // converted, this is an empty string.
                        _config.PosixTimeZone = GetLocalTimeZone().Posix;
                        break;
                    case TimeZoneSetup.ManualSetup:
                        // Manual page: the POSIX string for the picked region and city. If either
                        // list has no selection, this is null.
                        _config.PosixTimeZone = GetSelectedTimeZone().Posix;
                        break;
                    // Any other enum value leaves the stored PosixTimeZone as it was.
                    default:
                        break;
                }
                // Return config
                return _config;
            }
            // Keeps the caller's instance, then reflects its PosixTimeZone in the radios, tabs and
            // combos.
            set
            {
                // Set the config
                _config = value;
                // Update the UI
                ConfigUpdated(_config);
             }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Raised by LevelMeter, possibly from a worker thread. It re-invokes itself on the UI
        /// thread, so _singleDeviceVariant is only written there.
        /// </summary>
        private void LevelMeter_OnMountingVariant(MountingVariant variant)
        {
            if (this.InvokeRequired)
            {
                // Invoke blocks until the UI thread has run the handler. The return stops the
                // worker thread from also writing the field.
                this.Invoke(new LevelMeter.dMountingVariant(LevelMeter_OnMountingVariant), new object[] { variant });
                return;
            }
            _singleDeviceVariant = variant;
        }
        /// <summary>
        /// Maps a device POSIX string back onto the UI. Empty, unknown, or shared with the PC's
        /// current IANA id selects automatic; anything else selects manual with the first matching
        /// id.
        /// </summary>
        public void ConfigUpdated(ConnectivityConfig config)
        {
            // Control properties may only be touched on the UI thread, so calls from other threads
            // are re-posted and this pass ends.
            if (this.InvokeRequired)
            {
                // Control invoke
                this.Invoke(new dConfigUpdated(this.ConfigUpdated), new object[] { config });
                return;
            }
            try
            {
                // The string is compared exactly. A string not spelled as in IanaToPosixDb counts
                // as unknown and falls back to automatic.
                string posixTzOfDevice = config.PosixTimeZone;

                // Error check before loading
                if (string.IsNullOrEmpty(posixTzOfDevice) || !_posixToIana.ContainsKey(posixTzOfDevice))
                {
                    // Setting Checked raises CheckedChanged only when the value changes. The
                    // explicit call makes sure the automatic page is shown even when the radio was
                    // already checked.
                    chooseAutoTZ.Checked = true;
                    chooseLocal_CheckedChanged(null, null);
                    return;
                }
                (string idOfPc, string posixTzOfPc) = GetLocalTimeZone();
                // Never null here, because the guard above returned when the key was missing.
                var matchingIanaIds = _posixToIana[posixTzOfDevice];
                // Example: device "CET-1CEST,M3.5.0,M10.5.0/3" with the PC set to Europe/Berlin.
                // The list holds "Europe/Berlin", so automatic is kept. With the PC set to
                // America/New_York, the list lacks it, so the manual branch runs.
                if (matchingIanaIds.Count == 0 || matchingIanaIds.Contains(idOfPc))
                {
                    chooseAutoTZ.Checked = true;
                    chooseLocal_CheckedChanged(null, null);
                    return;
                }
                else
                {
                    // Checking this radio switches to the manual page through
                    // chooseCloud_CheckedChanged. It also unchecks the automatic radio, whose
                    // handler runs too.
                    chooseManualTZ.Checked = true;
                    // Takes the first id in table order. For the CET example above that is
                    // "Africa/Ceuta", not the city the device may have been set up with, because
                    // equal POSIX strings cannot be told apart.
                    string selected = matchingIanaIds.FirstOrDefault();
                    // If the first id has three parts, the radio is already manual but no combo
                    // selection or info text is set.
                    string[] selectedParts = selected.Split('/');
                    if (selectedParts.Length == 2)
                    {
                        string major = selectedParts[0];
                        string minor = selectedParts[1];
                        // The region must be set first. Its SelectedIndexChanged handler refills
                        // the city list, and the city can only be selected once it is in that
                        // list.
                        timezoneMajor.SelectedItem = major;
                        // Selecting the city raises its handler, which also writes infoManualTz.
                        // The line below then overwrites that text with the device's own POSIX
                        // string.
                        timezoneMinor.SelectedItem = minor;
                        infoManualTz.Text = $"{selected} ({posixTzOfDevice})";
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure here is only logged. The UI keeps whatever state it reached before
                // the exception.
                DebugLog.Log(ex.Message);
            }
        }




        /// <summary>
        /// Read or set the GUI (automatic timezone setup or manual timezone setup)
        /// </summary>
        public TimeZoneSetup AutoOrManualChoice
        {
            
            // Derived from the visible tab page, not from the radio buttons. The tab headers are
            // sized to one pixel, so the radios are the user's only way to switch pages.
            get 
            {
                if (tabs.SelectedTab == autoTab)
                {
                    return TimeZoneSetup.AutoSetup;
                }
                else if (tabs.SelectedTab == manualTab)
                {
                    return TimeZoneSetup.ManualSetup;
                }
                else
                {
                    // Any page other than the two known ones counts as automatic.
                    return TimeZoneSetup.AutoSetup;
                }
            }
            // Writing only switches the page. The radio buttons are not changed, so they can
            // disagree with the page afterwards.
            set 
            {
                // Enum values other than the two handled cases leave the page unchanged.
                switch (value)
                {
                    case TimeZoneSetup.AutoSetup:
                        tabs.SelectTab(autoTab);
                        break;
                    case TimeZoneSetup.ManualSetup:
                        tabs.SelectTab(manualTab);
                        break;
                }
            }
        }

        /// <summary>
        /// Get local time zone
        /// </summary>
        /// <returns>Iana, Posix</returns>
        public (string Iana, string Posix) GetLocalTimeZone()
        {
            // Windows zone id to IANA id through TZConvert (on Mono the id is already an IANA
            // id), then IANA id to POSIX through TimeZoneConverter.Posix. The result comes from
            // the library, not from IanaToPosixDb.
            try
            {
                // Try get Iana id
                string ianaId = TZConvert.KnownIanaTimeZoneNames.Contains(TimeZoneInfo.Local.Id) ? TimeZoneInfo.Local.Id : TZConvert.WindowsToIana(TimeZoneInfo.Local.Id);
                // Try get Posix tz
                string posixTz = TimeZoneConverter.Posix.PosixTimeZone.FromIanaTimeZoneName(ianaId);

                return (ianaId, posixTz);
            }
            catch (InvalidTimeZoneException)
            {
                // Only InvalidTimeZoneException is caught, and it yields two empty strings. Other
                // exception types reach the caller.
                return (Iana: string.Empty, Posix: string.Empty);
            }
        }


        /// <summary>
        /// Builds the IANA id from the two combo boxes and converts it to POSIX through the
        /// library. It returns nulls with no full selection, and empty strings if an item is not a
        /// non-empty string.
        /// </summary>
        public (string Iana, string Posix) GetSelectedTimeZone()
        {
            // Nulls, unlike the empty strings below, mark that the user has not picked both parts
            // yet.
            if (timezoneMajor.SelectedIndex == -1 || timezoneMinor.SelectedIndex == -1)
            {
                return (Iana: null, Posix: null);
            }
            string tzMa = timezoneMajor.SelectedItem as string;
            string tzMi = timezoneMinor.SelectedItem as string;
            // The items are the strings added from _ianaMajorMinor; the "as string" guards against
            // any other item type.
            if (string.IsNullOrEmpty(tzMa) || string.IsNullOrEmpty(tzMi)) return (Iana: string.Empty, Posix: string.Empty);

            // Map to Iana and Posix
            string ianaId = $"{tzMa}/{tzMi}";
            // Example: "Europe" and "Berlin" give "Europe/Berlin", which is passed to the library.
            // IanaToPosixDb is not consulted, so the stored string is whatever the library returns
            // for that id.
            string posixTz = TimeZoneConverter.Posix.PosixTimeZone.FromIanaTimeZoneName(ianaId);

            return (ianaId, posixTz);
        }

        /// <summary>
        /// Clear the GUI
        /// </summary>
        public void ClearFields()
        {
            // A fresh config carries only the PC's POSIX string, or an empty string if the PC zone
            // cannot be converted. Either way the automatic page is chosen, unless the string maps
            // to other ids only.
            ConnectivityConfig config = new ConnectivityConfig();
            config.PosixTimeZone = GetLocalTimeZone().Posix;
            // Assigned through the property rather than the field, so that ConfigUpdated refreshes
            // the controls.
            Config = config;
        }
        #endregion


        /// <summary>
        /// Wired to the automatic radio's CheckedChanged. It does not read Checked, so it runs on
        /// both checking and unchecking, and always shows the automatic page.
        /// </summary>
        private void chooseLocal_CheckedChanged(object sender, EventArgs e)
        {
            tabs.SelectTab(autoTab);
        }

        /// <summary>
        /// Wired to the manual radio's CheckedChanged. Like the handler above, it ignores Checked
        /// and always shows the manual page.
        /// </summary>
        private void chooseCloud_CheckedChanged(object sender, EventArgs e)
        {
            tabs.SelectTab(manualTab);
        }
        /// <summary>
        /// Called when a region is picked by the user or by ConfigUpdated. It rebuilds the city
        /// list from _ianaMajorMinor.
        /// </summary>
        private void timezoneMajor_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Set the timezoneMinor items
            string tzMa = timezoneMajor.SelectedItem.ToString();

            // The region comes from the same dictionary's keys, so the lookup has a key to find.
            // Cities are sorted alphabetically, for example "Amsterdam" before "Berlin".
            var minorIds = _ianaMajorMinor[tzMa].OrderBy(v => v);
            // Clearing drops any earlier city selection, so GetSelectedTimeZone returns nulls
            // until a new city is picked.
            timezoneMinor.Items.Clear();
            foreach (var minor in minorIds)
            {
                timezoneMinor.Items.Add(minor);
            }
        }

        /// <summary>
        /// Shows the id and the library's POSIX string for the current pick, so the user sees the
        /// value Config would store.
        /// </summary>
        private void timezoneMinor_SelectedIndexChanged(object sender, EventArgs e)
        {
            string tzMa = timezoneMajor.SelectedItem.ToString();
            string tzMi = timezoneMinor.SelectedItem.ToString();

            (string Iana, string Posix) timezone = GetSelectedTimeZone();
            // Shown as "Region/City (POSIX)". If either list has no selection, both parts are
            // empty and only " ()" is displayed.
            infoManualTz.Text = $"{timezone.Iana} ({timezone.Posix})";
        }

        #region Time zone database
        /// <summary>
        /// IANA time zone id to Posix time zone string
        /// </summary>
        public static readonly (string, string)[] IanaToPosixDb = new (string, string)[]
        {
            ("Africa/Abidjan", "GMT0"), ("Africa/Accra", "GMT0"), ("Africa/Addis_Ababa", "EAT-3"), ("Africa/Algiers", "CET-1"),
            ("Africa/Asmara", "EAT-3"), ("Africa/Bamako", "GMT0"), ("Africa/Bangui", "WAT-1"), ("Africa/Banjul", "GMT0"),
            ("Africa/Bissau", "GMT0"), ("Africa/Blantyre", "CAT-2"), ("Africa/Brazzaville", "WAT-1"), ("Africa/Bujumbura", "CAT-2"),
            ("Africa/Cairo", "EET-2EEST,M4.5.5/0,M10.5.4/24"), ("Africa/Casablanca", "<+01>-1"), ("Africa/Ceuta", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Africa/Conakry", "GMT0"),
            ("Africa/Dakar", "GMT0"), ("Africa/Dar_es_Salaam", "EAT-3"), ("Africa/Djibouti", "EAT-3"), ("Africa/Douala", "WAT-1"),
            ("Africa/El_Aaiun", "<+01>-1"), ("Africa/Freetown", "GMT0"), ("Africa/Gaborone", "CAT-2"), ("Africa/Harare", "CAT-2"),
            ("Africa/Johannesburg", "SAST-2"), ("Africa/Juba", "CAT-2"), ("Africa/Kampala", "EAT-3"), ("Africa/Khartoum", "CAT-2"),
            ("Africa/Kigali", "CAT-2"), ("Africa/Kinshasa", "WAT-1"), ("Africa/Lagos", "WAT-1"), ("Africa/Libreville", "WAT-1"),
            ("Africa/Lome", "GMT0"), ("Africa/Luanda", "WAT-1"), ("Africa/Lubumbashi", "CAT-2"), ("Africa/Lusaka", "CAT-2"),
            ("Africa/Malabo", "WAT-1"), ("Africa/Maputo", "CAT-2"), ("Africa/Maseru", "SAST-2"), ("Africa/Mbabane", "SAST-2"),
            ("Africa/Mogadishu", "EAT-3"), ("Africa/Monrovia", "GMT0"), ("Africa/Nairobi", "EAT-3"), ("Africa/Ndjamena", "WAT-1"),
            ("Africa/Niamey", "WAT-1"), ("Africa/Nouakchott", "GMT0"), ("Africa/Ouagadougou", "GMT0"), ("Africa/Porto-Novo", "WAT-1"),
            ("Africa/Sao_Tome", "GMT0"), ("Africa/Tripoli", "EET-2"), ("Africa/Tunis", "CET-1"), ("Africa/Windhoek", "CAT-2"),
            ("America/Adak", "HST10HDT,M3.2.0,M11.1.0"), ("America/Anchorage", "AKST9AKDT,M3.2.0,M11.1.0"), ("America/Anguilla", "AST4"), ("America/Antigua", "AST4"),
            ("America/Araguaina", "<-03>3"), ("America/Argentina/Buenos_Aires", "<-03>3"), ("America/Argentina/Catamarca", "<-03>3"), ("America/Argentina/Cordoba", "<-03>3"),
            ("America/Argentina/Jujuy", "<-03>3"), ("America/Argentina/La_Rioja", "<-03>3"), ("America/Argentina/Mendoza", "<-03>3"), ("America/Argentina/Rio_Gallegos", "<-03>3"),
            ("America/Argentina/Salta", "<-03>3"), ("America/Argentina/San_Juan", "<-03>3"), ("America/Argentina/San_Luis", "<-03>3"), ("America/Argentina/Tucuman", "<-03>3"),
            ("America/Argentina/Ushuaia", "<-03>3"), ("America/Aruba", "AST4"), ("America/Asuncion", "<-03>3"), ("America/Atikokan", "EST5"),
            ("America/Bahia", "<-03>3"), ("America/Bahia_Banderas", "CST6"), ("America/Barbados", "AST4"), ("America/Belem", "<-03>3"),
            ("America/Belize", "CST6"), ("America/Blanc-Sablon", "AST4"), ("America/Boa_Vista", "<-04>4"), ("America/Bogota", "<-05>5"),
            ("America/Boise", "MST7MDT,M3.2.0,M11.1.0"), ("America/Cambridge_Bay", "MST7MDT,M3.2.0,M11.1.0"), ("America/Campo_Grande", "<-04>4"), ("America/Cancun", "EST5"),
            ("America/Caracas", "<-04>4"), ("America/Cayenne", "<-03>3"), ("America/Cayman", "EST5"), ("America/Chicago", "CST6CDT,M3.2.0,M11.1.0"),
            ("America/Chihuahua", "CST6"), ("America/Costa_Rica", "CST6"), ("America/Creston", "MST7"), ("America/Cuiaba", "<-04>4"),
            ("America/Curacao", "AST4"), ("America/Danmarkshavn", "GMT0"), ("America/Dawson", "MST7"), ("America/Dawson_Creek", "MST7"),
            ("America/Denver", "MST7MDT,M3.2.0,M11.1.0"), ("America/Detroit", "EST5EDT,M3.2.0,M11.1.0"), ("America/Dominica", "AST4"), ("America/Edmonton", "MST7MDT,M3.2.0,M11.1.0"),
            ("America/Eirunepe", "<-05>5"), ("America/El_Salvador", "CST6"), ("America/Fortaleza", "<-03>3"), ("America/Fort_Nelson", "MST7"),
            ("America/Glace_Bay", "AST4ADT,M3.2.0,M11.1.0"), ("America/Godthab", "<-02>2<-01>,M3.5.0/-1,M10.5.0/0"), ("America/Goose_Bay", "AST4ADT,M3.2.0,M11.1.0"), ("America/Grand_Turk", "EST5EDT,M3.2.0,M11.1.0"),
            ("America/Grenada", "AST4"), ("America/Guadeloupe", "AST4"), ("America/Guatemala", "CST6"), ("America/Guayaquil", "<-05>5"),
            ("America/Guyana", "<-04>4"), ("America/Halifax", "AST4ADT,M3.2.0,M11.1.0"), ("America/Havana", "CST5CDT,M3.2.0/0,M11.1.0/1"), ("America/Hermosillo", "MST7"),
            ("America/Indiana/Indianapolis", "EST5EDT,M3.2.0,M11.1.0"), ("America/Indiana/Knox", "CST6CDT,M3.2.0,M11.1.0"), ("America/Indiana/Marengo", "EST5EDT,M3.2.0,M11.1.0"), ("America/Indiana/Petersburg", "EST5EDT,M3.2.0,M11.1.0"),
            ("America/Indiana/Tell_City", "CST6CDT,M3.2.0,M11.1.0"), ("America/Indiana/Vevay", "EST5EDT,M3.2.0,M11.1.0"), ("America/Indiana/Vincennes", "EST5EDT,M3.2.0,M11.1.0"), ("America/Indiana/Winamac", "EST5EDT,M3.2.0,M11.1.0"),
            ("America/Inuvik", "MST7MDT,M3.2.0,M11.1.0"), ("America/Iqaluit", "EST5EDT,M3.2.0,M11.1.0"), ("America/Jamaica", "EST5"), ("America/Juneau", "AKST9AKDT,M3.2.0,M11.1.0"),
            ("America/Kentucky/Louisville", "EST5EDT,M3.2.0,M11.1.0"), ("America/Kentucky/Monticello", "EST5EDT,M3.2.0,M11.1.0"), ("America/Kralendijk", "AST4"), ("America/La_Paz", "<-04>4"),
            ("America/Lima", "<-05>5"), ("America/Los_Angeles", "PST8PDT,M3.2.0,M11.1.0"), ("America/Lower_Princes", "AST4"), ("America/Maceio", "<-03>3"),
            ("America/Managua", "CST6"), ("America/Manaus", "<-04>4"), ("America/Marigot", "AST4"), ("America/Martinique", "AST4"),
            ("America/Matamoros", "CST6CDT,M3.2.0,M11.1.0"), ("America/Mazatlan", "MST7"), ("America/Menominee", "CST6CDT,M3.2.0,M11.1.0"), ("America/Merida", "CST6"),
            ("America/Metlakatla", "AKST9AKDT,M3.2.0,M11.1.0"), ("America/Mexico_City", "CST6"), ("America/Miquelon", "<-03>3<-02>,M3.2.0,M11.1.0"), ("America/Moncton", "AST4ADT,M3.2.0,M11.1.0"),
            ("America/Monterrey", "CST6"), ("America/Montevideo", "<-03>3"), ("America/Montreal", "EST5EDT,M3.2.0,M11.1.0"), ("America/Montserrat", "AST4"),
            ("America/Nassau", "EST5EDT,M3.2.0,M11.1.0"), ("America/New_York", "EST5EDT,M3.2.0,M11.1.0"), ("America/Nipigon", "EST5EDT,M3.2.0,M11.1.0"), ("America/Nome", "AKST9AKDT,M3.2.0,M11.1.0"),
            ("America/Noronha", "<-02>2"), ("America/North_Dakota/Beulah", "CST6CDT,M3.2.0,M11.1.0"), ("America/North_Dakota/Center", "CST6CDT,M3.2.0,M11.1.0"), ("America/North_Dakota/New_Salem", "CST6CDT,M3.2.0,M11.1.0"),
            ("America/Nuuk", "<-02>2<-01>,M3.5.0/-1,M10.5.0/0"), ("America/Ojinaga", "CST6CDT,M3.2.0,M11.1.0"), ("America/Panama", "EST5"), ("America/Pangnirtung", "EST5EDT,M3.2.0,M11.1.0"),
            ("America/Paramaribo", "<-03>3"), ("America/Phoenix", "MST7"), ("America/Port-au-Prince", "EST5EDT,M3.2.0,M11.1.0"), ("America/Port_of_Spain", "AST4"),
            ("America/Porto_Velho", "<-04>4"), ("America/Puerto_Rico", "AST4"), ("America/Punta_Arenas", "<-03>3"), ("America/Rainy_River", "CST6CDT,M3.2.0,M11.1.0"),
            ("America/Rankin_Inlet", "CST6CDT,M3.2.0,M11.1.0"), ("America/Recife", "<-03>3"), ("America/Regina", "CST6"), ("America/Resolute", "CST6CDT,M3.2.0,M11.1.0"),
            ("America/Rio_Branco", "<-05>5"), ("America/Santarem", "<-03>3"), ("America/Santiago", "<-04>4<-03>,M9.1.6/24,M4.1.6/24"), ("America/Santo_Domingo", "AST4"),
            ("America/Sao_Paulo", "<-03>3"), ("America/Scoresbysund", "<-02>2<-01>,M3.5.0/-1,M10.5.0/0"), ("America/Sitka", "AKST9AKDT,M3.2.0,M11.1.0"), ("America/St_Barthelemy", "AST4"),
            ("America/St_Johns", "NST3:30NDT,M3.2.0,M11.1.0"), ("America/St_Kitts", "AST4"), ("America/St_Lucia", "AST4"), ("America/St_Thomas", "AST4"),
            ("America/St_Vincent", "AST4"), ("America/Swift_Current", "CST6"), ("America/Tegucigalpa", "CST6"), ("America/Thule", "AST4ADT,M3.2.0,M11.1.0"),
            ("America/Thunder_Bay", "EST5EDT,M3.2.0,M11.1.0"), ("America/Tijuana", "PST8PDT,M3.2.0,M11.1.0"), ("America/Toronto", "EST5EDT,M3.2.0,M11.1.0"), ("America/Tortola", "AST4"),
            ("America/Vancouver", "PST8PDT,M3.2.0,M11.1.0"), ("America/Whitehorse", "MST7"), ("America/Winnipeg", "CST6CDT,M3.2.0,M11.1.0"), ("America/Yakutat", "AKST9AKDT,M3.2.0,M11.1.0"),
            ("America/Yellowknife", "MST7MDT,M3.2.0,M11.1.0"),
            ("Antarctica/Casey", "<+08>-8"), ("Antarctica/Davis", "<+07>-7"), ("Antarctica/DumontDUrville", "<+10>-10"), ("Antarctica/Macquarie", "AEST-10AEDT,M10.1.0,M4.1.0/3"),
            ("Antarctica/Mawson", "<+05>-5"), ("Antarctica/McMurdo", "NZST-12NZDT,M9.5.0,M4.1.0/3"), ("Antarctica/Palmer", "<-03>3"), ("Antarctica/Rothera", "<-03>3"),
            ("Antarctica/Syowa", "<+03>-3"), ("Antarctica/Troll", "<+00>0<+02>-2,M3.5.0/1,M10.5.0/3"), ("Antarctica/Vostok", "<+05>-5"), ("Arctic/Longyearbyen", "CET-1CEST,M3.5.0,M10.5.0/3"),
            ("Asia/Aden", "<+03>-3"), ("Asia/Almaty", "<+05>-5"), ("Asia/Amman", "<+03>-3"), ("Asia/Anadyr", "<+12>-12"),
            ("Asia/Aqtau", "<+05>-5"), ("Asia/Aqtobe", "<+05>-5"), ("Asia/Ashgabat", "<+05>-5"), ("Asia/Atyrau", "<+05>-5"),
            ("Asia/Baghdad", "<+03>-3"), ("Asia/Bahrain", "<+03>-3"), ("Asia/Baku", "<+04>-4"), ("Asia/Bangkok", "<+07>-7"),
            ("Asia/Barnaul", "<+07>-7"), ("Asia/Beirut", "EET-2EEST,M3.5.0/0,M10.5.0/0"), ("Asia/Bishkek", "<+06>-6"), ("Asia/Brunei", "<+08>-8"),
            ("Asia/Chita", "<+09>-9"), ("Asia/Choibalsan", "<+08>-8"), ("Asia/Colombo", "<+0530>-5:30"), ("Asia/Damascus", "<+03>-3"),
            ("Asia/Dhaka", "<+06>-6"), ("Asia/Dili", "<+09>-9"), ("Asia/Dubai", "<+04>-4"), ("Asia/Dushanbe", "<+05>-5"),
            ("Asia/Famagusta", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Asia/Gaza", "EET-2EEST,M3.4.4/50,M10.4.4/50"), ("Asia/Hebron", "EET-2EEST,M3.4.4/50,M10.4.4/50"), ("Asia/Ho_Chi_Minh", "<+07>-7"),
            ("Asia/Hong_Kong", "HKT-8"), ("Asia/Hovd", "<+07>-7"), ("Asia/Irkutsk", "<+08>-8"), ("Asia/Jakarta", "WIB-7"),
            ("Asia/Jayapura", "WIT-9"), ("Asia/Jerusalem", "IST-2IDT,M3.4.4/26,M10.5.0"), ("Asia/Kabul", "<+0430>-4:30"), ("Asia/Kamchatka", "<+12>-12"),
            ("Asia/Karachi", "PKT-5"), ("Asia/Kathmandu", "<+0545>-5:45"), ("Asia/Khandyga", "<+09>-9"), ("Asia/Kolkata", "IST-5:30"),
            ("Asia/Krasnoyarsk", "<+07>-7"), ("Asia/Kuala_Lumpur", "<+08>-8"), ("Asia/Kuching", "<+08>-8"), ("Asia/Kuwait", "<+03>-3"),
            ("Asia/Macau", "CST-8"), ("Asia/Magadan", "<+11>-11"), ("Asia/Makassar", "WITA-8"), ("Asia/Manila", "PST-8"),
            ("Asia/Muscat", "<+04>-4"), ("Asia/Nicosia", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Asia/Novokuznetsk", "<+07>-7"), ("Asia/Novosibirsk", "<+07>-7"),
            ("Asia/Omsk", "<+06>-6"), ("Asia/Oral", "<+05>-5"), ("Asia/Phnom_Penh", "<+07>-7"), ("Asia/Pontianak", "WIB-7"),
            ("Asia/Pyongyang", "KST-9"), ("Asia/Qatar", "<+03>-3"), ("Asia/Qyzylorda", "<+05>-5"), ("Asia/Riyadh", "<+03>-3"),
            ("Asia/Sakhalin", "<+11>-11"), ("Asia/Samarkand", "<+05>-5"), ("Asia/Seoul", "KST-9"), ("Asia/Shanghai", "CST-8"),
            ("Asia/Singapore", "<+08>-8"), ("Asia/Srednekolymsk", "<+11>-11"), ("Asia/Taipei", "CST-8"), ("Asia/Tashkent", "<+05>-5"),
            ("Asia/Tbilisi", "<+04>-4"), ("Asia/Tehran", "<+0330>-3:30"), ("Asia/Thimphu", "<+06>-6"), ("Asia/Tokyo", "JST-9"),
            ("Asia/Tomsk", "<+07>-7"), ("Asia/Ulaanbaatar", "<+08>-8"), ("Asia/Urumqi", "<+06>-6"), ("Asia/Ust-Nera", "<+10>-10"),
            ("Asia/Vientiane", "<+07>-7"), ("Asia/Vladivostok", "<+10>-10"), ("Asia/Yakutsk", "<+09>-9"), ("Asia/Yangon", "<+0630>-6:30"),
            ("Asia/Yekaterinburg", "<+05>-5"), ("Asia/Yerevan", "<+04>-4"),
            ("Atlantic/Azores", "<-01>1<+00>,M3.5.0/0,M10.5.0/1"), ("Atlantic/Bermuda", "AST4ADT,M3.2.0,M11.1.0"), ("Atlantic/Canary", "WET0WEST,M3.5.0/1,M10.5.0"), ("Atlantic/Cape_Verde", "<-01>1"),
            ("Atlantic/Faroe", "WET0WEST,M3.5.0/1,M10.5.0"), ("Atlantic/Madeira", "WET0WEST,M3.5.0/1,M10.5.0"), ("Atlantic/Reykjavik", "GMT0"), ("Atlantic/South_Georgia", "<-02>2"),
            ("Atlantic/Stanley", "<-03>3"), ("Atlantic/St_Helena", "GMT0"),
            ("Australia/Adelaide", "ACST-9:30ACDT,M10.1.0,M4.1.0/3"), ("Australia/Brisbane", "AEST-10"), ("Australia/Broken_Hill", "ACST-9:30ACDT,M10.1.0,M4.1.0/3"), ("Australia/Currie", "AEST-10AEDT,M10.1.0,M4.1.0/3"),
            ("Australia/Darwin", "ACST-9:30"), ("Australia/Eucla", "<+0845>-8:45"), ("Australia/Hobart", "AEST-10AEDT,M10.1.0,M4.1.0/3"), ("Australia/Lindeman", "AEST-10"),
            ("Australia/Lord_Howe", "<+1030>-10:30<+11>-11,M10.1.0,M4.1.0"), ("Australia/Melbourne", "AEST-10AEDT,M10.1.0,M4.1.0/3"), ("Australia/Perth", "AWST-8"), ("Australia/Sydney", "AEST-10AEDT,M10.1.0,M4.1.0/3"),
            ("Europe/Amsterdam", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Andorra", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Astrakhan", "<+04>-4"), ("Europe/Athens", "EET-2EEST,M3.5.0/3,M10.5.0/4"),
            ("Europe/Belgrade", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Berlin", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Bratislava", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Brussels", "CET-1CEST,M3.5.0,M10.5.0/3"),
            ("Europe/Bucharest", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Budapest", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Busingen", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Chisinau", "EET-2EEST,M3.5.0,M10.5.0/3"),
            ("Europe/Copenhagen", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Dublin", "IST-1GMT0,M10.5.0,M3.5.0/1"), ("Europe/Gibraltar", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Guernsey", "GMT0BST,M3.5.0/1,M10.5.0"),
            ("Europe/Helsinki", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Isle_of_Man", "GMT0BST,M3.5.0/1,M10.5.0"), ("Europe/Istanbul", "<+03>-3"), ("Europe/Jersey", "GMT0BST,M3.5.0/1,M10.5.0"),
            ("Europe/Kaliningrad", "EET-2"), ("Europe/Kiev", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Kirov", "MSK-3"), ("Europe/Lisbon", "WET0WEST,M3.5.0/1,M10.5.0"),
            ("Europe/Ljubljana", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/London", "GMT0BST,M3.5.0/1,M10.5.0"), ("Europe/Luxembourg", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Madrid", "CET-1CEST,M3.5.0,M10.5.0/3"),
            ("Europe/Malta", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Mariehamn", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Minsk", "<+03>-3"), ("Europe/Monaco", "CET-1CEST,M3.5.0,M10.5.0/3"),
            ("Europe/Moscow", "MSK-3"), ("Europe/Oslo", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Paris", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Podgorica", "CET-1CEST,M3.5.0,M10.5.0/3"),
            ("Europe/Prague", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Riga", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Rome", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Samara", "<+04>-4"),
            ("Europe/San_Marino", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Sarajevo", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Saratov", "<+04>-4"), ("Europe/Simferopol", "MSK-3"),
            ("Europe/Skopje", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Sofia", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Stockholm", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Tallinn", "EET-2EEST,M3.5.0/3,M10.5.0/4"),
            ("Europe/Tirane", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Ulyanovsk", "<+04>-4"), ("Europe/Uzhgorod", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Vaduz", "CET-1CEST,M3.5.0,M10.5.0/3"),
            ("Europe/Vatican", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Vienna", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Vilnius", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Volgograd", "MSK-3"),
            ("Europe/Warsaw", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Zagreb", "CET-1CEST,M3.5.0,M10.5.0/3"), ("Europe/Zaporozhye", "EET-2EEST,M3.5.0/3,M10.5.0/4"), ("Europe/Zurich", "CET-1CEST,M3.5.0,M10.5.0/3"),
            ("Indian/Antananarivo", "EAT-3"), ("Indian/Chagos", "<+06>-6"), ("Indian/Christmas", "<+07>-7"), ("Indian/Cocos", "<+0630>-6:30"),
            ("Indian/Comoro", "EAT-3"), ("Indian/Kerguelen", "<+05>-5"), ("Indian/Mahe", "<+04>-4"), ("Indian/Maldives", "<+05>-5"),
            ("Indian/Mauritius", "<+04>-4"), ("Indian/Mayotte", "EAT-3"), ("Indian/Reunion", "<+04>-4"),
            ("Pacific/Apia", "<+13>-13"), ("Pacific/Auckland", "NZST-12NZDT,M9.5.0,M4.1.0/3"), ("Pacific/Bougainville", "<+11>-11"), ("Pacific/Chatham", "<+1245>-12:45<+1345>,M9.5.0/2:45,M4.1.0/3:45"),
            ("Pacific/Chuuk", "<+10>-10"), ("Pacific/Easter", "<-06>6<-05>,M9.1.6/22,M4.1.6/22"), ("Pacific/Efate", "<+11>-11"), ("Pacific/Enderbury", "<+13>-13"),
            ("Pacific/Fakaofo", "<+13>-13"), ("Pacific/Fiji", "<+12>-12"), ("Pacific/Funafuti", "<+12>-12"), ("Pacific/Galapagos", "<-06>6"),
            ("Pacific/Gambier", "<-09>9"), ("Pacific/Guadalcanal", "<+11>-11"), ("Pacific/Guam", "ChST-10"), ("Pacific/Honolulu", "HST10"),
            ("Pacific/Kiritimati", "<+14>-14"), ("Pacific/Kosrae", "<+11>-11"), ("Pacific/Kwajalein", "<+12>-12"), ("Pacific/Majuro", "<+12>-12"),
            ("Pacific/Marquesas", "<-0930>9:30"), ("Pacific/Midway", "SST11"), ("Pacific/Nauru", "<+12>-12"), ("Pacific/Niue", "<-11>11"),
            ("Pacific/Norfolk", "<+11>-11<+12>,M10.1.0,M4.1.0/3"), ("Pacific/Noumea", "<+11>-11"), ("Pacific/Pago_Pago", "SST11"), ("Pacific/Palau", "<+09>-9"),
            ("Pacific/Pitcairn", "<-08>8"), ("Pacific/Pohnpei", "<+11>-11"), ("Pacific/Port_Moresby", "<+10>-10"), ("Pacific/Rarotonga", "<-10>10"),
            ("Pacific/Saipan", "ChST-10"), ("Pacific/Tahiti", "<-10>10"), ("Pacific/Tarawa", "<+12>-12"), ("Pacific/Tongatapu", "<+13>-13"),
            ("Pacific/Wake", "<+12>-12"), ("Pacific/Wallis", "<+12>-12"),
            ("Etc/GMT", "GMT0"), ("Etc/GMT-0", "GMT0"), ("Etc/GMT-1", "<+01>-1"), ("Etc/GMT-2", "<+02>-2"),
            ("Etc/GMT-3", "<+03>-3"), ("Etc/GMT-4", "<+04>-4"), ("Etc/GMT-5", "<+05>-5"), ("Etc/GMT-6", "<+06>-6"),
            ("Etc/GMT-7", "<+07>-7"), ("Etc/GMT-8", "<+08>-8"), ("Etc/GMT-9", "<+09>-9"), ("Etc/GMT-10", "<+10>-10"),
            ("Etc/GMT-11", "<+11>-11"), ("Etc/GMT-12", "<+12>-12"), ("Etc/GMT-13", "<+13>-13"), ("Etc/GMT-14", "<+14>-14"),
            ("Etc/GMT0", "GMT0"), ("Etc/GMT+0", "GMT0"), ("Etc/GMT+1", "<-01>1"), ("Etc/GMT+2", "<-02>2"),
            ("Etc/GMT+3", "<-03>3"), ("Etc/GMT+4", "<-04>4"), ("Etc/GMT+5", "<-05>5"), ("Etc/GMT+6", "<-06>6"),
            ("Etc/GMT+7", "<-07>7"), ("Etc/GMT+8", "<-08>8"), ("Etc/GMT+9", "<-09>9"), ("Etc/GMT+10", "<-10>10"),
            ("Etc/GMT+11", "<-11>11"), ("Etc/GMT+12", "<-12>12"), ("Etc/UCT", "UTC0"), ("Etc/UTC", "UTC0"),
            ("Etc/Greenwich", "GMT0"), ("Etc/Universal", "UTC0"), ("Etc/Zulu", "UTC0")
        };
        #endregion
    }
}
