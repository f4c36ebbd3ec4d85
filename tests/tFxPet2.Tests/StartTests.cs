/*
 * Checks MainForm with no reader attached. The tests cover the start screen and language
 * switching, with the language kept in the Cultura key. They also cover the chosen port saved as
 * Serial, the fall back to Automatic once that port is gone, and the help dialog.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace tFxPet2.Tests
{
    public class StartTests
    {
        [Fact]
        public void Start_ShowsTheReadPromptDisconnected()
        {
            Ui.Run(() => {
                using (App app = new App()) {
                    Assert.Equal("Phone FXPETII", app.Form.Text);
                    Assert.Equal(new[] { "Configuration", "Language", "Delete Phones", "BlueTooth", "Help" },
                        app.Get<MenuStrip>("menuStrip1").Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                    Assert.True(app.Get<Label>("labRead").Visible);
                    Assert.True(app.Get<PictureBox>("pbDog").Visible);
                    // Before any chip is read the write screen stays hidden.
                    Assert.False(app.WriteState);
                    Assert.Equal("READER DISCONNECTED", app.Label);
                    Assert.Empty(app.Messages);
                }
            });
        }

        [Fact]
        public void Language_SwitchesTextsAndIsKeptForTheNextStart()
        {
            Ui.Run(() => {
                using (App app = new App()) {
                    app.Click("frenchMenu");
                    Assert.Equal("LECTUER DÉCONNECTÉS", app.Label);
                    // Each language click saves its culture to the ini file.
                    Assert.Equal("fr-FR", Env.Ini("Cultura"));
                    app.Click("spanishMenu");
                    Assert.Equal("Para poder grabar un telefono tiene que leer primero el chip. Pulse leer en el lector.", app.Get<Label>("labRead").Text);
                    app.Click("pToolStripMenuItem");
                    Assert.Equal("LEITOR desligado", app.Label);
                    Assert.Equal("pt-BR", Env.Ini("Cultura"));
                }
                // This App reads the pt-BR saved above, so its label is Portuguese before any
                // click.
                using (App app = new App()) {
                    Assert.Equal("LEITOR desligado", app.Label);
                    app.Click("englishMenu");
                    Assert.Equal("Configuration", app.Menu("configurationToolStripMenuItem").Text);
                    Assert.Equal("Automatic", app.Menu("configurationToolStripMenuItem").DropDownItems[0].Text);
                }
            });
        }

        [Fact]
        public void Port_ChosenPortIsSavedCheckedAgainAndFallsBackToAutomatic()
        {
            Ui.Run(() => {
                // A reader with this device id still shows up as a port item, so it can be picked
                // by hand.
                using (new Reader("usb", "/dev/ttyUSB95", "--id", "usb\\vid_1234&pid_5678&rev_0100")) {
                    using (App app = new App()) {
                        ToolStripItem port = app.Menu("configurationToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "/dev/ttyUSB95");
                        port.PerformClick();
                        Assert.Equal(new[] { "/dev/ttyUSB95" }, app.CheckedPorts);
                        Assert.Equal("/dev/ttyUSB95", Env.Ini("Serial"));
                    }
                    using (App app = new App()) {
                        Assert.Equal(new[] { "/dev/ttyUSB95" }, app.CheckedPorts);
                    }
                }
                // With the reader gone the saved port is missing, so the menu falls back to
                // Automatic and the ini is rewritten to match.
                using (App app = new App()) {
                    Assert.Equal(new[] { "Automatic" }, app.CheckedPorts);
                    Assert.Equal("Automatic", Env.Ini("Serial"));
                }
            });
        }

        [Fact]
        public void Help_OpensTheHelpDialog()
        {
            Ui.Run(() => {
                using (App app = new App()) {
                    string title = null;
                    // Answer hands the help form to this handler on each tick until it closes, so
                    // the handler closes it after taking its title.
                    app.Dialog = f => { title = f.Text; f.Close(); };
                    app.Click("helpToolStripMenuItem1");
                    Assert.Equal("Help", title);
                }
            });
        }
    }
}
