using System.Windows.Forms;
using Xunit;

namespace DemoWindowsForms.Tests
{
    public class PathTests
    {
        [Fact]
        public void IdenticalGridsShowTheirMessageAndChangeNothing()
        {
            TestForm form = TestForm.Open();
            try
            {
                form.Get<RadioButton>("radioButton5").Checked = false;
                form.Get<RadioButton>("radioButton6").Checked = false;
                form.Box("Text4").Text = form.Box("Text10").Text;
                double distance = form.Get<double>("homedxdist");
                var dialogs = TestForm.WithDialogs(() => form.Get<Button>("button2").PerformClick(), f => f.DialogResult = DialogResult.OK);
                Assert.Equal(new[] { "AircraftScatterSharp" }, dialogs);
                Assert.Equal(distance, form.Get<double>("homedxdist"));
            }
            finally
            {
                form.Dispose();
            }
        }
    }
}
