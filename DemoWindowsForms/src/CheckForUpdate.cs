using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace Demo.WindowsForms
{
    // Implemented by the form that owns the check; both calls arrive on its UI thread.
    public interface CheckForUpdateInterface
    {
        bool OnCheckForUpdateFinished(DownloadedVersionInfo versionInfo);
        void OnDownloadInstallerFinished(DownloadInstallerInfo info);
    }

    public class DownloadedVersionInfo
    {
        public bool error;
        public string installerUrl = "";
        public Version latestVersion;
    }

    public class DownloadInstallerInfo
    {
        public bool error;
        public string path;
    }

    // Reads the version document at the setting updateUrl (empty: no check), file:// or http(s):
    // <update><version>1.2.3.4</version><installer>URL</installer></update>
    // The installer URL may be relative to the document's URL.
    public class CheckForUpdate
    {
        private readonly CheckForUpdateInterface owner;
        private Thread thread;
        private volatile bool stop;

        public CheckForUpdate(CheckForUpdateInterface owner)
        {
            this.owner = owner;
        }

        public void StartThread()
        {
            string url = Properties.Settings.Default.updateUrl;
            if (string.IsNullOrEmpty(url) || thread != null)
                return;
            stop = false;
            thread = new Thread(() => Run(url));
            thread.IsBackground = true;
            thread.Start();
        }

        // Abort-free: once the flag is set the thread makes no more calls.
        public void StopThread()
        {
            stop = true;
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(500);
            thread = null;
        }

        private void Run(string url)
        {
            DownloadedVersionInfo versionInfo = new DownloadedVersionInfo();
            try
            {
                XmlDocument doc = new XmlDocument();
                using (WebClient client = new WebClient())
                    doc.LoadXml(client.DownloadString(url));
                string version = doc.SelectSingleNode("/update/version").InnerText.Trim();
                string installer = doc.SelectSingleNode("/update/installer").InnerText.Trim();
                versionInfo.latestVersion = new Version(version);
                versionInfo.installerUrl = new Uri(new Uri(url), installer).AbsoluteUri;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                versionInfo.error = true;
            }

            bool download = false;
            if (!OnUiThread(() => download = owner.OnCheckForUpdateFinished(versionInfo)) || !download)
                return;

            DownloadInstallerInfo info = new DownloadInstallerInfo();
            try
            {
                string name = Path.GetFileName(new Uri(versionInfo.installerUrl).LocalPath);
                info.path = Path.Combine(Path.GetTempPath(), name.Length > 0 ? name : "setup.exe");
                using (WebClient client = new WebClient())
                    client.DownloadFile(versionInfo.installerUrl, info.path);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                info.error = true;
            }
            OnUiThread(() => owner.OnDownloadInstallerFinished(info));
        }

        // Runs the call on the owner's UI thread once it has a handle; false if stopped or gone.
        private bool OnUiThread(Action call)
        {
            try
            {
                Control control = owner as Control;
                if (control == null)
                {
                    if (stop) return false;
                    call();
                    return true;
                }
                // InvokeRequired too: Mono may show the handle before it knows the creating thread.
                while (!stop && !control.IsDisposed && !(control.IsHandleCreated && control.InvokeRequired))
                    Thread.Sleep(100);
                if (stop || control.IsDisposed)
                    return false;
                // StopThread may have run while this call waited.
                bool ran = false;
                control.Invoke((Action)(() => { if (!stop) { call(); ran = true; } }));
                return ran;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                return false;
            }
        }
    }
}
