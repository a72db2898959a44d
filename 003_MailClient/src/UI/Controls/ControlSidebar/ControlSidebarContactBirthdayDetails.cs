/*
 * Fills a detail balloon with a contact's name in bold and the birthday as a long date. SetValue
 * sets both labels, and GetPreferredSize sizes the balloon from those labels.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Contact;
using MailClient.UI.Controls.DetailControls;

namespace MailClient.UI.Controls.ControlSidebar;

/// <summary>
/// The detail balloon of a birthday in the agenda: the contact's name and the day of the birthday.
/// </summary>
public class ControlSidebarContactBirthdayDetails : ControlBalloonDetail
{
	private readonly Label labelName;
	private readonly Label labelBirthday;

	public ControlSidebarContactBirthdayDetails()
	{
		labelName = new Label { AutoSize = true, Location = new Point(8, 8) };
		labelName.Font = new Font(Font, FontStyle.Bold);
		labelBirthday = new Label { AutoSize = true, Location = new Point(8, 30) };
		Controls.Add(labelName);
		Controls.Add(labelBirthday);
		Padding = new Padding(8);
	}

	public override bool IsValueSupported(object value) => value is IContact;

	public override void SetValue(object value)
	{
		if (value is IContact contact)
		{
			labelName.Text = contact.Caption;
			// DateTime.MinValue means no known birthday and leaves the second line empty.
			labelBirthday.Text = contact.Birthday == DateTime.MinValue ? string.Empty : contact.Birthday.ToLongDateString();
		}
		// This runs after the labels are set, so the base layout and repaint see the new texts.
		base.SetValue(value);
	}

	public override Size GetPreferredSize(Size proposedSize)
	{
		int width = Math.Max(labelName.PreferredWidth, labelBirthday.PreferredWidth) + Padding.Horizontal;
		// The width is at least 160: label widths 120 and 90 plus 16 of padding give 136, so 160
		// is used.
		return new Size(Math.Max(160, width), labelBirthday.Bottom + Padding.Bottom);
	}
}
