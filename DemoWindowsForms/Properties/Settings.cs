//------------------------------------------------------------------------------
// The program's settings, in the form Visual Studio's settings designer writes.
//------------------------------------------------------------------------------

namespace Demo.WindowsForms.Properties {


    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {

        /// <summary>
        /// Synchronized makes access through this object's indexer thread-safe, and the cast back
        /// to Settings works because the object it returns is a Settings. The field is set once,
        /// when the class is first used, so every caller of Default gets this same object and sees
        /// changes made through any other reference.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default {
            get {
                // No lazy creation or null check is needed here because the static initializer has
                // already built the instance before this getter can run.
                return defaultInstance;
            }
        }

        // Mono writes a setting never assigned as an empty value, which reads back as "" for a
        // string: each is given its own value first, so that the value itself is written.
        public override void Save() {
            // Each assignment goes through the indexer's setter. That setter raises
            // SettingChanging, where a handler can cancel the store, and then PropertyChanged for
            // the stored value. Reading this[p.Name] for a setting never assigned gives its
            // DefaultSettingValue converted to the property's type. For example,
            // openSkyIntervalSec reads back as the int 10, and that value is then written back.
            foreach (global::System.Configuration.SettingsProperty p in Properties) this[p.Name] = this[p.Name];
            // The loop has to run before this call, because base.Save writes what each setting
            // holds at this moment through the settings provider. Values set through the
            // properties below stay in memory until Save is called.
            base.Save();
        }

