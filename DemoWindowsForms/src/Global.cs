using System;

namespace Demo.WindowsForms
{
    /// <summary>
    /// State shared by the form and the download code.
    /// </summary>
    public static class Global
    {
        public static DateTime lastHttpTime = DateTime.MinValue;
        public static bool noPlanesEver = true;
        public static bool pquit = false;
    }
}
