using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MailClient.Schedule;

namespace MailClient.UI.Forms;

/// <summary>
/// Lists the properties of an event or a task (summary, times, unique id, organizer...).
/// </summary>
public class FormItemProperties : System.Windows.Forms.Form
{
	public FormItemProperties(IScheduleObject item)
	{
		Text = string.Format(Resources.UI.Forms.ItemPropertiesTitle, item.Summary);
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;
		ClientSize = new Size(480, 320);

		var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HeaderStyle = ColumnHeaderStyle.None };
		list.Columns.Add(string.Empty, 140);
		list.Columns.Add(string.Empty, 320);
		void Add(string name, string? value) => list.Items.Add(new ListViewItem(new[] { name, value ?? string.Empty }));
		Add(Resources.UI.Forms.PropertySummary, item.Summary);
		Add(Resources.UI.Forms.PropertyStart, item.StartLocal.ToString("F", CultureInfo.CurrentCulture));
		Add(Resources.UI.Forms.PropertyEnd, item.EndLocal.ToString("F", CultureInfo.CurrentCulture));
		if (item.Recurrence != null)
			Add(Resources.UI.Forms.PropertyRecurrence, item.Recurrence.ToString());
		if (item.OrganizerAddress != null)
			Add(Resources.UI.Forms.PropertyOrganizer, item.OrganizerAddress.OriginalString);
		Add(Resources.UI.Forms.PropertyCreated, item.Created.ToLocalTime().ToString("F", CultureInfo.CurrentCulture));
		Add(Resources.UI.Forms.PropertyModified, item.LastModified.ToLocalTime().ToString("F", CultureInfo.CurrentCulture));
		Add(Resources.UI.Forms.PropertyUid, item.Uid);
		if (item is Storage.Application.StoredItem { Folder: { } folder })
			Add(Resources.UI.Forms.PropertyFolder, folder.DisplayPath);

		var buttonClose = new Button { Text = Resources.UI.Controls_base.Ok, DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
		Controls.Add(list);
		Controls.Add(buttonClose);
		AcceptButton = buttonClose;
		CancelButton = buttonClose;
	}
}