        /// <summary>
        /// Every setting in this class is user-scoped, so each user has their own values, which can
        /// be read and changed at run time. The indexer key has to match the property name exactly,
        /// because the settings base builds its property list from these property names, and a key
        /// that differs is not found. The default for server is the text OpenSky.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("OpenSky")]
        public string server {
            get {
                return ((string)(this["server"]));
            }
            set {
                // The value is held in memory only, and the events described for Save are raised
                // here. It is persisted only when Save runs.
                this["server"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool UsePlanePlotter {
            get {
                return ((bool)(this["UsePlanePlotter"]));
            }
            set {
                this["UsePlanePlotter"] = value;
            }
        }

        /// <summary>
        /// The two service URLs are plain strings. Nothing in this class checks that they are
        /// well-formed URIs, so any text stored here is returned unchanged.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://opensky-network.org/api/states/all")]
        public string openSkyUrl {
            get {
                return ((string)(this["openSkyUrl"]));
            }
            set {
                this["openSkyUrl"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("https://adsb-proxy.example")]
        public string adsbExchUrl {
            get {
                return ((string)(this["adsbExchUrl"]));
            }
            set {
                this["adsbExchUrl"] = value;
            }
        }

        /// <summary>
        /// The interval is typed int, so the default text "10" becomes the number 10, and the
        /// getter unboxes it with an int cast.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public int openSkyIntervalSec {
            get {
                return ((int)(this["openSkyIntervalSec"]));
            }
            set {
                this["openSkyIntervalSec"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool openSkyMember {
            get {
                return ((bool)(this["openSkyMember"]));
            }
            set {
                this["openSkyMember"] = value;
            }
        }

        /// <summary>
        /// For userName and the other settings whose default is empty, the getter returns the empty
        /// string on first use rather than null.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string userName {
            get {
                return ((string)(this["userName"]));
            }
            set {
                this["userName"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string passWord {
            get {
                return ((string)(this["passWord"]));
            }
            set {
                this["passWord"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string ADSBExchKey {
            get {
                return ((string)(this["ADSBExchKey"]));
            }
            set {
                this["ADSBExchKey"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string urlDataTime {
            get {
                return ((string)(this["urlDataTime"]));
            }
            set {
                this["urlDataTime"] = value;
            }
        }

        /// <summary>
        /// urlDataSize is an int with default 0, while urlDataTime is kept as a string, so the two
        /// are stored and typed independently.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int urlDataSize {
            get {
                return ((int)(this["urlDataSize"]));
            }
            set {
                this["urlDataSize"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool rawPlanes {
            get {
                return ((bool)(this["rawPlanes"]));
            }
            set {
                this["rawPlanes"] = value;
            }
        }

        /// <summary>
        /// In C# source the default "\\rawPlanes.txt" is a single backslash followed by
        /// rawPlanes.txt, 14 characters in all. userFilePath is a separate setting with an empty
        /// default, and nothing here joins the two.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("\\rawPlanes.txt")]
        public string TextFileName {
            get {
                return ((string)(this["TextFileName"]));
            }
            set {
                this["TextFileName"] = value;
            }
        }

        /// <summary>
        /// userFilePath starts empty. Any directory that code elsewhere wants to use has to be
        /// stored here explicitly.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string userFilePath {
            get {
                return ((string)(this["userFilePath"]));
            }
            set {
                this["userFilePath"] = value;
            }
        }

        /// <summary>
        /// SRTMWarning and keyCapture are bools that default to False. Each flag is stored alone,
        /// and no code in this class ties it to another setting.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool SRTMWarning {
            get {
                return ((bool)(this["SRTMWarning"]));
            }
            set {
                this["SRTMWarning"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string airFrameUser {
            get {
                return ((string)(this["airFrameUser"]));
            }
            set {
                this["airFrameUser"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string airFramePass {
            get {
                return ((string)(this["airFramePass"]));
            }
            set {
                this["airFramePass"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool keyCapture {
            get {
                return ((bool)(this["keyCapture"]));
            }
            set {
                this["keyCapture"] = value;
            }
        }

        /// <summary>
        /// updateUrl starts empty, and CheckForUpdate.StartThread returns without starting a thread
        /// while it is empty. StartThread reads it on each call, so a URL set later takes effect at
        /// the next StartThread.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string updateUrl {
            get {
                return ((string)(this["updateUrl"]));
            }
            set {
                this["updateUrl"] = value;
            }
        }

        /// <summary>
        /// The map centre is stored as two doubles, with defaults 50.2 and 1.1, and is read and
        /// written separately. A caller that changes the centre has to set both values before Save.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50.2")]
        public double mapcenterLat {
            get {
                return ((double)(this["mapcenterLat"]));
            }
            set {
                this["mapcenterLat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("1.1")]
        public double mapcenterLng {
            get {
                return ((double)(this["mapcenterLng"]));
            }
            set {
                this["mapcenterLng"] = value;
            }
        }

        /// <summary>
        /// mapZoom is typed double even though its default text is the whole number "6", so it
        /// reads back as 6.0.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("6")]
        public double mapZoom {
            get {
                return ((double)(this["mapZoom"]));
            }
            set {
                this["mapZoom"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool autocenter {
            get {
                return ((bool)(this["autocenter"]));
            }
            set {
                this["autocenter"] = value;
            }
        }

        /// <summary>
        /// The home position, homelatman 51.5, homelngman -0.12 and homealtman 20, has the same
        /// defaults as homebacklat, homebacklong and homebackalt. These are still six separate
        /// settings, so changing one group leaves the other as it was.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("51.5")]
        public double homelatman {
            get {
                return ((double)(this["homelatman"]));
            }
            set {
                this["homelatman"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-0.12")]
        public double homelngman {
            get {
                return ((double)(this["homelngman"]));
            }
            set {
                this["homelngman"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public double homealtman {
            get {
                return ((double)(this["homealtman"]));
            }
            set {
                this["homealtman"] = value;
            }
        }

        /// <summary>
        /// homegridman is text kept apart from the numeric home latitude and longitude. Nothing in
        /// this class converts between them or keeps them consistent.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("IO91WM")]
        public string homegridman {
            get {
                return ((string)(this["homegridman"]));
            }
            set {
                this["homegridman"] = value;
            }
        }

        /// <summary>
        /// homeLatLong defaults to True and usesavedhome to False. Both are plain bools, and this
        /// class gives no meaning to either combination.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool homeLatLong {
            get {
                return ((bool)(this["homeLatLong"]));
            }
            set {
                this["homeLatLong"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool usesavedhome {
            get {
                return ((bool)(this["usesavedhome"]));
            }
            set {
                this["usesavedhome"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("51.5")]
        public double homebacklat {
            get {
                return ((double)(this["homebacklat"]));
            }
            set {
                this["homebacklat"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-0.12")]
        public double homebacklong {
            get {
                return ((double)(this["homebacklong"]));
            }
            set {
                this["homebacklong"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("20")]
        public double homebackalt {
            get {
                return ((double)(this["homebackalt"]));
            }
            set {
                this["homebackalt"] = value;
            }
        }

        /// <summary>
        /// homebackmastheight and dxbackmastheight both default to 10 and are separate doubles.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double homebackmastheight {
            get {
                return ((double)(this["homebackmastheight"]));
            }
            set {
                this["homebackmastheight"] = value;
            }
        }

        /// <summary>
        /// The dx group mirrors the home group, with defaults 48.85, 2.35 and altitude 35, plus the
        /// text JN18EU in dxgridman. Like the home values, the grid text and the numbers are not
        /// kept in step here.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("48.85")]
        public double dxlatman {
            get {
                return ((double)(this["dxlatman"]));
            }
            set {
                this["dxlatman"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("2.35")]
        public double dxlngman {
            get {
                return ((double)(this["dxlngman"]));
            }
            set {
                this["dxlngman"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("35")]
        public double dxaltman {
            get {
                return ((double)(this["dxaltman"]));
            }
            set {
                this["dxaltman"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("JN18EU")]
        public string dxgridman {
            get {
                return ((string)(this["dxgridman"]));
            }
            set {
                this["dxgridman"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool dxLatLong {
            get {
                return ((bool)(this["dxLatLong"]));
            }
            set {
                this["dxLatLong"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("10")]
        public double dxbackmastheight {
            get {
                return ((double)(this["dxbackmastheight"]));
            }
            set {
                this["dxbackmastheight"] = value;
            }
        }

        /// <summary>
        /// dopFreq is stored as a string, not a number, so the default "144.300" keeps its three
        /// decimal places exactly as written. Any code that needs a number has to parse it.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("144.300")]
        public string dopFreq {
            get {
                return ((string)(this["dopFreq"]));
            }
            set {
                this["dopFreq"] = value;
            }
        }

        /// <summary>
        /// alert1km defaults to 50 and alert2deg to 5. They are independent of alert1on and
        /// alert2on, which both default to False, so a threshold keeps its value while its alert is
        /// off.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("50")]
        public double alert1km {
            get {
                return ((double)(this["alert1km"]));
            }
            set {
                this["alert1km"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("5")]
        public double alert2deg {
            get {
                return ((double)(this["alert2deg"]));
            }
            set {
                this["alert2deg"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool alert1on {
            get {
                return ((bool)(this["alert1on"]));
            }
            set {
                this["alert1on"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool alert2on {
            get {
                return ((bool)(this["alert2on"]));
            }
            set {
                this["alert2on"] = value;
            }
        }

        /// <summary>
        /// The alert sound paths start empty, and the getter returns "" for them, not null.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string alert1wav {
            get {
                return ((string)(this["alert1wav"]));
            }
            set {
                this["alert1wav"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("")]
        public string alert2wav {
            get {
                return ((string)(this["alert2wav"]));
            }
            set {
                this["alert2wav"] = value;
            }
        }

        /// <summary>
        /// minAlt and minRCS default to 0 and are doubles, so fractional limits can be stored.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double minAlt {
            get {
                return ((double)(this["minAlt"]));
            }
            set {
                this["minAlt"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public double minRCS {
            get {
                return ((double)(this["minRCS"]));
            }
            set {
                this["minRCS"] = value;
            }
        }

        /// <summary>
        /// minHomeEl and minDXEl both default to -90. They are separate doubles, so each can be
        /// changed without the other.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-90")]
        public double minHomeEl {
            get {
                return ((double)(this["minHomeEl"]));
            }
            set {
                this["minHomeEl"] = value;
            }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("-90")]
        public double minDXEl {
            get {
                return ((double)(this["minDXEl"]));
            }
            set {
                this["minDXEl"] = value;
            }
        }
    }
}
