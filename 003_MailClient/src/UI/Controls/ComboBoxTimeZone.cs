using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// A drop-down list of the time zones of the system; zones of items that the system does not
/// know can be added.
/// </summary>
public class ComboBoxTimeZone : ComboBox
{
	public ComboBoxTimeZone()
	{
		DropDownStyle = ComboBoxStyle.DropDownList;
		foreach (TimeZoneInfo zone in TimeZoneInfo.GetSystemTimeZones())
			Items.Add(new ZoneItem(zone));
	}

	/// <summary>
	/// Adds the zone to the list unless it is already there.
	/// </summary>
	public void AddTimeZone(TimeZoneInfo? timeZone)
	{
		if (timeZone == null || FindItem(timeZone) != null)
			return;
		Items.Add(new ZoneItem(timeZone));
	}

	/// <summary>
	/// The selected zone (null when none is selected); setting a zone missing in the list adds it.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public TimeZoneInfo? SelectedTimeZone
	{
		get => (SelectedItem as ZoneItem)?.Zone;
		set
		{
			if (value == null)
			{
				SelectedIndex = -1;
				return;
			}
			AddTimeZone(value);
			SelectedItem = FindItem(value);
		}
	}

	private ZoneItem? FindItem(TimeZoneInfo timeZone)
	{
		return Items.OfType<ZoneItem>().FirstOrDefault(i => i.Zone.Id == timeZone.Id);
	}

	private sealed class ZoneItem
	{
		public ZoneItem(TimeZoneInfo zone)
		{
			Zone = zone;
		}

		public TimeZoneInfo Zone { get; }

		public override string ToString() => Zone.DisplayName;
	}
}
