using System;
using System.Drawing;
using System.Windows.Forms;
using tFxPet2.Properties;

namespace tFxPet2
{
    /// <summary>
    /// Uploads the reader application (Resources.VM14_torsavik) through comm: lock with the image
    /// length, slices of at most 64 bytes, unlock. Each command is answered by 0x80 | command; any
    /// other answer, or none, stops the upload. Each step's message is written into the window,
    /// which closes itself when done. res is 0 only after a full upload.
    /// </summary>
    public class ApplicationLoader : Form
    {
        public RTComm comm;
        public int res = 1;

        private const int SLICE_LEN = 64;
        private const byte CMD_LOCK = 0x05;
        private const byte CMD_SLICE = 0x06;
        private const byte CMD_UNLOCK = 0x07;

        private TextBox messages = new TextBox();

        public ApplicationLoader()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(420, 160);
            messages.Multiline = true;
            messages.ReadOnly = true;
            messages.Dock = DockStyle.Fill;
            Controls.Add(messages);
            Shown += new EventHandler(ApplicationLoader_Shown);
        }

        private void ApplicationLoader_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            write(Lang.APPLOADER_SENDING_APPLICATION);
            if (!comm.m_port.IsOpen) comm.openSameInstance(comm.m_port.PortName);
            comm.m_port.ReadTimeout = 2500;
            res = send_application(Resources.VM14_torsavik);
            Cursor = Cursors.Default;
            Close();
        }

        private int send_application(byte[] image)
        {
            if (!send(new byte[] { CMD_LOCK, (byte)(image.Length >> 8), (byte)image.Length })) {
                write(Lang.APPLOADER_ERROR_LOCK);
                return 1;
            }
            write(Lang.APPLOADER_READER_LOCKED);
            for (int offset = 0; offset < image.Length; offset += SLICE_LEN) {
                int len = Math.Min(SLICE_LEN, image.Length - offset);
                byte[] cmd = new byte[3 + len];
                cmd[0] = CMD_SLICE;
                cmd[1] = (byte)(offset >> 8);
                cmd[2] = (byte)offset;
                Array.Copy(image, offset, cmd, 3, len);
                if (!send(cmd)) {
                    write(Lang.APPLOADER_ERROR_SLICE);
                    return 1;
                }
            }
            if (!send(new byte[] { CMD_UNLOCK })) return 1;
            write(Lang.APPLOADER_READER_UNLOCKED);
            write(Lang.APPLOADER_SUCCESS);
            return 0;
        }

        /// <summary>Sends one command and tells whether the reader answered 0x80 | command.</summary>
        private bool send(byte[] cmd)
        {
            comm.send_raw_command(cmd);
            try {
                return comm.ReadByte() == (0x80 | cmd[0]);
            } catch (Exception) {
                return false;
            }
        }

        private void write(int message)
        {
            messages.AppendText(Lang.get(message).Replace("\n", Environment.NewLine));
            messages.Refresh();
        }
    }
}
