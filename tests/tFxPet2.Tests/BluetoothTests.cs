/*
 * Tests the main window's Bluetooth menus against the stub device table. Each test runs inside
 * Ui.Run and may add a reader line through Reader. It then clicks a menu item by its field name
 * and checks the messages shown, the status label or the table file. The cases cover each pairing
 * outcome, the serial listener getting its port back, search matching a reader by name, and a link
 * that fails two checks.
 */
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tFxPet2.Tests
{
    public class BluetoothTests
    {
        [Theory]
        [InlineData(null, DialogResult.OK, "No bluetooth module found", null)]
        [InlineData("", DialogResult.OK, "Device successfully paired !", "bt 00:11:22:33:44:55 RT100-V8 1234 1 1 COM7")]
        [InlineData("--paired", DialogResult.OK, "This device is already paired", null)]
        [InlineData("--pin 0000", DialogResult.OK, "Pairing error", "bt 00:11:22:33:44:55 HC-06 0000 0 0 COM7")]
        [InlineData("", DialogResult.Cancel, null, "bt 00:11:22:33:44:55 HC-06 1234 0 0 COM7")]
        public void PairDevice(string options, DialogResult choice, string message, string line)
        {
            Ui.Run(() => {
                // A null option row creates no Reader, so the table has no bt line and
                // BluetoothRadio.PrimaryRadio is null.
                Reader reader = options == null ? null : new Reader("bt", "COM7", options.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries));
                using (App app = new App()) {
                    app.Dialog = f => {
                        // Picks the first listed device and sets DialogResult, which closes the
                        // modal selection dialog with that choice.
                        f.Controls.OfType<ListBox>().Single().SelectedIndex = 0;
                        f.DialogResult = choice;
                    };
                    app.Click("emparejarLectorToolStripMenuItem");
                    Assert.Equal(message == null ? new string[0] : new[] { message }, app.Messages);
                    // Fields are address, name, pin, paired, serial service and port. Next to the
                    // Cancel row, success leaves the name RT100-V8 with both flags set, while the
                    // 0000 row stays unpaired because PairRequest gets another pin.
                    if (line != null) Assert.Equal(line, File.ReadAllText(Env.Table).Trim());
                }
                if (reader != null) reader.Dispose();
            });
        }

        [Fact]
        public void PairDevice_GivesThePortBackToTheListener()
        {
            Ui.Run(() => {
                using (new Reader("usb", "/dev/ttyUSB93"))
                using (App app = new App()) {
                    app.Click("emparejarLectorToolStripMenuItem");
                    Assert.Equal(new[] { "No bluetooth module found" }, app.Messages);
                    // Even when pairing stops at the missing radio, puertoSerie must be open again
                    // afterwards.
                    Assert.True(app.Get<SerialPort>("puertoSerie").IsOpen);
                }
            });
        }

        [Theory]
        [InlineData("HC-06", "READER CONNECTED")]
        [InlineData("Other", "READER DISCONNECTED")]
        public void SearchDevice_ConnectsAPairedReaderByName(string name, string label)
        {
            Ui.Run(() => {
                using (App app = new App())
                using (new Reader("bt", "COM7", "--name", name, "--paired", "--serial")) {
                    app.Click("buscarLectorToolStripMenuItem");
                    Assert.Equal(label, app.Label);
                }
            });
        }

        [Fact]
        public void LinkFailingTwoChecks_Disconnects()
        {
            Ui.Run(() => {
                using (App app = new App()) {
                    using (new Reader("bt", "COM7", "--name", "RT100-V8", "--paired", "--serial")) {
                        app.Click("buscarLectorToolStripMenuItem");
                        Assert.Equal("READER CONNECTED", app.Label);
                    }
                    // The reader's line is gone now: the first failed check still reports
                    // connected, and the second disconnects.
                    app.Click("buscarLectorToolStripMenuItem");
                    Assert.Equal("READER CONNECTED", app.Label);
                    app.Click("buscarLectorToolStripMenuItem");
                    Assert.Equal("READER DISCONNECTED", app.Label);
                }
            });
        }
    }
}
