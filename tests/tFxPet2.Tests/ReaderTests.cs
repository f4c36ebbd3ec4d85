/*
 * Drives MainForm against a USB reader on one fixed port. The tests cover the chip read at start,
 * writing and deleting the two phone slots, going back and reading again, and chip bytes equal to
 * the frame marker. Each test starts the Reader before the App, so the read at start finds it.
 * Tests that write open another App while the same Reader keeps running, and that App's read at
 * start shows what the reader now holds.
 */
using System.Drawing;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace tFxPet2.Tests
{
    public class ReaderTests
    {
        const string PORT = "/dev/ttyUSB91";
        const string FDXB = "0102030405060708";
        const string OWNER = "0612345678", VET = "+33123456789";
        /// <summary>
        /// 32 hex digits make two 8-byte slots of 16 packed characters. The owner's 10 digits leave
        /// six positions of F, the erased value that reads back as spaces, which Phone0 trims away.
        /// </summary>
        const string BOTH_PHONES = "0612345678FFFFFFA33123456789FFFF";
        const string READY = "Reader is ready to write, you can disconnect it from the computer";

        /// <summary>
        /// The cases are a chip with both phones; no chip at all, so the write screen stays hidden
        /// and the boxes empty; and a chip on a reader without phone memory, which still opens the
        /// write screen with empty boxes. In each case the reader connects and its port is checked
        /// and saved as Serial.
        /// </summary>
        [Theory]
        [InlineData("--fdxb " + FDXB + " --phones " + BOTH_PHONES, true, OWNER, VET)]
        [InlineData("", false, "", "")]
        [InlineData("--fdxb " + FDXB + " --no-phone-memory", true, "", "")]
        public void ReadAtStart_ShowsTheChipInTheReadersMemory(string options, bool writeState, string owner, string vet)
        {
            Ui.Run(() => {
                // RemoveEmptyEntries turns the empty options string into no options at all.
                using (new Reader("usb", PORT, options.Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries)))
                using (App app = new App()) {
                    Assert.Equal("READER CONNECTED", app.Label);
                    Assert.Equal(new[] { PORT }, app.CheckedPorts);
                    Assert.Equal(PORT, Env.Ini("Serial"));
                    Assert.Equal(writeState, app.WriteState);
                    Assert.Equal(owner, app.Phone0);
                    Assert.Equal(vet, app.Phone1);
                    Assert.Empty(app.Messages);
                }
            });
        }

        [Fact]
        public void WritePhones_WritesBothThenOnlyTheFilledSlotThroughTheAutomaticPort()
        {
            Ui.Run(() => {
                using (new Reader("usb", PORT, "--fdxb", FDXB)) {
                    using (App app = new App()) {
                        Assert.True(app.WriteState);
                        app.Get<TextBox>("phone0_box").Text = OWNER;
                        app.Get<TextBox>("phone1_box").Text = VET;
                        // The first App writes both slots, and the second sees them on its read at
                        // start. The second then writes only the owner, and the third shows the
                        // owner replaced and the vet kept, so an empty box leaves its slot
                        // untouched.
                        app.Click("write_both");
                        Assert.Equal(new[] { READY }, app.Messages);
                    }
                    using (App app = new App()) {
                        Assert.Equal(OWNER, app.Phone0);
                        Assert.Equal(VET, app.Phone1);
                        // Item 0 of the configuration menu is Automatic, as StartTests shows.
                        app.Menu("configurationToolStripMenuItem").DropDownItems[0].PerformClick();
                        // Shows that a space and # are accepted in a number.
                        app.Get<TextBox>("phone0_box").Text = "112 #1";
                        app.Get<TextBox>("phone1_box").Text = "";
                        app.Click("write_both");
                        Assert.Equal(new[] { READY }, app.Messages);
                    }
                    using (App app = new App()) {
                        Assert.Equal("112 #1", app.Phone0);
                        Assert.Equal(VET, app.Phone1);
                    }
                }
            });
        }

        [Fact]
        public void WritePhones_RefusesEmptyBoxesAndCharactersTheSlotCannotHold()
        {
            Ui.Run(() => {
                using (new Reader("usb", PORT, "--fdxb", FDXB))
                using (App app = new App()) {
                    TextBox owner = app.Get<TextBox>("phone0_box");
                    // With both boxes empty the write is refused with a single message.
                    app.Click("write_both");
                    Assert.Equal(new[] { "Please provide a phone number" }, app.Messages);

                    owner.Text = "06abc";
                    app.Click("write_both");
                    // Letters are refused with a second message and a red owner box, and the
                    // serial port stays open for another try.
                    Assert.Equal("Bad value", app.Messages[1]);
                    Assert.Equal(Color.Red, owner.BackColor);
                    Assert.True(app.Get<SerialPort>("puertoSerie").IsOpen);

                    // OnKeyPress is protected, so it is invoked by reflection; Handled true means
                    // the key is swallowed. Both boxes swallow a letter and let a digit through.
                    MethodInfo keyPress = typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic);
                    foreach (TextBox box in new[] { owner, app.Get<TextBox>("phone1_box") }) {
                        KeyPressEventArgs letter = new KeyPressEventArgs('a'), digit = new KeyPressEventArgs('7');
                        keyPress.Invoke(box, new object[] { letter });
                        keyPress.Invoke(box, new object[] { digit });
                        Assert.True(letter.Handled);
                        Assert.False(digit.Handled);
                    }
                }
            });
        }

        /// <summary>
        /// Menu 1 blanks the owner, menu 2 the vet and menu 3 both; the second App reads back what
        /// is left.
        /// </summary>
        [Theory]
        [InlineData("deletePhonesMenu1", "", VET)]
        [InlineData("deletePhonesMenu2", OWNER, "")]
        [InlineData("deletePhonesMenu3", "", "")]
        public void DeletePhones_BlanksTheChosenSlots(string menu, string owner, string vet)
        {
            Ui.Run(() => {
                using (new Reader("usb", PORT, "--fdxb", FDXB, "--phones", BOTH_PHONES)) {
                    using (App app = new App()) {
                        app.Click(menu);
                        Assert.Equal(new[] { READY }, app.Messages);
                    }
                    using (App app = new App()) {
                        Assert.Equal(owner, app.Phone0);
                        Assert.Equal(vet, app.Phone1);
                    }
                }
            });
        }

        [Fact]
        public void BackThenDataPushedByTheReader_ReadsTheChipAgain()
        {
            Ui.Run(() => {
                using (new Reader("usb", PORT, "--fdxb", FDXB, "--phones", BOTH_PHONES))
                using (App app = new App()) {
                    // butCancel returns to the read prompt and empties both boxes.
                    app.Click("butCancel");
                    Assert.False(app.WriteState);
                    Assert.Equal("", app.Phone0);
                    Assert.Equal("", app.Phone1);

                    // Calling the serial data handler directly, with a null sender and null
                    // arguments, acts as data pushed by the reader; after a pump the chip is read
                    // again and the write screen returns.
                    app.Form.port_OnReceiveData(null, null);
                    Ui.Pump(300);
                    Assert.True(app.WriteState);
                    Assert.Equal(OWNER, app.Phone0);
                    Assert.Equal(VET, app.Phone1);
                }
            });
        }

        [Fact]
        public void FrameEscaping_ChipBytesEqualToTheFrameMarkerReachTheReader()
        {
            Ui.Run(() => {
                // Both identifiers contain 0xFE, the frame marker the test name refers to; a write
                // and then a fresh read at start show that the frame reached the reader and came
                // back intact.
                using (new Reader("usb", PORT, "--fdxb", "FE01FE00FEFE0102", "--uid", "FEFEFEFE")) {
                    using (App app = new App()) {
                        app.Get<TextBox>("phone0_box").Text = OWNER;
                        app.Click("write_both");
                        Assert.Equal(new[] { READY }, app.Messages);
                    }
                    using (App app = new App()) {
                        Assert.Equal(OWNER, app.Phone0);
                    }
                }
            });
        }
    }
}
