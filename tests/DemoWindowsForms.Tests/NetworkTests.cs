/*
 * Tests for the update check and the network ping. StartWithUpdateCheck writes a version document
 * to a temp folder and opens the form with updateUrl pointing at that file. It then waits for the
 * CheckForUpdate thread to end, answers each dialog through a callback, and returns the recorded
 * dialog strings. The other tests build newer, equal and broken documents from the running
 * assembly version.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Demo.WindowsForms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// This is the version of the program assembly. The newer and equal versions in the tests
        /// are derived from it.
        /// </summary>
        private static readonly Version Running = typeof(MainForm).Assembly.GetName().Version;

        /// <summary>Starts the program with its update check reading dir/version.xml; answers the i-th dialog.</summary>
        private static List<string> StartWithUpdateCheck(string dir, string version, string installer, Func<int, DialogResult> answer)
        {
            // When version is null, no document is written, so the update check finds nothing it
            // can read.
            string doc = Path.Combine(dir, "version.xml");
            if (version != null)
                File.WriteAllText(doc, $"<update><version>{version}</version><installer>{installer}</installer></update>");
            TestForm form = null;
            int n = 0;
            try
            {
                return TestForm.WithDialogs(() =>
                {
                    form = TestForm.Open(s => s.updateUrl = new Uri(doc).AbsoluteUri);
                    // The private thread field is read by reflection so the test can wait for the
                    // background check to finish.
                    var thread = (Thread)typeof(CheckForUpdate).GetField("thread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form.Get<CheckForUpdate>("checkForUpdate"));
                    // Pump returns whether the condition came true. Asserting it fails the test if
                    // the thread never ends.
                    Assert.True(TestForm.Pump(() => !thread.IsAlive));
                }, f => f.DialogResult = answer(++n));
            }
            finally
            {
                // The null check covers the case where Open threw before form was assigned.
                form?.Dispose();
            }
        }

        [Fact]
        public void ANewerVersionIsOfferedAndItsInstallerDownloaded()
        {
            // The random installer name keeps this run's download apart from any other file in the
            // temp folder.
            string dir = TestForm.NewTempDir(), name = "setup-" + Guid.NewGuid().ToString("N") + ".sh";
            File.WriteAllText(Path.Combine(dir, name), "echo setup");
            // The installer is expected to be downloaded into the temp folder under its own name.
            string downloaded = Path.Combine(Path.GetTempPath(), name), seen = null;
            // Yes to "New version found!", No to installing it: the download is deleted.
            var dialogs = StartWithUpdateCheck(dir, new Version(Running.Major, Running.Minor, Running.Build, Running.Revision + 1).ToString(), name, i =>
            {
                // The file is read while the second dialog, the install question, is open, because
                // answering No deletes it.
                if (i == 2) seen = File.ReadAllText(downloaded);
                return i == 1 ? DialogResult.Yes : DialogResult.No;
            });
            Assert.Equal(new[] { "AircraftScatterSharp", "AircraftScatterSharp" }, dialogs);
            Assert.Equal("echo setup", seen);
            Assert.False(File.Exists(downloaded));
        }

        [Fact]
        public void TheSameVersionOffersNothingAndFailuresReportAnError()
        {
            string dir = TestForm.NewTempDir();
            // With the same version, no dialog appears.
            Assert.Empty(StartWithUpdateCheck(dir, Running.ToString(), "setup.sh", i => DialogResult.Yes));
            // An unreadable document: one error box, nothing more.
            Assert.Single(StartWithUpdateCheck(TestForm.NewTempDir(), null, null, i => DialogResult.Yes));
            // A missing installer: the question, then the download's error box.
            Assert.Equal(2, StartWithUpdateCheck(dir, (Running.Major + 1) + ".0", "missing.sh", i => DialogResult.Yes).Count);
        }

        [Fact]
        public void PingNetworkIsTrueForLoopbackAndFalseForAnUnresolvableName()
        {
            // The loopback address answers, while the .invalid top-level name is reserved and
            // never resolves.
            Assert.True(Stuff.PingNetwork("127.0.0.1"));
            Assert.False(Stuff.PingNetwork("no-such-host.invalid"));
        }
    }
}
