/*
 * Builds a fixed-size help dialog in code: a bold label with the localized read instruction, a
 * picture from the resources, and one OK button that closes it.
 */
using System.Drawing;
using System.Windows.Forms;
using tFxPet2.Properties;

namespace tFxPet2
{
    /// <summary>
    /// Help > Help: how to read a chip before writing phones, with the picture of a chip being
    /// written.
    /// </summary>
    public class formHelp : Form
    {
        public formHelp()
        {
            Text = Lang.get(Lang.MENU_HELP);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            BackColor = Color.White;
            ClientSize = new Size(420, 300);

            Label instruction = new Label();
            instruction.Text = Lang.get(Lang.labRead);
            instruction.Font = new Font("Calibri", 12F, FontStyle.Bold);
            instruction.SetBounds(10, 10, 400, 60);

            PictureBox picture = new PictureBox();
            picture.Image = Resources.grabacionChip;
            // Zoom scales the picture to fit the 400 by 180 box and keeps its proportions.
            picture.SizeMode = PictureBoxSizeMode.Zoom;
            picture.SetBounds(10, 75, 400, 180);

            Button close = new Button();
            close.Text = "OK";
            close.DialogResult = DialogResult.OK;
            close.SetBounds(335, 262, 75, 28);

            Controls.AddRange(new Control[] { instruction, picture, close });
            // The one button serves as both AcceptButton and CancelButton, so Enter and Escape
            // both close the dialog, and either way it returns DialogResult.OK.
            AcceptButton = close;
            CancelButton = close;
        }
    }
}
