using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Microsoft.Win32;

namespace PPLib
{
    /// <summary>
    /// Late-bound wrapper over the running program's COM document object. Each call is a reflection
    /// InvokeMember on PPObject, so a wrong member name fails only at run time, with a
    /// MissingMethodException or a COM error.
    /// </summary>
    public class PlanePlotterInterface
    {
        #region Registry Methods ................................................
        private static string ReadRegistry(string Key)
        {
            // The key is opened read-only under the current user. A missing key or value gives
            // null rather than an exception.
            using (RegistryKey MyKey = Registry.CurrentUser.OpenSubKey("Software\\COAA\\PlanePlotter"))
            {
                if (MyKey != null)
                {
                    var RegValue = MyKey.GetValue(Key);

                    if (RegValue != null)
                    {
                        // A direct cast, so a registry value stored as a non-string type throws
                        // InvalidCastException.
                        return (string)RegValue;
                    }
                }
            }
            return null;
        }


        public static string GetBasestationDatabaseName()
        {
            return ReadRegistry("SQBFile");
        }

        public static string GetChartDirectory()
        {
            return ReadRegistry("ChartDirectory");
        }

        public static string GetCompanyFlagDirectory()
        {
            return ReadRegistry("CompanyFlagDirectory");
        }

        public static string GetLogDirectory()
        {
            return ReadRegistry("LogDirectory");
        }

        public static string GetPhotoDirectory()
        {
            return ReadRegistry("PhotoDirectory");
        }

        public static string GetSBSDirectory()
        {
            return ReadRegistry("SBSDirectory");
        }

        public static string GetSBSLogDirectory()
        {
            return ReadRegistry("SBSLogDirectory");
        }
        #endregion

        /// <summary>
        /// The version of this library's assembly, not of the program it talks to.
        /// </summary>
        public readonly string Version = Assembly.GetExecutingAssembly().GetName().Version.ToString();

        public Object PPObject;

        private PlanePlotterData[] P;
        private PlanePlotterData PPT;

        /// <summary>
        /// Constructor of class, instatite thisPP by typing new PlanePlotterInterface()
        /// </summary>
        public PlanePlotterInterface()
        {
            // The COM object must be acquired before any other member is used. Every call goes
            // through PPObject with late-bound InvokeMember.
            GetObject();
            this.PPT = new PlanePlotterData();
        }

        /// <summary>
        /// Returns the number of planes currently being tracked
        /// </summary>
        public int GetAllPlaneCount()
        {
            return ((int)PPObject.GetType().InvokeMember("GetAllPlaneCount", BindingFlags.InvokeMethod, null, PPObject, null));
        }

