using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// The time before an item at which its reminder fires: none, at the start, or a number of
/// minutes, hours, days or weeks before. When editable, a time can be typed in ("20 minutes").
/// </summary>
public class ComboBoxReminderAdvance : ComboBox
{
	/// <summary>
	/// The advance of an item without a reminder.
	/// </summary>
	public static readonly TimeSpan NoAdvance = new TimeSpan(-1);

	internal static readonly TimeSpan[] advances =
	{
		TimeSpan.FromMinutes(5), TimeSpan.FromMinutes(10), TimeSpan.FromMinutes(15), TimeSpan.FromMinutes(30),
		TimeSpan.FromHours(1), TimeSpan.FromHours(2), TimeSpan.FromHours(12), TimeSpan.FromDays(1),
		TimeSpan.FromDays(2), TimeSpan.FromDays(7),
	};

	private bool showNoAdvance;
	private bool showAtStartup;
	private TimeSpan selectedAdvance = TimeSpan.FromMinutes(15);
	private bool updating;

	public ComboBoxReminderAdvance()
	{
		DropDownStyle = ComboBoxStyle.DropDownList;
		FillItems();
	}

	/// <summary>
	/// Raised when the user typed a (valid or not) time into the box.
	/// </summary>
	public event EventHandler? EditedTextChanged;

	/// <summary>
	/// Offers "no reminder".
	/// </summary>
	[DefaultValue(false)]
	public bool ShowNoAdvance
	{
		get => showNoAdvance;
		set
		{
			showNoAdvance = value;
			FillItems();
		}
	}

	/// <summary>
	/// Offers a reminder at the start of the item.
	/// </summary>
	[DefaultValue(false)]
	public bool ShowAtStartup
	{
		get => showAtStartup;
		set
		{
			showAtStartup = value;
			FillItems();
		}
	}

	/// <summary>
	/// Whether a time can be typed in.
	/// </summary>
	[DefaultValue(false)]
	public bool Editable
	{
		get => DropDownStyle == ComboBoxStyle.DropDown;
		set
		{
			DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			SelectAdvance();
		}
	}

	/// <summary>
	/// The selected advance; NoAdvance (a negative time) for no reminder.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public TimeSpan SelectedAdvance
	{
		get
		{
			if (Editable && SelectedIndex < 0 && TryParse(Text, out TimeSpan typed))
				return typed;
			return selectedAdvance;
		}
		set
		{
			selectedAdvance = value < TimeSpan.Zero ? NoAdvance : value;
			SelectAdvance();
		}
	}

	private void FillItems()
	{
		updating = true;
		try
		{
			Items.Clear();
			if (showNoAdvance)
				Items.Add(new AdvanceItem(NoAdvance));
			if (showAtStartup)
				Items.Add(new AdvanceItem(TimeSpan.Zero));
			foreach (TimeSpan advance in advances)
				Items.Add(new AdvanceItem(advance));
		}
		finally
		{
			updating = false;
		}
		SelectAdvance();
	}

	private void SelectAdvance()
	{
		updating = true;
		try
		{
			AdvanceItem? item = Items.OfType<AdvanceItem>().FirstOrDefault(i => i.Advance == selectedAdvance);
			if (item == null && (selectedAdvance >= TimeSpan.Zero))
			{
				item = new AdvanceItem(selectedAdvance);
				int index = 0;
				while (index < Items.Count && ((AdvanceItem)Items[index]).Advance < selectedAdvance)
					index++;
				Items.Insert(index, item);
			}
			if (item != null)
				SelectedItem = item;
			else
				SelectedIndex = -1;
		}
		finally
		{
			updating = false;
		}
	}

	protected override void OnSelectedIndexChanged(EventArgs e)
	{
		if (!updating && SelectedItem is AdvanceItem item)
			selectedAdvance = item.Advance;
		base.OnSelectedIndexChanged(e);
	}

	protected override void OnTextChanged(EventArgs e)
	{
		base.OnTextChanged(e);
		if (!updating && Editable && SelectedIndex < 0)
		{
			if (TryParse(Text, out TimeSpan typed))
				selectedAdvance = typed;
			EditedTextChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	protected override void OnValidating(CancelEventArgs e)
	{
		base.OnValidating(e);
		if (Editable && SelectedIndex < 0)
			SelectAdvance();
	}

	/// <summary>
	/// Reads a typed time: a number and a unit (minutes by default).
	/// </summary>
	private static bool TryParse(string text, out TimeSpan advance)
	{
		advance = TimeSpan.Zero;
		Match match = Regex.Match(text ?? string.Empty, @"^\s*(\d+(?:[.,]\d+)?)\s*(\p{L}*)");
		if (!match.Success || !double.TryParse(match.Groups[1].Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out double number))
			return false;
		string unit = match.Groups[2].Value.ToLowerInvariant();
		if (unit.StartsWith("w"))
			advance = TimeSpan.FromDays(number * 7);
		else if (unit.StartsWith("d"))
			advance = TimeSpan.FromDays(number);
		else if (unit.StartsWith("h"))
			advance = TimeSpan.FromHours(number);
		else
			advance = TimeSpan.FromMinutes(number);
		return true;
	}

	internal static string FormatAdvance(TimeSpan advance)
	{
		if (advance < TimeSpan.Zero)
			return MailClient.Resources.UI.Controls_base.NoReminder;
		if (advance == TimeSpan.Zero)
			return "At start";
		if (advance.TotalDays >= 7 && advance.TotalDays % 7 == 0)
			return Plural((int)(advance.TotalDays / 7), "week");
		if (advance.TotalDays >= 1 && advance.TotalHours % 24 == 0)
			return Plural((int)advance.TotalDays, "day");
		if (advance.TotalHours >= 1 && advance.TotalMinutes % 60 == 0)
			return Plural((int)advance.TotalHours, "hour");
		return Plural((int)advance.TotalMinutes, "minute");
	}

	private static string Plural(int count, string unit) => count + " " + unit + (count == 1 ? string.Empty : "s");

	private sealed class AdvanceItem
	{
		public AdvanceItem(TimeSpan advance)
		{
			Advance = advance;
		}

		public TimeSpan Advance { get; }

		public override string ToString() => FormatAdvance(Advance);
	}
}
