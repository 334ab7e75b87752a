/*
 * Checks that closing the main window while live aircraft are switched on saves the edited home
 * and DX fields to the settings. It also checks that both windows are disposed with no thread
 * exception and no extra round of closing. The test edits boxes, waits for the two start-up
 * workers, turns on the PlanePlotter and flight buttons, then closes, counting FormClosing raises.
 * The finally block resets the settings for the next test.
 */
using System;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Demo.WindowsForms.Properties;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class CloseTests
    {
        [Fact]
        public void ClosingSavesTheSettingsAndCloses()
        {
            TestForm form = TestForm.Open();
            Exception error = null;
            // Exceptions reported on the UI thread are caught here, so a failure inside a closing
            // handler fails Assert.Null below instead of going unseen.
            ThreadExceptionEventHandler caught = (s, e) => error = e.Exception;
            Application.ThreadException += caught;
            // Application.Exit raises the closing events once more; a third time means closing has gone round again
            int closings = 0;
            form.FormClosing += (s, e) => { if (++closings > 2) throw new InvalidOperationException("closing again"); };
            try
            {
                form.Box("Text12").Text = "50.25";
                form.Get<RadioButton>("radioButton6").Checked = false;
                form.Box("Text4").Text = "JO02ma";
                form.Get<Button>("button2").PerformClick();
                form.Box("dopFreqBox").Text = "432.1";
                // Waits until both workers are idle again, as Open does after start-up, so closing
                // does not race their results.
                TestForm.Pump(() => !form.Get<BackgroundWorker>("backgroundWorker2").IsBusy && !form.Get<BackgroundWorker>("backgroundWorker6").IsBusy);
                // With live aircraft on, the flight worker ends while closing; the window must still be there for Application.Exit.
                form.Get<RadioButton>("radioButtonPlanePlotter").Checked = true;
                form.Get<RadioButton>("radioButtonFlight").Checked = true;
                form.Close();
                Assert.Equal(2, closings);
                Assert.Null(error);
                Assert.True(form.IsDisposed && form.secondForm.IsDisposed);
                // Reload reads the stored values back, so the asserts below see what closing saved
                // rather than only the values in memory.
                Settings.Default.Reload();
                Assert.Equal(50.25, Settings.Default.homelatman);
                Assert.Equal("JO02ma", Settings.Default.dxgridman);
                Assert.False(Settings.Default.dxLatLong);
                Assert.Equal("432.1", Settings.Default.dopFreq);
            }
            finally
            {
                Application.ThreadException -= caught;
                form.Dispose();
                Settings.Default.Reset();
            }
        }
    }
}
