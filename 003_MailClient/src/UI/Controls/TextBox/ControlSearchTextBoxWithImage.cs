/*
 * Extends the search text box with an image aligned to its left, held in a picture box added as a
 * child control.
 */
using MailClient.Common.UI.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.UI.Controls.TextBox
{
    public class ControlSearchTextBoxWithImage : ControlSearchTextBox
    {
        private PictureBoxEx pictureBox;

        /// <summary>
        /// Passes straight through to the picture box, which exists from construction on.
        /// </summary>
        public Image Image
        {
            get => pictureBox.Image;
            set => pictureBox.Image = value;
        }

        public ControlSearchTextBoxWithImage()
        {
            pictureBox = new PictureBoxEx();
            pictureBox.ImageAlign = ContentAlignment.MiddleLeft;
            pictureBox.Margin = new Padding(0, 5, 0, 5);
            pictureBox.TabStop = false;

            Controls.Add(pictureBox);
            // Index 0 puts the picture box at the top of the z-order among the children.
            Controls.SetChildIndex(pictureBox, 0);
            ContainedControl = pictureBox;
        }
    }
}
