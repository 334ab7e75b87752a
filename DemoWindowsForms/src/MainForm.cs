/*
 * Holds the state of the main map window: named map overlays and markers, plane bitmaps, home, DX
 * and mid-point positions, path-geometry and radio parameters, flight lists and marker
 * dictionaries, database, timer, worker and hotkey handles, and the designer-declared controls. It
 * also implements the update-check callbacks. OnCheckForUpdateFinished compares the running
 * assembly version with the downloaded version info and asks whether to go on.
 * OnDownloadInstallerFinished then either deletes the downloaded installer or starts it and closes
 * the form. Most fields are public, so other forms and other parts of this partial class read and
 * write them directly.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using System.IO;
using GMap.NET;
using GMap.NET.MapProviders;
using GMap.NET.WindowsForms;
using GMap.NET.WindowsForms.Markers;
using System.Collections.Generic;
using HamLibSharp;
using System.Diagnostics;
using System.Net.Sockets;
using PPLib;
using PPLib.GeoElevation.Model;
using PPLib.Net;
using System.Data.SQLite;
using RestSharp;
using System.Timers;
using System.Dynamic;

namespace Demo.WindowsForms
{
    public partial class MainForm : Form, CheckForUpdateInterface
    {
        /// <summary>
        /// A compile-time constant, so its value is copied into every assembly that reads it, and
        /// changing it needs those assemblies rebuilt too.
        /// </summary>
        public const int numpathpts = 10000;

        /// <summary>
        /// Each overlay gets its own string id when it is constructed. Because the field is
        /// readonly, the reference never changes, so code changes what is drawn by editing the
        /// overlay's Markers, Routes and Polygons collections rather than by replacing the overlay.
        /// </summary>
        internal readonly GMapOverlay top = new GMapOverlay("top");


        /// <summary>
        /// Each kind of drawing (objects, selected object, routes, polygons, mid-point circles,
        /// skew lines) has its own overlay. One kind can then be cleared or made invisible without
        /// touching the markers of the others.
        /// </summary>
        internal readonly GMapOverlay objects = new GMapOverlay("objects");
        internal readonly GMapOverlay selobject = new GMapOverlay("selobject");
        internal readonly GMapOverlay routes = new GMapOverlay("routes");
        internal readonly GMapOverlay polygons = new GMapOverlay("polygons");
        internal readonly GMapOverlay midcircles = new GMapOverlay("midcircles");
        internal readonly GMapOverlay skewlines = new GMapOverlay("skewlines");

        private GMarkerGoogle currentMarker;

        private GMarkerGoogle RTW;


        private GMapMarkerImage2 marker;

        private GMarkerGoogle dxMarker;

        private GMapPolygon polygon;

        private GMapPolygon midcircle;

        /// <summary>
        /// The selected-plane and plain-plane images come in matching tiny, small, medium and large
        /// sizes. A Bitmap wraps a GDI+ handle, so a replaced Bitmap that was never disposed keeps
        /// its handle until the finalizer runs.
        /// </summary>
        private System.Drawing.Bitmap tinyselplaneimage;
        private System.Drawing.Bitmap smallselplaneimage;
        private System.Drawing.Bitmap mediumselplaneimage;
        private System.Drawing.Bitmap largeselplaneimage;

        private System.Drawing.Bitmap tinyplaneimage;
        private System.Drawing.Bitmap smallplaneimage;
        private System.Drawing.Bitmap mediumplaneimage;
        private System.Drawing.Bitmap largeplaneimage;

        private System.Drawing.Bitmap localselplaneimage;
        private System.Drawing.Bitmap localplaneimage;
        private System.Drawing.Bitmap hoverplaneimage;
        private System.Drawing.Bitmap markerimage;
        private GMapOverlay TReKtop;
        private GMapOverlay TReKtop2;
        private GMapOverlay skewOverlay;
        private GMapOverlay markersOverlay;
        private GMapOverlay midcircleOverlay;
        private GMapOverlay top1;
        private GMapOverlay dataplaneOverlay;

        private GMapOverlay line_overlay;

        private GMapRoute RT;

        private PointLatLng PW;

        /// <summary>
        /// Despite the name, this resolves SpecialFolder.ApplicationData, the roaming
        /// application-data folder, not the local one. It is evaluated once, during field
        /// initialization, before any constructor body runs.
        /// </summary>
        public string localAppData = System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        public string userFilePath;

        private string selmarkertag;
        private string selmarkerfltno;
        private string selmarkerreg;


        public int whichback;
        public int maxZoomlevel;
        public double newZoom;
        public double Radius;
        public bool centercircle;
        public bool planecircle;
        public bool isMouseDown;
        PointLatLng clickposition;
        /// <summary>
        /// Uses the equatorial radius in km. RadioRadius scales it by the standard 4/3 factor for
        /// atmospheric refraction: 6378.137 × 4 / 3 ≈ 8504.18 km. Geometry built on the larger
        /// radius gives a flatter Earth, so a line of sight clears the bulge over a longer path.
        /// </summary>
        private const double RadiusEarth = 6378.137;
        private const double RadioRadius = RadiusEarth * 4.0 / 3.0;
        /// <summary>
        /// Multiply radians by this to get degrees. For example, π/4 × 57.2958 ≈ 45.
        /// </summary>
        private const double One80divPi = 180d / Math.PI;

        public double planetakeoff;
        public double hometakeoff;
        public double dxtakeoff;
        public double airtheta;
        public double totalskew;
        public double maxangle;
        public double maxfse;

        private double[] planevals;
        private double[] selectedPlanevals;
        private double selected_planeelhome;
        private double selected_planeeldx;
        private double homedxbearing;
        public bool selplaneclosetomidpoint;
        public double planemiddist;  //in degrees
        public double nonselalt;
        public double nonselhomeplanedist;
        public double nonselplanehomebearing;
        public double nonselplanedxbearing;
        public double midpointdist;
        public double selhomeskew;
        public double seldxskew;
        public bool selgoodskew;
        public bool selgoodplane;
        public double selplanemiddist;
        public double selmaxskew;
        public double distToPath;
        public string dist2pathStr;
        public string timeToPath;
        public string seldist2pathStr;
        public double seldist2path;
        public double seldist2path2;
        public string seltimeToPath;
        public TimeSpan planeTimeSpan;
        public TimeSpan planeTimeSpanOld;
        public bool planepassedline;
        public bool planepassedline2;
        public bool didcalcdist;
        public double selrevbearing;
        public TimeSpan timediff;

        public string temptimeToPath;
        public string tempdist2pathStr;

        public string location;
        public string file;

        public int gridLabels = 2;
        public int optionscounter = 0;

        /// <summary>
        /// planeURL starts out the same as uRL3, and planeDir the same as uRLDIR3. Each group of
        /// three holds the same request on different hosts, and the int fields urlNo and dirNo sit
        /// beside them. The list URLs carry a literal [PLANE] placeholder in the query. The feed
        /// URLs end in "bounds=", so a bounding box has to be appended before the request is
        /// complete.
        /// </summary>
        public string planeURL = "https://13p4.flightradar24.com/common/v1/flight/list.json?query=[PLANE]&fetchBy=flight&page=1&limit=100";
        public string planeDir = "https://fr24api.flightradar24.com/zones/fcgi/feed.js?faa=1&bounds=";

        public string uRL1 = "https://api.flightradar24.com/common/v1/flight/list.json?query=[PLANE]&fetchBy=flight&page=1&limit=100";
        public string uRL2 = "https://data-cloud.flightradar24.com/common/v1/flight/list.json?query=[PLANE]&fetchBy=flight&page=1&limit=100";
        public string uRL3 = "https://13p4.flightradar24.com/common/v1/flight/list.json?query=[PLANE]&fetchBy=flight&page=1&limit=100";
        public string uRLDIR1 = "https://data-cloud.flightradar24.com/zones/fcgi/feed.js?faa=1&bounds=";
        public string uRLDIR2 = "https://api.flightradar24.com/zones/fcgi/feed.js?faa=1&bounds=";
        public string uRLDIR3 = "https://fr24api.flightradar24.com/zones/fcgi/feed.js?faa=1&bounds=";
        public int urlNo;
        public int dirNo;

        /// <summary>
        /// Two alerts, each with an on flag, a numeric threshold and a sound-file path. All of
        /// these are unset until assigned, so the flags start false and the paths start null.
        /// </summary>
        public bool alert1on;
        public bool alert2on;
        public double alert1km;
        public double alert2deg;
        public string alert1wav;
        public string alert2wav;
        public bool skewlineson = true;
        public bool usehomecall = true;
        public bool usedxcall = true;

        private PointLatLng lastPosition;
        private int lastZoom;

        private PointLatLng midposit;

        /// <summary>
        /// These are static, so every MainForm instance shares them, and they can be read without
        /// an instance. At the start they describe a square exactly one degree on a side: 51.75124
        /// − 50.75124 = 1.0 and 18.90489 − 17.90489 = 1.0.
        /// </summary>
        public static double maxlat = 51.75124;
        public static double minlat = 50.75124;
        public static double maxlon = 18.90489;
        public static double minlon = 17.90489;
        public double homealt;
        public double homealttotal;
        public double homelat;
        public double homelong;

        public double dxalt;
        public double dxalttotal;
        public double dxlat;
        public double dxlong;

        public double midpointalt;

        public double dxheading;


        public bool seeicon;
        public bool homemapset;
        public bool dxmapset;

        //plane stuff, MOST of which is CalcDist only stuff, but not lambda, freq, or DB
        public double tsa;
        /// <summary>
        /// The home and DX transmit power, antenna gain and noise figure start out identical. Until
        /// one side is edited, both ends of the path are therefore modelled alike.
        /// </summary>
        public double HomeTxPower = 20000;
        public double DxTxPower = 20000;
        public double HomeAntGain = 22.14;
        public double DxAntGain = 22.14;
        public double homenf = 4.93;
        public double dxnf = 4.93;
        public double homeHz = 0;
        public double dxHz = 0;
        public double BWFactor = 1.0;
        public double RadarCS = 1000;

        //first, RangedFromHome
        public double lambda5;
        public double freq;
        public double homeplanedist;
        public double dxplanedist;

        /// <summary>
        /// System.Windows.Vector is the WPF 2-D vector struct. Being a value type, assigning Home,
        /// Dx or Plane to another variable copies it, so changing the copy leaves the field alone.
        /// </summary>
        public System.Windows.Vector Home;

        public System.Windows.Vector Dx;

        public System.Windows.Vector Plane;

        public System.Windows.Vector closestpoint;

        public double[] home2closestpoint;

        private PointLatLng homeposit;

        private PointLatLng dxposit;

        public PointLatLng PlanePt;

        public double distance;

        public double altitude;

        public bool autocenter1;
        public double homePlaneAz;
        public double dxPlaneAz;
        public double Doppler;
        public double oldDoppler;
        public DateTime dopplerStartTime;
        public double dopplerStartValue;
        public DateTime dopplerLastTime;
        public DateTime adsbTimeStamp;
        // ADSB.lol rate of change doppler
        public DateTime dopplerTimeLast;
        public double rateDopChange;
        private DateTime selmarkertime;
        private DateTime selCalcTime;

        /// <summary>
        /// Each entry pairs two doubles. List has no size limit of its own, so the list only
        /// shrinks when code removes or clears entries.
        /// </summary>
        public List<Tuple<double, double>> DopplerList = new List<Tuple<double, double>>();

        public DateTime oldfltime;

        public double homePlaneRevBearing;
        public double dxPlaneRevBearing;

        public double homealt1 = 0.0;
        public double dxalt1 = 0.0;

        /// <summary>
        /// Nine flags, all false at start. Any index outside 0 to 8 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public bool[] alarmbool = { false, false, false, false, false, false, false, false, false };

        public double autoRCSvalue;

        public double planepathdist = 0.0;
        public double selplanepathdist = 0.0;

        /// <summary>
        /// These path and point lists all start empty. A reader has to handle Count == 0, because
        /// indexing [0] on an unfilled list throws ArgumentOutOfRangeException.
        /// </summary>
        public List<wptType> PunkteW = new List<wptType>();
        public List<GMarkerGoogle> PunkteW2 = new List<GMarkerGoogle>();
        public List<PointLatLng> Home2Dx = new List<PointLatLng>();
        public List<PointLatLng> Home2DxPlus = new List<PointLatLng>();
        public List<PointLatLng> Home2DxMinus = new List<PointLatLng>();
        public List<PointLatLng> Dx2HomePlus = new List<PointLatLng>();
        public List<PointLatLng> Dx2HomeMinus = new List<PointLatLng>();
        public List<PointLatLng> GridCorners = new List<PointLatLng>();
        public List<GMapRoute> RTList = new List<GMapRoute>();
        public List<PointLatLng> Home2DxPath = new List<PointLatLng>();

        /// <summary>
        /// Flight markers are keyed by int. The Dictionary indexer throws KeyNotFoundException for
        /// a missing key, and Add throws ArgumentException for a duplicate. TryGetValue and
        /// assignment through the indexer avoid both.
        /// </summary>
        public List<FlightRadarData> dataflights = new List<FlightRadarData>();
        public Dictionary<int, GMapMarkerImage2> dataflightMarkers = new Dictionary<int, GMapMarkerImage2>();
        public GMapMarkerImage2 dataplaneMarker;

        //added in Version0.8201
        public Form2 secondForm = new Form2();

        //added in Version0.8204
        public FormB formB = new FormB();

        public Form6 KeyCapHelp = new Form6();
        /// <summary>
        /// AirFrames and AirLines have no initializer, so they stay null until code assigns them.
        /// </summary>
        public Form4 AirFrames;

        public Form5 AirLines;

        private Form3 _GridForm;

        public static string form2text;

        /// <summary>
        /// Two connection and command pairs. A SQLiteCommand runs against the connection it is
        /// bound to, so each command can only execute while its own connection is open.
        /// </summary>
        public SQLiteConnection Cnn;
        public SQLiteCommand sqlite_cmd;
        public SQLiteConnection Cnn2;
        public SQLiteCommand sqlite_cmd2;

        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread. Handlers that touch controls
        /// must therefore marshal through Invoke or BeginInvoke. Because these fields are static,
        /// they are shared by every form instance.
        /// </summary>
        private static System.Timers.Timer _timewatch;
        private static System.Timers.Timer _timewatch2;
        private static System.Timers.Timer getPlaneTimer;

        /// <summary>
        /// A Windows Forms timer ticks through the message loop on the UI thread, so its handler
        /// can touch controls directly, but it stalls while that thread is busy.
        /// </summary>
        private static System.Windows.Forms.Timer startFlightProgressChangedTimer;

        public bool timetick;
        public bool timetick2;

        public bool planesReady = false;

        public string datetimeplane;

        public bool filesave1;
        public string kindoffile;

        /// <summary>
        /// StreamWriter buffers its output. Text reaches the file only on Flush, Close or Dispose.
        /// </summary>
        public StreamWriter sw;

        public string DBName;

        public SQLiteCommand D;
        public SQLiteCommand Cmd;

        /// <summary>
        /// A second static bounding box. It spans 41.5975 − 35.47309 = 6.12441 degrees of latitude
        /// and −69.616 − (−81.6431) = 12.0271 degrees of longitude.
        /// </summary>
        public static double minlat42 = 35.47309;
        public static double maxlat42 = 41.5975;
        public static double minlon42 = -81.6431;
        public static double maxlon42 = -69.616;

        public bool firsttime;

        public string planetext;
        public int planesize = 1;
        public int saveinterval;
        public int oldsaveinterval;
        public int savecounter;
        public TimeSpan span;
        public int whichspan;

        public bool manentry;
        public bool usesavedhome;
        public bool usesaveddx;

        public bool manentrydx;

        public bool button9state;
        public string latitude3;
        public string longitude3;
        public bool freespace;
        public bool tropo;

        public double homedxcorralt;
        public double homedxcorrel;
        public double homebacklat;
        public double homebacklong;
        public double homebackalt;

        public double dxbacklat;
        public double dxbacklong;
        public double dxbackalt;

        public double homebackmastheight;
        public double dxbackmastheight;

        public int gridcounter;

        public bool tooltipon;

        public bool usingdata;

        public bool newdata = false;

        private int dataoldmarkerkey;

        public double midpointlat;
        public double midpointlong;
        public string midpointgrid;

        public AltitudeProfile altposition;

        /// <summary>
        /// A P/Invoke into the Win32 hotkey API. Windows posts WM_HOTKEY to the given window with
        /// the id passed here. The call returns false when that key combination is already
        /// registered.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "RegisterHotKey")]
        public static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        /// <summary>
        /// Must be given the same window handle and id that were passed to RegisterHotKey, or it
        /// does not remove the registration.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "UnregisterHotKey")]
        public static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Twenty-two ids run from 0x0001 to 0x0016 with no gaps or repeats, so the id arriving
        /// with WM_HOTKEY says which key was pressed. A new hotkey needs an unused id within the
        /// application range 0x0000 to 0xBFFF.
        /// </summary>
        private const int MYACTION_HOTKEY_ID_F1 = 0x0001;
        private const int MYACTION_HOTKEY_ID_F2 = 0x0002;
        private const int MYACTION_HOTKEY_ID_F3 = 0x0003;
        private const int MYACTION_HOTKEY_ID_F4 = 0x0004;
        private const int MYACTION_HOTKEY_ID_F5 = 0x0005;
        private const int MYACTION_HOTKEY_ID_F6 = 0x0006;
        private const int MYACTION_HOTKEY_ID_F7 = 0x0007;
        private const int MYACTION_HOTKEY_ID_F8 = 0x0008;
        private const int MYACTION_HOTKEY_ID_F9 = 0x0009;
        private const int MYACTION_HOTKEY_ID_Insert = 0x000A;
        private const int MYACTION_HOTKEY_ID_Delete = 0x000B;
        private const int MYACTION_HOTKEY_ID_Home = 0x000C;
        private const int MYACTION_HOTKEY_ID_Up = 0x000D;
        private const int MYACTION_HOTKEY_ID_Down = 0x000E;
        private const int MYACTION_HOTKEY_ID_Right = 0x000F;
        private const int MYACTION_HOTKEY_ID_Left = 0x0010;
        private const int MYACTION_HOTKEY_ID_A = 0x0011;
        private const int MYACTION_HOTKEY_ID_R = 0x0012;
        private const int MYACTION_HOTKEY_ID_M = 0x0013;
        private const int MYACTION_HOTKEY_ID_D = 0x0014;
        private const int MYACTION_HOTKEY_ID_F4_Alt = 0x0015;
        private const int MYACTION_HOTKEY_ID_E = 0x0016;
        private bool mCompleted1 = false;

        private bool mCompleted2 = false;

        private bool mCompleted3 = false;

        private bool mCompleted4 = false;

        private bool mCompleted5 = false;

        private bool mCompleted6 = false;

        private bool mCompleted7 = false;

        private bool mCompleted8 = false;

        private bool mClosePending = false;

        /// <summary>
        /// Calling RunWorkerAsync while a worker is still busy throws InvalidOperationException.
        /// ProgressChanged and RunWorkerCompleted are raised on the thread that started the worker,
        /// when that thread is the UI thread.
        /// </summary>
        private BackgroundWorker backgroundWorker1;
        private BackgroundWorker backgroundWorker2;
        private BackgroundWorker backgroundWorker3;
        private BackgroundWorker backgroundWorker4;
        private BackgroundWorker backgroundWorker5;
        private BackgroundWorker backgroundWorker6;
        private BackgroundWorker backgroundWorker7;

        //connect to a computer using a host name and a port number 
        private const Int32 port = 30003;

        public bool pauseclicked = false;

        /// <summary>
        /// These have no initializer, so they are null until assigned. Code that reads them before
        /// the first fill has to check for null.
        /// </summary>
        List<FlightRadarData> readylocalplanes;
        List<FlightRadarData> alllocalplanes;

        Dictionary<int, FlightRadarData> localplanes;

        public string localipaddr = "192.168.1.1";
        public bool useinternet = true;
        public int oldnumberplanes = 0;

        public static string server = "127.0.0.1"; 
        public static int faa = 0; 
        public static bool DownloadOn = false;

        private string oldtext10;
        private string oldtext4;

        //declare the event driver TcpClient class
        private EventDrivenTCPClient eventclient;

        private bool button15_on = false;

        /// <summary>
        /// PI is a literal rounded to 11 decimal places, about 2e-13 from Math.PI. DE2RA and RA2DE
        /// are separate rounded literals for π/180 and 180/π, not values computed from PI. Their
        /// product is 1 to about 1e-11.
        /// </summary>
        private const double PI = 3.14159265359;
        private const double TWOPI = (2 * PI);
        private const double DE2RA = 0.01745329252;
        private const double RA2DE = 57.2957795129;
        private const double ERAD = 6378.135;         /* aeq       */
        /// <summary>
        /// 6378.135 km × 1000 gives 6,378,135 m.
        /// </summary>
        private const double ERADM = ERAD * 1000.0;               /* aeq in m  */
        private const double AVG_ERAD = 6371.0;           /* average earth radius in KM */
        /// <summary>
        /// This is the WGS 84 flattening. The polar radius is a × (1 − f) ≈ 6378.137 × (1 −
        /// 0.0033528) ≈ 6356.752 km.
        /// </summary>
        private const double FLATTENING = (1.0 / 298.257223563);    /* flattening factor */
        private const double EPS = 5e-12;          /* vector tolerance  */
        /// <summary>
        /// Multiply km by this to get miles. For example, 100 km × 0.621371 ≈ 62.14 mi.
        /// </summary>
        private const double KM2MI = 0.621371;            //conversion from km to mi
        private const double GEOSTATIONARY_ALT = 35786;//altitude of geostationary orbits.


        //variables to check in pause mode
        private string Text19Old;
        private string HomeAltBoxOld;
        private string DxAltBoxOld;

        private string textBox14Old;
        private string textBox15Old;

        private string Text23Old;
        private string Text24Old;

        private string textBox25Old;
        private string textBox26Old;


        /// <summary>
        /// Created in code rather than through the designer. Because it is not added to the
        /// components container, disposing that container does not dispose this ToolTip.
        /// </summary>
        ToolTip toolTip2 = new ToolTip();
        //hover is for if the mouse is over a flight, so that the associated info appears in the DOPink window
        private bool hover = false;
        private DateTime hovertime;
        private int hoverplane;

        //mouseelev is for when the user clicks the mouse on a spot on the map, causing an elevation window to come up, and for a button to appear to save the home QTH in (Text10[a,b]
        private bool mouseelev = false;

        //longDop is for the long Doppler plot apearing in the window
        private bool longDop;

        private double newestSelDopplerGlobal;

        public string path;

        private double rigFrequencyStart;
        private double rigFrequency;
        private string rigName;
        private string rigPort;

        private string rotorName;
        private string rotorPort;

        private bool rigDopOn;

        // RIG Stuff Below This Line
        private Rig rig = new Rig();

        private bool useCurrentFreq;
        private double dopplerValueAtStartTime;
        private double rigSaveFreq;

        private double rotorTimeout;

        private string oldAzi;

        private string rotorInstanceName;

        public string RENBEZOHexAirFrameFinal;

        /// <summary>
        /// Both dictionaries use the default string comparer, which is ordinal and case-sensitive.
        /// A key that differs only in letter case is a separate entry.
        /// </summary>
        public Dictionary<string, List<string>> HexTypeRCS = new Dictionary<string, List<string>>();
        public string ICAORCS;

        //DECLARE A DICTIONARY FOR ALL AIRCRAFT TYPES IN RCSDataBase.  "Type" is key, RCS is value
        public Dictionary<string, string> AFTRCS = new Dictionary<string, string>();

        public List<List<string>> unkAirFrames = new List<List<string>>();
        public List<string> unkToRemove = new List<string>();

        // auto update checker
        private readonly CheckForUpdate checkForUpdate;

        public int oldGridIcons;
        public string nationality;
        private System.Windows.Forms.Timer displayclock2;

        /// <summary>
        /// C# is case-sensitive, so this field and openFileDialog1 further down are two separate
        /// fields that can hold different dialogs.
        /// </summary>
        public OpenFileDialog OpenFileDialog1;

        private int TOOLTIP_XOFFSET = 25;
        private int TOOLTIP_YOFFSET = 10;

        #region Background Workers
        private BackgroundWorker flightWorker;
        private List<FlightRadarData> flights;
        /// <summary>
        /// Like checkForUpdate, this is readonly with no initializer. It can only be assigned in a
        /// constructor and is null until then.
        /// </summary>
        private readonly Dictionary<int, GMapMarkerImage2> flightMarkers;
        private bool firstLoadFlight;
        #endregion

        private bool newLocalPlanesAvailable;

        public double homedxdist; //now in km

        private int selectedDopplerCounter;

        public double oldRCS;

        public bool firstdata;

        private bool shouldwrite;

        private bool ASTSExists;

        /// <summary>
        /// ChartValues is an observable collection. Adding or removing a ScatterPoint, which holds
        /// an X, a Y and a weight, updates any series bound to it without a manual redraw.
        /// </summary>
        public LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint> dopplerPt { get; set; }
        public LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint> headingPt { get; set; }
        public LiveCharts.ChartValues<LiveCharts.Defaults.ScatterPoint> speedPt { get; set; }
        public LiveCharts.SeriesCollection dopplerPlots { get; set; }

        public bool OnCheckForUpdateFinished(DownloadedVersionInfo versionInfo)
        {
            // The three conditions short-circuit from left to right, so installerUrl is only read
            // once error is false. Any one of them shows the error box and ends with false.
            if (versionInfo.error || versionInfo.installerUrl.Length == 0 || versionInfo.latestVersion == null)
            {
                MessageBox.Show(this, "Error while looking for the newest version", "AircraftScatterSharp", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            System.Version currentVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            if (currentVersion.CompareTo(versionInfo.latestVersion) >= 0)
                return false;

            string question = string.Format("New version found!\nYour version: {0}.\nNewest version: {1}.", currentVersion, versionInfo.latestVersion);
            return DialogResult.Yes == MessageBox.Show(this, question, "AircraftScatterSharp", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
        }

        /// <summary>
        /// There are three outcomes. A download error shows a message only. A user No deletes the
        /// downloaded file. A user Yes starts the installer and closes this form.
        /// </summary>
        public void OnDownloadInstallerFinished(DownloadInstallerInfo info)
        {
            if (info.error)
            {
                MessageBox.Show(this, "Error while downloading the installer", "AircraftScatterSharp", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Declining removes the installer. If the delete fails, the exception is only written
            // to the console and the method still returns normally.
            if (DialogResult.Yes != MessageBox.Show(this, "Do you want to install the newest version?", "AircraftScatterSharp", MessageBoxButtons.YesNo, MessageBoxIcon.Question))
            {
                try
                {
                    File.Delete(info.path);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
                return;
            }

            try
            {
                // Close runs only if Process.Start returned without throwing. If either call
                // throws, the catch shows an error and then tries to delete the installer, again
                // logging any delete failure to the console.
                Process.Start(info.path);
                Close();
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Error while running the installer.", "AircraftScatterSharp", MessageBoxButtons.OK, MessageBoxIcon.Error);
                try
                {
                    File.Delete(info.path);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Designer container for components. It starts as null, and whatever is placed in it is
        /// disposed together with it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox Text25;
        private System.Windows.Forms.TextBox Text19;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox Text24;
        private System.Windows.Forms.TextBox Text23;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox Text16a;
        private System.Windows.Forms.TextBox Text15a;
        private System.Windows.Forms.TextBox Text21a;
        private System.Windows.Forms.TextBox Text20a;
        private System.Windows.Forms.TextBox Text13a;
        private System.Windows.Forms.TextBox Text12a;
        private System.Windows.Forms.TextBox Text11a;
        private System.Windows.Forms.TextBox Text10a;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.TextBox Text9a;
        private System.Windows.Forms.TextBox Text7a;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton radioButton27a;
        private System.Windows.Forms.RadioButton radioButton26a;
        private System.Windows.Forms.RadioButton radioButton25a;
        private System.Windows.Forms.RadioButton radioButton24a;
        private System.Windows.Forms.RadioButton radioButton23a;
        private System.Windows.Forms.RadioButton radioButton22a;
        private System.Windows.Forms.RadioButton radioButton21a;
        private System.Windows.Forms.RadioButton radioButton20a;
        private System.Windows.Forms.RadioButton radioButton13a;
        private System.Windows.Forms.RadioButton radioButton12a;
        private System.Windows.Forms.RadioButton radioButton11a;
        private System.Windows.Forms.RadioButton radioButton10a;
        private System.Windows.Forms.CheckBox Check1a;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox Text35;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.RadioButton radioButton11;
        private System.Windows.Forms.RadioButton radioButton10;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.RadioButton radioButtonPlanePlotter;
        private System.Windows.Forms.TextBox Text14a;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.TextBox Text39;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Button buttonZoomUp;
        /// <summary>
        /// The map control. The overlays declared above appear on it only after they are added to
        /// its Overlays collection.
        /// </summary>
        private GMap.NET.WindowsForms.GMapControl MainMap;
        private System.Windows.Forms.Button buttonZoomDown;
        private System.Windows.Forms.TextBox textBoxZoomCurrent;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox Text10;
        private System.Windows.Forms.TextBox Text32;
        private System.Windows.Forms.TextBox Text29;
        private System.Windows.Forms.TextBox Text4;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label20;
        /// <summary>
        /// Text12, Text11, HomeAltBox, checkBox2, panel2, textBox9, Text17, Text3, DXAltBox, Text5,
        /// Text6, checkBox1, radioButtonFlight, button14, panel10, textBox12, rcsBox and ppButton
        /// are public. Any holder of a MainForm reference can reach them, and that access has to
        /// happen on the UI thread.
        /// </summary>
        public System.Windows.Forms.TextBox Text12;
        private System.Windows.Forms.TextBox Text14;
        private System.Windows.Forms.TextBox Text27;
        public System.Windows.Forms.TextBox Text11;
        private System.Windows.Forms.TextBox Text28;
        private System.Windows.Forms.TextBox Text7;
        private System.Windows.Forms.TextBox Text30;
        private System.Windows.Forms.TextBox Text8;
        private System.Windows.Forms.TextBox Text9;
        private System.Windows.Forms.TextBox Text13;
        private System.Windows.Forms.TextBox Text16;
        private System.Windows.Forms.TextBox Text15;
        private System.Windows.Forms.TextBox Text26;
        private System.Windows.Forms.TextBox Text17a;
        private System.Windows.Forms.TextBox Text18a;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label31;
        public System.Windows.Forms.TextBox HomeAltBox;
        private System.Windows.Forms.TextBox MidAltBox;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.TextBox textBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.RadioButton radioButton28a;
        private System.Windows.Forms.CheckBox checkBox100;
        private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.TextBox textBox4;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.TextBox textBox5;
        public System.Windows.Forms.CheckBox checkBox2;
        public System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel8;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Panel panel7;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.TextBox textBox7;
        private System.Windows.Forms.TextBox textBox6;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.TextBox textBox8;
        private System.Windows.Forms.Button button12;
        private System.Windows.Forms.Button button13;
        public System.Windows.Forms.TextBox textBox9;
        public System.Windows.Forms.TextBox Text17;
        private System.Windows.Forms.TextBox textBox10;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.TextBox textBox13;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Label label37;
        public System.Windows.Forms.TextBox Text3;
        private System.Windows.Forms.TextBox textBox11;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton radioButton9;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.TextBox textBox17;
        private System.Windows.Forms.TextBox textBox16;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.TextBox textBox15;
        private System.Windows.Forms.TextBox textBox14;
        private System.Windows.Forms.TextBox textBox18;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.TextBox textBox20;
        private System.Windows.Forms.TextBox textBox19;
        private System.Windows.Forms.TextBox textBox21;
        private System.Windows.Forms.TextBox textBox22;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.TextBox textBox24;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.TextBox textBox23;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox textBox26;
        private System.Windows.Forms.TextBox textBox25;
        public System.Windows.Forms.TextBox DXAltBox;
        public System.Windows.Forms.TextBox Text6;
        public System.Windows.Forms.TextBox Text5;
        public System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox3;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.TextBox textBox27;
        public System.Windows.Forms.RadioButton radioButtonFlight;
        public System.Windows.Forms.Button button14;
        public System.Windows.Forms.Panel panel10;
        private System.Windows.Forms.RadioButton radioButton50;
        private System.Windows.Forms.RadioButton radioButton222;
        private System.Windows.Forms.TextBox dxRcvBWBox;
        private System.Windows.Forms.TextBox homeRcvBWBox;
        private System.Windows.Forms.Label label46;
        private System.Windows.Forms.TextBox dxDop;
        private System.Windows.Forms.TextBox homeDop;
        private System.Windows.Forms.TextBox dopChangeBox;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// A LiveCharts chart, separate from chart1, which uses the WinForms DataVisualization
        /// library. The ChartValues properties above are the collection type this chart plots.
        /// </summary>
        private LiveCharts.WinForms.CartesianChart dopGraph;
        private System.Windows.Forms.Panel panel9;
        private System.Windows.Forms.CheckBox manParamBox;
        private System.Windows.Forms.Button manCalcBut;
        private System.Windows.Forms.TextBox Text16b;
        private System.Windows.Forms.TextBox Text15b;
        private System.Windows.Forms.RadioButton radioButton14;
        private System.Windows.Forms.RadioButton radioButton13;
        private System.Windows.Forms.RadioButton radioButton12;
        private System.Windows.Forms.Label label48;
        public System.Windows.Forms.TextBox textBox12;
        private System.Windows.Forms.CheckBox autoRCS;
        private System.Windows.Forms.TextBox textBox28;
        private System.Windows.Forms.TextBox textBox29;
        private System.Windows.Forms.Label label49;
        private System.Windows.Forms.TextBox textBox30;
        private System.Windows.Forms.Button dopOnBut;
        private System.Windows.Forms.Button useCurrBut;
        private System.Windows.Forms.Panel panel11;
        private System.Windows.Forms.RadioButton StreetBut;
        private System.Windows.Forms.RadioButton SatBut;
        private System.Windows.Forms.TextBox dopFreqBox;
        private System.Windows.Forms.RadioButton radioButton29a;
        private System.Windows.Forms.CheckBox rotorOnBox;
        public System.Windows.Forms.TextBox rcsBox;
        public System.Windows.Forms.Button ppButton;
        private System.Windows.Forms.CheckBox rawBox;

        private System.Windows.Forms.TextBox textBox31;
        private System.Windows.Forms.Button selectDbFileBut;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;

        private System.Windows.Forms.CheckBox ppRawBox;

    }
}
