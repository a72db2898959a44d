/*
 * Builds a fixed-size, read-only dialog for a chat contact. It has the contact's stored avatar on
 * the left, a text box listing the non-empty profile fields one per line as "Key: value", and an
 * OK button that Enter and Escape both trigger to close it.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Storage.Application.Contact;

namespace MailClient.IM;

/// <summary>
/// Shows the chat profile of a contact (or of the account itself when no uin is given), read-only:
/// its picture, name, address and the fields the server returned.
/// </summary>
public class FormIMProfile : Form
{
	public FormIMProfile(IIMAccount account, ContactItem contact, string? uin)
	{
		Text = contact.Caption;
		ClientSize = new Size(420, 320);
		MinimizeBox = false;
		MaximizeBox = false;
		ShowInTaskbar = false;

		var picture = new PictureBox
		{
			Dock = DockStyle.Left,
			Width = 96,
			SizeMode = PictureBoxSizeMode.Zoom,
		};
		if (contact.Avatar is { Length: > 0 } avatar)
		{
			// The bitmap is copied out so the picture no longer depends on the stream and image,
			// which the using declarations dispose at the end of this block.
			using var stream = new MemoryStream(avatar);
			using var image = Image.FromStream(stream);
			picture.Image = new Bitmap(image);
		}

		var fields = new TextBox
		{
			Dock = DockStyle.Fill,
			Multiline = true,
			ReadOnly = true,
			ScrollBars = ScrollBars.Vertical,
			Text = string.Join(Environment.NewLine, GetFields(account, contact, uin)
				.Where(f => !string.IsNullOrEmpty(f.Value))
				.Select(f => f.Key + ": " + f.Value)),
		};

		var close = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
		close.Click += (s, e) => Close();
		AcceptButton = close;
		CancelButton = close;

		// Docking lays out the last-added control first, so the button takes the bottom, the
		// picture the left, and the text box fills what remains.
		Controls.Add(fields);
		Controls.Add(picture);
		Controls.Add(close);
	}

	static IEnumerable<KeyValuePair<string, string?>> GetFields(IIMAccount account, ContactItem contact, string? uin)
	{
		// With no uin given, the account's own id is shown.
		yield return new KeyValuePair<string, string?>("Uin", uin ?? account.UserUin);
		yield return new KeyValuePair<string, string?>("Name", contact.Name?.DisplayName);
		yield return new KeyValuePair<string, string?>("Email", contact.PrimaryEmailAddress);
		yield return new KeyValuePair<string, string?>("Organization", contact.Organization);
		yield return new KeyValuePair<string, string?>("Department", contact.Department);
		yield return new KeyValuePair<string, string?>("Title", contact.Title);
		yield return new KeyValuePair<string, string?>("Office", contact.Office);
		if (contact.Birthday != DateTime.MinValue && contact.Birthday != default)
			yield return new KeyValuePair<string, string?>("Birthday", contact.Birthday.ToShortDateString());
		yield return new KeyValuePair<string, string?>("Comment", contact.Comment);
	}
}
