/*
 * Tests the firmware upload against a simulated USB reader on /dev/ttyUSB92. The upload is started
 * from the Firmware menu, runs before any click when the reader starts with an old application, or
 * is run through ApplicationLoader directly when the simulator refuses the lock or a slice.
 * LoadedApplication opens its own RTComm afterwards and reads back what the simulator reports.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tFxPet2.Tests
{
    public class FirmwareTests
    {
        const string PORT = "/dev/ttyUSB92";
        const string UPDATED = "Reader has been updated, please scan a transponder again";

        static AppInfo LoadedApplication()
        {
            RTComm comm = new RTComm();
            Assert.True(comm.open(PORT));
            Assert.True(comm.ping(2));
            AppInfo app = comm.get_loaded_application_extra();
            comm.close();
            return app;
        }

        [Fact]
        public void FirmwareMenu_UploadsTheApplication()
        {
            Ui.Run(() => {
                using (new Reader("usb", PORT, "--app", "5", "--version", "9"))
                using (App app = new App()) {
                    app.Click("firmwareToolStripMenuItem");
                    Assert.Equal(new[] { UPDATED }, app.Messages);
                    AppInfo loaded = LoadedApplication();
                    // The simulator takes id and version from the first two bytes of a fully
                    // received image, so 2 and 3 come from the uploaded resource, not from the
                    // start options 5 and 9.
                    Assert.Equal(2, loaded.id);
                    Assert.Equal(3, loaded.version);
                }
            });
        }

        [Fact]
        public void FirmwareMenu_WithoutReader_ReportsTheFailure()
        {
            Ui.Run(() => {
                using (App app = new App()) {
                    app.Click("firmwareToolStripMenuItem");
                    Assert.Equal(new[] { "Failed to update" }, app.Messages);
                }
            });
        }

        [Fact]
        public void OldApplication_IsUpdatedAtStartThenTheReadWorks()
        {
            Ui.Run(() => {
                using (new Reader("usb", PORT, "--app", "2", "--version", "1", "--fdxb", "0102030405060708", "--phones", "0612345678FFFFFFFFFFFFFFFFFFFFFF"))
                using (App app = new App()) {
                    Assert.Equal(new[] { UPDATED }, app.Messages);
                    Assert.False(app.WriteState);
                    // Calling the receive handler with null arguments and pumping messages for 300
                    // ms stands in for the reader's data event.
                    app.Form.port_OnReceiveData(null, null);
                    Ui.Pump(300);
                    // Phone bytes 06 12 34 56 78 FF FF FF read as 0612345678 followed by six
                    // spaces, since F is a space.
                    Assert.Equal("0612345678", app.Phone0);
                    Assert.Single(app.Messages);
                }
            });
        }

        [Theory]
        [InlineData("lock", "error, lock command failed")]
        [InlineData("slice", "error, load slice command failed")]
        public void RefusedLockOrSlice_FailsTheUpdate(string step, string error)
        {
            Ui.Run(() => {
                // With --fail lock the simulator sends no answer, so the loader's read times out
                // after 2500 ms; with --fail slice it answers 00, not 86.
                using (new Reader("usb", PORT, "--fail", step)) {
                    using (App app = new App()) {
                        app.Click("firmwareToolStripMenuItem");
                        Assert.Equal(new[] { "Failed to update" }, app.Messages);
                    }
                    RTComm comm = new RTComm();
                    comm.m_port.PortName = PORT;
                    ApplicationLoader loader = new ApplicationLoader { comm = comm };
                    // ShowDialog returns because the Shown handler closes the form; a modal form
                    // is not disposed on Close, so its text box can still be read.
                    loader.ShowDialog();
                    comm.close();
                    Assert.NotEqual(0, loader.res);
                    string text = loader.Controls.OfType<TextBox>().Single().Text;
                    Assert.Contains(error, text);
                    Assert.DoesNotContain("success", text);
                }
            });
        }
    }
}
