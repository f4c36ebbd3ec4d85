/*
 * Checks that a reader plugged in while the app runs is connected, checked and saved as Serial,
 * and that unplugging it disconnects the app; a reader whose id has another revision is left
 * unconnected, with Automatic checked.
 */
using Xunit;

namespace tFxPet2.Tests
{
    public class UsbTests
    {
        [Fact]
        public void PluggedInThenUnplugged_ConnectsThenDisconnects()
        {
            Ui.Run(() => {
                using (App app = new App()) {
                    Assert.Equal("READER DISCONNECTED", app.Label);
                    // Started after the App, so the connection comes from the app noticing the new
                    // port, within 5 s and without a click.
                    using (new Reader("usb", "/dev/ttyUSB93")) {
                        Ui.Until(() => app.Label == "READER CONNECTED", 5000);
                        Assert.Equal(new[] { "/dev/ttyUSB93" }, app.CheckedPorts);
                        Assert.Equal("/dev/ttyUSB93", Env.Ini("Serial"));
                    }
                    Ui.Until(() => app.Label == "READER DISCONNECTED", 5000);
                }
            });
        }

        [Fact]
        public void AnotherRevision_IsNotConnected()
        {
            Ui.Run(() => {
                using (new Reader("usb", "/dev/ttyUSB93", "--id", "usb\\vid_10c4&pid_ea60&rev_0200"))
                using (App app = new App()) {
                    Assert.Equal("READER DISCONNECTED", app.Label);
                    Assert.Equal(new[] { "Automatic" }, app.CheckedPorts);
                }
            });
        }
    }
}
