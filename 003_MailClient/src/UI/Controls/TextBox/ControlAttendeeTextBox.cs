using System.ComponentModel;
using System.Windows.Forms;
using Message = System.Windows.Forms.Message;
using MailClient.Accounts;
using MailClient.Mail;
using MailClient.Schedule.Attendee;

namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// The box where attendees of an event or a task are typed: the addresses typed are turned into
/// attendees (when the box is left, on Enter, or when the form asks) and reported by
/// <see cref="AttendeesAdded"/>; what is not an address stays in the box.
/// </summary>
public class ControlAttendeeTextBox : MailClient.Common.UI.Controls.ControlTextBox.ControlTextBox
{
	/// <summary>An attendee added through the box, with the item (contact) it was picked from, if any.</summary>
	public class AttendeeInfo
	{
		public AttendeeInfo(Attendee attendee)
			: this(attendee, null)
		{
		}

		public AttendeeInfo(Attendee attendee, object? item)
		{
			Attendee = attendee;
			Item = item;
		}

		public Attendee Attendee { get; }

		/// <summary>The contact (or other item) the attendee was picked from; null for a typed address.</summary>
		public object? Item { get; }
	}

	/// <summary>Attendees were added through the box.</summary>
	public class AttendeesAddedEventArgs : EventArgs
	{
		public AttendeesAddedEventArgs(IReadOnlyList<AttendeeInfo> attendees)
		{
			Attendees = attendees;
		}

		public IReadOnlyList<AttendeeInfo> Attendees { get; }
	}

	/// <summary>Raised with the attendees made from the typed addresses.</summary>
	public event EventHandler<AttendeesAddedEventArgs>? AttendeesAdded;

	/// <summary>Whether the context menu is left out when the right click falls in the padding of the box.</summary>
	[DefaultValue(false)]
	public bool DontShowContextMenuIfMouseOutOfPadding { get; set; }

	/// <summary>Whether a distribution list picked from the suggestions adds its members.</summary>
	[DefaultValue(false)]
	public bool ExpandDistributionListAfterSuggestionSelected { get; set; }

	/// <summary>Which addresses the suggestions offer.</summary>
	[DefaultValue(AddressType.Any)]
	public AddressType LookupAddressType { get; set; }

	/// <summary>Whether the online status of the people is shown with them.</summary>
	[DefaultValue(true)]
	public bool ShowOnlineStatuses { get; set; } = true;

	/// <summary>
	/// Turns the addresses typed in the box into attendees and reports them; entries that are not
	/// addresses stay in the box.
	/// </summary>
	public void ConvertTextIntoAttendees()
	{
		var added = new List<AttendeeInfo>();
		var rest = new List<string>();
		foreach (string entry in Text.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries))
		{
			string typed = entry.Trim();
			if (typed.Length == 0)
				continue;
			if (MailAddressCollection.TryParseFromDisplay(typed, out var addresses) && addresses.Count > 0)
			{
				foreach (var address in addresses)
				{
					var attendee = new Attendee(address.Name, new Uri("mailto:" + address.Address),
						new AttendeeType(StandardAttendeeType.Individual),
						new AttendeeRole(StandardAttendeeRole.RequestParticipant),
						new AttendeePartStatus(StandardAttendeePartStatus.NeedsAction),
						true, Array.Empty<Uri>(), Array.Empty<Uri>(), null, 0, DateTime.MinValue);
					added.Add(new AttendeeInfo(attendee));
				}
			}
			else
			{
				rest.Add(typed);
			}
		}

		Text = string.Join(", ", rest);
		if (added.Count > 0)
			AttendeesAdded?.Invoke(this, new AttendeesAddedEventArgs(added));
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Enter && e.Modifiers == Keys.None && Text.Trim().Length > 0)
		{
			ConvertTextIntoAttendees();
			e.Handled = e.SuppressKeyPress = true;
			return;
		}
		base.OnKeyDown(e);
	}

	protected override void OnLeave(EventArgs e)
	{
		base.OnLeave(e);
		if (Text.Trim().Length > 0)
			ConvertTextIntoAttendees();
	}

	protected override void WndProc(ref Message m)
	{
		const int WM_CONTEXTMENU = 0x007B;
		if (m.Msg == WM_CONTEXTMENU && DontShowContextMenuIfMouseOutOfPadding && m.LParam.ToInt64() != -1)
		{
			long lParam = m.LParam.ToInt64();
			var screen = new System.Drawing.Point((short)(lParam & 0xFFFF), (short)((lParam >> 16) & 0xFFFF));
			var location = PointToClient(screen);
			var inner = ClientRectangle;
			inner = new System.Drawing.Rectangle(inner.Left + Padding.Left, inner.Top + Padding.Top, Math.Max(0, inner.Width - Padding.Horizontal), Math.Max(0, inner.Height - Padding.Vertical));
			if (!inner.Contains(location))
				return;
		}
		base.WndProc(ref m);
	}
}