        /// <summary>
        /// Fetch the info for AllPlane Object.
        /// Pass the Index of required Object and the (HIVE) Parameter index 
        /// </summary>
        public Object GetAllPlaneData(int index, short parm)
        {
            // Arguments are passed as strings, with each ParameterModifier flag set so COM late
            // binding treats them by reference. The same pattern is used by every call below that
            // takes arguments.
            object[] args = { index.ToString(), parm.ToString() };

            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;

            ParameterModifier[] mods = { pm };

            return PPObject.GetType().InvokeMember("GetAllPlaneData", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// <para>Returns a string containing the altitude ranges currently being filtered.</para>
        /// Null string is returned if PlanePlotter is not responding.
        /// </summary>
        public string GetAltitudeFilters()
        {
            return ((string)PPObject.GetType().InvokeMember("GetAltitudeFilters", BindingFlags.InvokeMethod, null, PPObject, null));
        }

        /// <summary>
        /// Get a data item from the currently selected aircraft.
        /// <para>NULL data string is returned if no aircraft is currently selected</para>
        /// <para>If function references a bearing (azimuth or elevation) but the aircraft is not being tracked (ie No last known position), a value of -999 is returned.</para>
        /// </summary>
        public Object GetDesigData(short parm)
        {
            object[] args = { parm.ToString() };
            ParameterModifier pm = new ParameterModifier(1);
            pm[0] = true;
            ParameterModifier[] mods = { pm };

            return PPObject.GetType().InvokeMember("GetDesigData", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Get the currently selected aircraft index from the AllPlanes list
        /// </summary>
        /// <returns>an integer containing the current selection. If nothing is currently selected a value of -1 is returned.</returns>
        public int GetDesigIndex()
        {
            return ((int)PPObject.GetType().InvokeMember("GetDesigIndex", BindingFlags.InvokeMethod, null, PPObject, null));
        }

        /// <summary>
        /// Get a parameter value from the user display parameter list.
        /// <para>Returns data for that parameter function, concatenated with two float data items.</para>
        /// </summary>
        public Object GetDisplayParameter(short parm)
        {
            object[] args = { parm.ToString() };
            ParameterModifier pm = new ParameterModifier(1);
            pm[0] = true;
            ParameterModifier[] mods = { pm };

            return PPObject.GetType().InvokeMember("GetDisplayParameter", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Get the current home Latitude
        /// </summary>
        public float GetHomeLat()
        {
            float lat;
            // TryParse uses the current culture, so text written with a different decimal
            // separator parses to 0 rather than throwing.
            float.TryParse(PPObject.GetType().InvokeMember("GetHomeLat", BindingFlags.InvokeMethod, null, PPObject, null).ToString(), out lat);
            return lat;
        }

        /// <summary>
        /// Get the current home Longitude
        /// </summary>
        public float GetHomeLon()
        {
            float lon;
            float.TryParse(PPObject.GetType().InvokeMember("GetHomeLon", BindingFlags.InvokeMethod, null, PPObject, null).ToString(), out lon);
            return lon;
        }

        /// <summary>
        /// Get Max Latitude currently being displayed on map.
        /// </summary>
        public double GetMaxLat()
        {
            double maxLat;
            double.TryParse(PPObject.GetType().InvokeMember("GetMaxLat", BindingFlags.InvokeMethod, null, PPObject, null).ToString(), out maxLat);
            return maxLat;
        }

        /// <summary>
        /// Get Max Longitude currently being displayed on map.
        /// </summary>
        public double GetMaxLon()
        {
            double maxLon;
            double.TryParse(PPObject.GetType().InvokeMember("GetMaxLon", BindingFlags.InvokeMethod, null, PPObject, null).ToString(), out maxLon);
            return maxLon;
        }

        /// <summary>
        /// Get Min Latitude currently being displayed on map.
        /// </summary>
        public double GetMinLat()
        {
            double minLat;
            double.TryParse(PPObject.GetType().InvokeMember("GetMinLat", BindingFlags.InvokeMethod, null, PPObject, null).ToString(), out minLat);
            return minLat;
        }

        /// <summary>
        /// Get Min Longitude currently being displayed on map.
        /// </summary>
        public double GetMinLon()
        {
            double minLon;
            double.TryParse(PPObject.GetType().InvokeMember("GetMinLon", BindingFlags.InvokeMethod, null, PPObject, null).ToString(), out minLon);
            return minLon;
        }

        /// <summary>
        /// Current Mouse Latitude
        /// </summary>
        public float GetMouseLat()
        {
            float mouseLat;
            float.TryParse(PPObject.GetType().InvokeMember("GetMouseLat", BindingFlags.InvokeMethod, null, PPObject, null).ToString(), out mouseLat);
            return mouseLat;
        }

        /// <summary>
        /// Current Mouse Longitude
        /// </summary>
        public float GetMouseLon()
        {
            float mouseLon;
            float.TryParse(PPObject.GetType().InvokeMember("GetMouseLon", BindingFlags.InvokeMethod, null, PPObject, null).ToString(), out mouseLon);
            return mouseLon;
        }

        /// <summary>
        /// Returns the number of planes with no valid position
        /// </summary>
        public int GetNoPosPlaneCount()
        {
            return ((int)PPObject.GetType().InvokeMember("GetNoPosPlaneCount", BindingFlags.InvokeMethod, null, PPObject, null));
        }

        /// <summary>
        /// Fetch the info for PlaneNoPos Object.
        /// Pass the Index of the required Object and the (HIVE) Parameter index 
        /// </summary>
        public Object GetNoPosPlaneData(int index, short parm)
        {
            object[] args = { index.ToString(), parm.ToString() };

            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;

            ParameterModifier[] mods = { pm };

            return PPObject.GetType().InvokeMember("GetNoPosPlaneData", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Return the current number of Planes in the JT line list (those aircraft being filtered are not counted)
        /// </summary>
        public int GetPlaneCount()
        {
            return ((int)PPObject.GetType().InvokeMember("GetPlaneCount", BindingFlags.InvokeMethod, null, PPObject, null));
        }

        /// <summary>
        /// Get A plane info for the Plane List
        /// Pass the Index of required Plane and the HIVE Parameter index 
        /// </summary>
        public Object GetPlaneData(int index, short parm)
        {
            object[] args = { index.ToString(), parm.ToString() };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };

            return PPObject.GetType().InvokeMember("GetPlaneData", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Get plane data by plane name, does not have to be the *desig* plane
        /// </summary>
        /// <param name="name">plane hex ident, e.g "450605" as given by GetDesigData(SITE_HEX);</param>
        /// <param name="parm">Desired parameter e.g. SITE_LAT</param>
        public Object GetPlaneDataByName(string name, short parm)
        {
            // Only the second argument is flagged by reference. The name string is passed by
            // value.
            object[] args = { name, parm.ToString() };
            var pm = new ParameterModifier(2);
            pm[0] = false;
            pm[1] = true;
            var mods = new[] { pm };

            return PPObject.GetType().InvokeMember("GetPlaneDataByName", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        public void GetPlaneInfoFile(string s)
        {
            object[] args = { s };
            ParameterModifier pm = new ParameterModifier(1);
            pm[0] = true;
            ParameterModifier[] mods = { pm };

            PPObject.GetType().InvokeMember("GetPlaneInfoFile", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Wan IP address as seen from the INTERNET.
        /// 
        /// DISCLAIMER:
        ///
        /// DO NOT USE THIS FUNCTION UNLESS YOU ARE PART OF THE SHARING COMMUNITY.
        /// </summary>
        public string GetWanIp()
        {
            return ((string)PPObject.GetType().InvokeMember("GetWanIp", BindingFlags.InvokeMethod, null, PPObject, null));
        }

        /// <summary>
        /// Highlight the airctaft given by the specified hex code.
        /// </summary>
        public void HighlightByHex(string s)
        {
            object[] args = { s };
            ParameterModifier pm = new ParameterModifier(1);
            pm[0] = true;
            ParameterModifier[] mods = { pm };

            PPObject.GetType().InvokeMember("HighlightByHex", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Highlight the map at the specified location.
        /// </summary>
        public void HighlightByLatLon(float lat, float lon)
        {
            // float.ToString uses the current culture, so the decimal separator in these strings
            // depends on the machine's regional settings.
            object[] args = { lat.ToString(), lon.ToString() };

            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;

            ParameterModifier[] mods = { pm };

            PPObject.GetType().InvokeMember("HighlightByLatLon", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Time of the map last refresh.
        /// </summary>
        public string LastRefreshTime()
        {
            return ((string)PPObject.GetType().InvokeMember("LastRefreshTime", BindingFlags.InvokeMethod, null, PPObject, null));
        }

        /// <summary>
        /// Send a lookup to MlatServer for information about an aircraft.
        /// 
        ///This will update the information held by PlanePlotter with the MLAT infomation.
        ///Use of this feature places a load on the server and should not be used 
        ///for situations where external software wants to refresh data every second for example.
        /// </summary>
        public void MlatRequestByHex(string s)
        {
            object[] args = { s };

            ParameterModifier pm = new ParameterModifier(1);
            pm[0] = true;
            ParameterModifier[] mods = { pm };

            PPObject.GetType().InvokeMember("MlatRequestByHex", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Returns local basestation aircraft information SQBFile, flightsCount, aircraftCount and lastDownload
        /// </summary>
        public string RefreshDatabaseInfo()
        {
            return ((string)PPObject.GetType().InvokeMember("RefreshDatabaseInfo", BindingFlags.InvokeMethod, null, PPObject, null));
        }

        /// <summary>
        /// Reload the Outline color lists
        /// </summary>
        public void RefreshOutlineColours()
        {
            PPObject.GetType().InvokeMember("RefreshOutlineColours", BindingFlags.InvokeMethod, null, PPObject, null);
        }

        /// <summary>
        /// Update the map conditions
        /// </summary>
        public void SetCondex(string s)
        {
            object[] args = { s };
            ParameterModifier pm = new ParameterModifier(1);
            pm[0] = true;
            ParameterModifier[] mods = { pm };

            PPObject.GetType().InvokeMember("SetCondex", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Set the current aircraft of interest based on the specified hex code.
        /// </summary>
        public bool SetDesigByHex(string hex)
        {
            object[] args = { hex };
            ParameterModifier pm = new ParameterModifier(1);
            pm[0] = true;
            ParameterModifier[] mods = { pm };

            return ((bool)PPObject.GetType().InvokeMember("SetDesigByHex", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null));
        }

        /// <summary>
        /// Set a parameter to be displayed on the user display parameter list.
        /// </summary>
        public void SetDisplayParameter(short func, float parm1, float parm2)
        {
            // All three values are turned into current-culture strings before the late-bound call.
            object[] args = { func.ToString(), parm1.ToString(), parm2.ToString() };
            ParameterModifier pm = new ParameterModifier(3);
            pm[0] = true;
            pm[1] = true;
            pm[2] = true;
            ParameterModifier[] mods = { pm };

            PPObject.GetType().InvokeMember("SetDisplayParameter", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Set the hex code for the specified registration.
        /// </summary>
        public bool SetPlaneHexByReg(string hex, string reg)
        {
            object[] args = { hex, reg };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };

            return ((bool)PPObject.GetType().InvokeMember("SetPlaneHexByReg", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null));
        }

        /// <summary>
        /// Add/remove a Hex code to the InterestList that will highlight a plane in the details list
        /// </summary>
        /// <param name="hex">Plane Hex</param>
        /// <param name="val">if <b>true</b> will add to interested planes list
        ///  else can be used to remove, or reset.</param>
        public bool SetPlaneInterestedByHex(string hex, bool val)
        {
            // The boolean is sent as the integer 1 or 0 rather than as a string, unlike the other
            // arguments.
            var intVal = val ? 1 : 0;
            // The integer is passed as is; it is the only argument here not turned into a string.
            object[] args = { hex, intVal };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };

            return ((bool)PPObject.GetType().InvokeMember("SetPlaneInterestedByHex", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null));
        }

        /// <summary>
        /// Set the registration for the specified hex code.
        /// </summary>
        public bool SetPlaneRegByHex(string hex, string reg)
        {
            object[] args = { hex, reg };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };

            return ((bool)PPObject.GetType().InvokeMember("SetPlaneRegByHex", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null));
        }

        /// <summary>
        /// Set the aircraft type for the specified hex code.
        /// </summary>
        public bool SetPlaneTypeByHex(string hex, string type)
        {
            object[] args = { hex, type };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };

            return ((bool)PPObject.GetType().InvokeMember("SetPlaneTypeByHex", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null));
        }

        /// <summary>
        /// Set the aircraft type for the specified registration.
        /// </summary>
        public bool SetPlaneTypeByReg(string type, string reg)
        {
            object[] args = { type, reg };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };

            return ((bool)PPObject.GetType().InvokeMember("SetPlaneTypeByReg", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null));
        }

        /// <summary>
        /// Set the PGR RF Gain for a given antenna.
        /// 
        /// Antenna number
        /// 0		ALL	
        /// 1		A	
        /// 2		B	
        /// 3		C	
        /// 4		D	
        /// 5		E	
        /// 6		F	
        /// 
        /// Gain, between 0 and 59
        /// 
        /// If RF Gain Sync is enabled and <b>parm</b> is non-zero, the ALL antenna setting is ignored
        /// </summary>
        public void SetPGRgain(short index, short parm)
        {
            object[] args = { index.ToString(), parm.ToString() };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };
            PPObject.GetType().InvokeMember("SetPGRgain", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null);
        }

        /// <summary>
        /// Set the route for the specified hex code.
        /// </summary>
        public bool SetRouteByHex(string hex, string route)
        {
            object[] args = { hex, route };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };

            return ((bool)PPObject.GetType().InvokeMember("SetRouteByHex", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null));
        }

        /// <summary>
        /// Set the route for the specified registration
        /// </summary>
        public bool SetRouteByReg(string route, string reg)
        {
            object[] args = { route, reg };
            ParameterModifier pm = new ParameterModifier(2);
            pm[0] = true;
            pm[1] = true;
            ParameterModifier[] mods = { pm };

            return ((bool)PPObject.GetType().InvokeMember("SetRouteByReg", BindingFlags.InvokeMethod, null, PPObject, args, mods, null, null));
        }

        #region Object initiator
        /// <summary>
        /// <para>Attempt to get the PlanePlotter Object and assign it to thisPP.PPObject</para>
        /// </summary>
        private Object GetObject()
        {
            // GetActiveObject throws a COMException when no "Planeplotter.Document" object is
            // registered as running. Without COM (Mono throws NotImplementedException) the type
            // "Planeplotter.Document" is created from the PlanePlotter assembly instead, which throws
            // when that assembly is missing. The constructor therefore fails unless the program is
            // there.
            try { PPObject = Marshal.GetActiveObject("Planeplotter.Document"); }
            catch (NotImplementedException) { PPObject = Activator.CreateInstance(Type.GetType("Planeplotter.Document, PlanePlotter", true)); }
            return PPObject;
        }
        #endregion

        #region Constructed Methods .............................................
        /// <summary>
        /// Fills PlanePlotterData Array with all plane data from PlanePlotter
        /// </summary>
        public PlanePlotterData[] ReadAllPlaneData()
        {
            // The count is read once. If the list changes during the loop, ReadData rereads the
            // count for each index, and a shrunken list can yield default entries or an exception.
            int numPlanes = GetAllPlaneCount();
            // This replaces the shared P array on every call. The array is handed back to callers,
            // so a later Read*PlaneData call allocates a new array rather than refilling theirs.
            P = new PlanePlotterData[numPlanes];

            for (int i = 0; i < numPlanes; i++)
            {
                P[i] = ReadData(0, i);
            }

            return P;
        }

        /// <summary>
        /// Fills PlanePlotterData Array with NoPos plane data from PlanePlotter
        /// </summary>
        public PlanePlotterData[] ReadNoPosPlaneData()
        {
            int numPlanes = GetNoPosPlaneCount();
            P = new PlanePlotterData[numPlanes];

            for (int i = 0; i < numPlanes; i++)
            {
                P[i] = ReadData(2, i);
            }

            return P;
        }

        /// <summary>
        /// Fills PlanePlotterData Array with plane data from PlanePlotter
        /// </summary>
        public PlanePlotterData[] ReadPlaneData()
        {
            // Number of planes on Screen (CALL THIS FIRST BEFORE READING PLANES as the GetPlane command returns the
            // currently requested onscreen plane)
            int numPlanes = GetPlaneCount();
            // The array is sized from the count read just before, and each index in 0..numPlanes-1
            // is then fetched from the plane list.
            P = new PlanePlotterData[numPlanes];

            for (int i = 0; i < numPlanes; i++)
            {
                P[i] = ReadData(1, i);
            }

            return P;
        }

        /// <summary>
        /// Read a single plane by the planes name/code/ident
        /// </summary>
        /// <param name="n">Plane name/code/ident</param>
        /// <returns></returns>
        public PlanePlotterData ReadPlaneDataByName(string n)
        {
            // This overwrites the shared PPT field, so a PlanePlotterData returned by an earlier
            // call is not the one this call fills.
            PPT = new PlanePlotterData();
            // The cast assumes parameter 98 comes back as a string. A null result would make the
            // Split below throw a NullReferenceException.
            string s = (string)GetPlaneDataByName(n, 98);
            // Each TryParse leaves its field at 0 when the text does not parse. A zero therefore
            // cannot be told apart from a failed read. ToString throws if the call returns null.
            int.TryParse(GetPlaneDataByName(n, 27).ToString(), out PPT.SelAlt);
            float.TryParse(GetPlaneDataByName(n, 28).ToString(), out PPT.Baro);
            float.TryParse(GetPlaneDataByName(n, 29).ToString(), out PPT.Roll);
            int.TryParse(GetPlaneDataByName(n, 30).ToString(), out PPT.TrueSpeed);
            double.TryParse(GetPlaneDataByName(n, 31).ToString(), out PPT.Temp);
            float.TryParse(GetPlaneDataByName(n, 32).ToString(), out PPT.MagHeading);
            float.TryParse(GetPlaneDataByName(n, 33).ToString(), out PPT.RangeFromHome);

            // Fields 0..24 are read by position, so the record must carry at least 25
            // ';'-separated fields. A shorter record with two or more fields makes the indexing
            // below throw IndexOutOfRangeException.
            string[] strArray = s.Split(';');
            // With zero or one field, for example when the name is not found and the record is
            // empty or has no separator, the object is returned holding the default values plus
            // whatever the extra parameter reads above produced.
            if (strArray.Length <= 1)
            {
                return PPT;
            }
            PPT.Hex = strArray[0];
            PPT.Reg = strArray[1];
            PPT.Flight = strArray[2];
            float.TryParse(strArray[3], out PPT.Lat);
            float.TryParse(strArray[4], out PPT.Lon);
            float.TryParse(strArray[5], out PPT.Alt);
            float.TryParse(strArray[6], out PPT.Heading);
            float.TryParse(strArray[7], out PPT.Speed);
            PPT.MsgTime = strArray[8];
            PPT.ValidTime = strArray[9];
            short.TryParse(strArray[10], out PPT.Type);
            float.TryParse(strArray[11], out PPT.Azimuth);
            float.TryParse(strArray[12], out PPT.Elevation);
            PPT.Sharer = strArray[13];
            PPT.Aircraft = strArray[14];
            PPT.Route = strArray[15];
            short.TryParse(strArray[16], out PPT.Squak);
            PPT.RouteTime = strArray[17];
            PPT.ShareList = strArray[18];
            float.TryParse(strArray[19], out PPT.VertRate);
            short.TryParse(strArray[20], out PPT.MlatScore);
            short.TryParse(strArray[21], out PPT.Interested);
            PPT.Tag = strArray[22];
            short.TryParse(strArray[23], out PPT.IID);
            short.TryParse(strArray[24], out PPT.Sig);

            return PPT;
        }

        /// <summary>
        /// Fills PlanePlotterData with Selected plane data
        /// </summary>
        public PlanePlotterData ReadDesigPlaneData()
        {
            return ReadData(3, 0);
        }

        /// <summary>
        /// Read data item from PlanePlotter
        /// </summary>
        /// <returns>Data on Plane, indexed at integer.</returns>
        public PlanePlotterData ReadData(int method, int index)
        {
            // A fresh object per call means early returns yield defaults: empty strings and zero
            // numbers.
            PlanePlotterData T = new PlanePlotterData();
            string s;
            switch (method)
            {
                case 1:
                    {
                        // The guard only rejects an index above the count. An index equal to the
                        // count passes, so the valid range is taken to be 0..count-1 only by
                        // callers that loop strictly below the count.
                        if (GetPlaneCount() < index) return T;
                        s = (string)GetPlaneData(index, 98);
                        int.TryParse(GetPlaneData(index, 27).ToString(), out T.SelAlt);
                        float.TryParse(GetPlaneData(index, 28).ToString(), out T.Baro);
                        float.TryParse(GetPlaneData(index, 29).ToString(), out T.Roll);
                        int.TryParse(GetPlaneData(index, 30).ToString(), out T.TrueSpeed);
                        double.TryParse(GetPlaneData(index, 31).ToString(), out T.Temp);
                        float.TryParse(GetPlaneData(index, 32).ToString(), out T.MagHeading);
                        float.TryParse(GetPlaneData(index, 33).ToString(), out T.RangeFromHome);
                        break;
                    }
                case 2:
                    {
                        if (GetNoPosPlaneCount() < index) return T;
                        s = (string)GetNoPosPlaneData(index, 98);
                        int.TryParse(GetNoPosPlaneData(index, 27).ToString(), out T.SelAlt);
                        float.TryParse(GetNoPosPlaneData(index, 28).ToString(), out T.Baro);
                        float.TryParse(GetNoPosPlaneData(index, 29).ToString(), out T.Roll);
                        int.TryParse(GetNoPosPlaneData(index, 30).ToString(), out T.TrueSpeed);
                        double.TryParse(GetNoPosPlaneData(index, 31).ToString(), out T.Temp);
                        float.TryParse(GetNoPosPlaneData(index, 32).ToString(), out T.MagHeading);
                        float.TryParse(GetNoPosPlaneData(index, 33).ToString(), out T.RangeFromHome);
                        break;
                    }
                case 3:
                    {
                        // -1 is the value GetDesigIndex returns when nothing is selected. In that
                        // case an all-default object is returned and GetDesigData is never called.
                        if (GetDesigIndex() == -1) return T;
                        s = (string)GetDesigData(98);
                        int.TryParse(GetDesigData(27).ToString(), out T.SelAlt);
                        float.TryParse(GetDesigData(28).ToString(), out T.Baro);
                        float.TryParse(GetDesigData(29).ToString(), out T.Roll);
                        int.TryParse(GetDesigData(30).ToString(), out T.TrueSpeed);
                        double.TryParse(GetDesigData(31).ToString(), out T.Temp);
                        float.TryParse(GetDesigData(32).ToString(), out T.MagHeading);
                        float.TryParse(GetDesigData(33).ToString(), out T.RangeFromHome);
                        break;
                    }
                // Any method number other than 1, 2 or 3 falls through to the all-planes list, so
                // an out-of-range method silently reads all-plane data.
                case 0:
                default:
                    {
                        if (GetAllPlaneCount() < index) return T;
                        s = (string)GetAllPlaneData(index, 98);
                        int.TryParse(GetAllPlaneData(index, 27).ToString(), out T.SelAlt);
                        float.TryParse(GetAllPlaneData(index, 28).ToString(), out T.Baro);
                        float.TryParse(GetAllPlaneData(index, 29).ToString(), out T.Roll);
                        int.TryParse(GetAllPlaneData(index, 30).ToString(), out T.TrueSpeed);
                        double.TryParse(GetAllPlaneData(index, 31).ToString(), out T.Temp);
                        float.TryParse(GetAllPlaneData(index, 32).ToString(), out T.MagHeading);
                        float.TryParse(GetAllPlaneData(index, 33).ToString(), out T.RangeFromHome);
                        break;
                    }
            }
            // Unlike ReadPlaneDataByName there is no length guard here, so any record with fewer
            // than 25 fields throws IndexOutOfRangeException instead of returning a partial
            // result.
            string[] strArray = s.Split(';');
            T.Hex = strArray[0];
            T.Reg = strArray[1];
            T.Flight = strArray[2];
            float.TryParse(strArray[3], out T.Lat);
            float.TryParse(strArray[4], out T.Lon);
            float.TryParse(strArray[5], out T.Alt);
            float.TryParse(strArray[6], out T.Heading);
            float.TryParse(strArray[7], out T.Speed);
            T.MsgTime = strArray[8];
            T.ValidTime = strArray[9];
            short.TryParse(strArray[10], out T.Type);
            float.TryParse(strArray[11], out T.Azimuth);
            float.TryParse(strArray[12], out T.Elevation);
            T.Sharer = strArray[13];
            T.Aircraft = strArray[14];
            T.Route = strArray[15];
            short.TryParse(strArray[16], out T.Squak);
            T.RouteTime = strArray[17];
            T.ShareList = strArray[18];
            float.TryParse(strArray[19], out T.VertRate);
            short.TryParse(strArray[20], out T.MlatScore);
            short.TryParse(strArray[21], out T.Interested);
            T.Tag = strArray[22];
            short.TryParse(strArray[23], out T.IID);
            short.TryParse(strArray[24], out T.Sig);

            return T;
        }
        #endregion
    }

    /// <summary>
    /// A flat holder for one aircraft record. The constructor sets strings to "" rather than null,
    /// so consumers can read any field of a default or partial record without null checks.
    /// </summary>
    public class PlanePlotterData
    {
        public string Hex, Reg, Flight;
        public float Lat, Lon, Alt, Heading, Speed;
        public string MsgTime, ValidTime;
        public short Type;
        public float Azimuth, Elevation;
        public string Sharer, Aircraft, Route;
        public short Squak;
        public string RouteTime, ShareList;
        public float VertRate;
        public short MlatScore, Interested;
        public string Tag;
        public short IID, Sig;

        /// <summary>
        /// These seven values are filled from separate parameter reads 27..33, not from the
        /// ';'-separated record.
        /// </summary>
        public int SelAlt;
        public float Baro;
        public float Roll;
        public int TrueSpeed;
        public double Temp;
        public float MagHeading, RangeFromHome;

        public PlanePlotterData()
        {
            Hex = "";
            Reg = "";
            Flight = "";
            Lat = 0;
            Lon = 0;
            Alt = 0;
            Heading = 0;
            Speed = 0;
            MsgTime = "";
            ValidTime = "";
            Type = 0;
            Azimuth = 0;
            Elevation = 0;
            Sharer = "";
            Aircraft = "";
            Route = "";
            Squak = 0;
            RouteTime = "";
            ShareList = "";
            VertRate = 0;
            MlatScore = 0;
            Interested = 0;
            Tag = "";
            IID = 0;
            Sig = 0;

            SelAlt = 0;
            Baro = 0;
            Roll = 0;
            TrueSpeed = 0;
            Temp = 0;
            MagHeading = 0;
            RangeFromHome = 0;
        }
    }
}
