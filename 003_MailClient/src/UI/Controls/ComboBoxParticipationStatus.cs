/*
 * Shows four attendee answers and maps the selected index straight to the statuses array, so the
 * order of the items and of that array must stay the same. The Status property converts between
 * the selection and the enum, and GetText supplies the text of each entry.
 */
using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Schedule.Attendee;

namespace MailClient.UI.Controls;

/// <summary>
/// A drop-down list of the answers of an attendee to an invitation.
/// </summary>
public class ComboBoxParticipationStatus : ComboBox
{
	private static readonly StandardAttendeePartStatus[] statuses =
	{
		StandardAttendeePartStatus.NeedsAction,
		StandardAttendeePartStatus.Accepted,
		StandardAttendeePartStatus.Tentative,
		StandardAttendeePartStatus.Declined,
	};

	public ComboBoxParticipationStatus()
	{
		DropDownStyle = ComboBoxStyle.DropDownList;
		foreach (StandardAttendeePartStatus status in statuses)
			Items.Add(GetText(status));
		// Starts on the first entry, NeedsAction, so a new box always has an answer selected.
		SelectedIndex = 0;
	}

	/// <summary>
	/// The selected answer.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public StandardAttendeePartStatus Status
	{
		// With no selection the box still reports NeedsAction instead of failing on index -1.
		get => SelectedIndex >= 0 ? statuses[SelectedIndex] : StandardAttendeePartStatus.NeedsAction;
		set
		{
			int index = Array.IndexOf(statuses, value);
			// A status missing from the array, such as one of the other enum members, selects the
			// first entry.
			SelectedIndex = index >= 0 ? index : 0;
		}
	}

	private static string GetText(StandardAttendeePartStatus status)
	{
		switch (status)
		{
			case StandardAttendeePartStatus.Accepted:
				return MailClient.Resources.UI.Schedule.Imip_base.Accepted;
			case StandardAttendeePartStatus.Declined:
				return MailClient.Resources.UI.Schedule.Imip_base.Declined;
			case StandardAttendeePartStatus.Tentative:
				return "Tentative";
			default:
				return "Not answered";
		}
	}
}
