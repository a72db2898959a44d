using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Accounts;
using MailClient.Schedule.Recurrence;
using MailClient.Schedule.Recurrence.WeekDay;

namespace MailClient.UI.Controls;

/// <summary>
/// Chooses how an event or a task recurs: not at all, daily, every weekday, weekly, monthly or
/// yearly from its start, or the rule the item already had (shown as a custom entry).
/// </summary>
public class ComboRecurrence : ComboBox
{
	private enum Kind
	{
		None,
		Daily,
		Weekdays,
		Weekly,
		Monthly,
		Yearly,
		Custom,
	}

	private sealed class RecurrenceItem
	{
		public RecurrenceItem(Kind kind, string text, RecurrenceRule? rule = null)
		{
			Kind = kind;
			Text = text;
			Rule = rule;
		}

		public Kind Kind { get; }

		public string Text { get; }

		public RecurrenceRule? Rule { get; }

		public override string ToString() => Text;
	}

	private static readonly DayOfWeek[] weekdays = { DayOfWeek.Monday, DayOfWeek.Tuesday, DayOfWeek.Wednesday, DayOfWeek.Thursday, DayOfWeek.Friday };

	private bool loading;
	private bool readOnly;
	private DateTime start = DateTime.Today;
	private DateTime end = DateTime.Today.AddHours(1);

	public ComboRecurrence()
	{
		DropDownStyle = ComboBoxStyle.DropDownList;
		FillItems(null);
	}

	/// <summary>
	/// The account of the item (its server decides which rules it can store).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public IAccount? Account { get; set; }

	/// <summary>
	/// Whether the user changed the recurrence since it was loaded (or since this was reset).
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public bool Changed { get; set; }

	/// <summary>
	/// The recurrence cannot be changed.
	/// </summary>
	[DefaultValue(false)]
	public bool ReadOnly
	{
		get => readOnly;
		set
		{
			readOnly = value;
			Enabled = !value;
		}
	}

	/// <summary>
	/// The start of the item; the rules recur from it.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public DateTime Start
	{
		get => start;
		set => start = value;
	}

	/// <summary>
	/// The end of the item.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public DateTime End
	{
		get => end;
		set => end = value;
	}

	/// <summary>
	/// Shows the recurrence of an item (null or a rule with no frequency: not recurring).
	/// </summary>
	public void LoadData(RecurrenceRule? rule, TimeZoneInfo? timeZone)
	{
		loading = true;
		try
		{
			FillItems(rule);
			Kind kind = rule == null || rule.Frequency == RecurrenceFrequency.None ? Kind.None : MatchKind(rule);
			SelectedItem = Items.OfType<RecurrenceItem>().First(i => i.Kind == kind);
		}
		finally
		{
			loading = false;
		}
		Changed = false;
	}

	/// <summary>
	/// The rule of the current choice (with no frequency when the item does not recur).
	/// </summary>
	[Browsable(false)]
	public RecurrenceRule PreviewRule
	{
		get
		{
			var item = SelectedItem as RecurrenceItem;
			var rule = new RecurrenceRule { RecurrenceStart = start, RecurrenceDuration = end > start ? end - start : TimeSpan.Zero };
			switch (item?.Kind ?? Kind.None)
			{
				case Kind.Daily:
					rule.Frequency = RecurrenceFrequency.Daily;
					break;
				case Kind.Weekdays:
					rule.Frequency = RecurrenceFrequency.Weekly;
					foreach (DayOfWeek day in weekdays)
						rule.ByDay.Add(new WeekDayNum(day));
					break;
				case Kind.Weekly:
					rule.Frequency = RecurrenceFrequency.Weekly;
					rule.ByDay.Add(new WeekDayNum(start.DayOfWeek));
					break;
				case Kind.Monthly:
					rule.Frequency = RecurrenceFrequency.Monthly;
					rule.ByMonthDay.Add(start.Day);
					break;
				case Kind.Yearly:
					rule.Frequency = RecurrenceFrequency.Yearly;
					rule.ByMonth.Add(start.Month);
					rule.ByMonthDay.Add(start.Day);
					break;
				case Kind.Custom:
					CopyRule(item!.Rule!, rule);
					rule.RecurrenceStart = start;
					rule.RecurrenceDuration = end > start ? end - start : TimeSpan.Zero;
					break;
			}
			return rule;
		}
	}

	/// <summary>
	/// Checks the chosen recurrence (its end must not be before the start of the item); shows the
	/// problem when asked to.
	/// </summary>
	public bool CheckRecurrenceFields(bool showMessage)
	{
		RecurrenceRule rule = PreviewRule;
		if (rule.Frequency != RecurrenceFrequency.None && rule.Until != DateTime.MaxValue && rule.Until < start.Date)
		{
			if (showMessage)
				MailClient.Common.UI.MessageBox.Show(FindForm(), "The recurrence ends before the item starts.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			Focus();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Writes the chosen recurrence into the rule of the item.
	/// </summary>
	public void SaveRecurrenceRule(RecurrenceRule target, TimeZoneInfo? timeZone)
	{
		if (target == null)
			return;
		CopyRule(PreviewRule, target);
		target.TimeZone = timeZone;
	}

	protected override void OnSelectionChangeCommitted(EventArgs e)
	{
		if (!loading)
			Changed = true;
		base.OnSelectionChangeCommitted(e);
	}

	private void FillItems(RecurrenceRule? loaded)
	{
		Items.Clear();
		Items.Add(new RecurrenceItem(Kind.None, MailClient.Resources.UI.Controls_base.NotRecurring));
		Items.Add(new RecurrenceItem(Kind.Daily, MailClient.Resources.UI.Schedule.Imip_base.Daily));
		Items.Add(new RecurrenceItem(Kind.Weekdays, "Every weekday"));
		Items.Add(new RecurrenceItem(Kind.Weekly, MailClient.Resources.UI.Schedule.Imip_base.Weekly));
		Items.Add(new RecurrenceItem(Kind.Monthly, MailClient.Resources.UI.Schedule.Imip_base.Monthly));
		Items.Add(new RecurrenceItem(Kind.Yearly, MailClient.Resources.UI.Schedule.Imip_base.Yearly));
		if (loaded != null && loaded.Frequency != RecurrenceFrequency.None && MatchKind(loaded) == Kind.Custom)
			Items.Add(new RecurrenceItem(Kind.Custom, MailClient.Resources.UI.Forms.Custom + ": " + loaded, loaded));
		SelectedIndex = 0;
	}

	/// <summary>
	/// The preset that the rule is, or Custom.
	/// </summary>
	private Kind MatchKind(RecurrenceRule rule)
	{
		if (rule.Interval != 1 || rule.Count != 0 || rule.Until != DateTime.MaxValue || rule.BySetPos.Count > 0)
			return Kind.Custom;
		switch (rule.Frequency)
		{
			case RecurrenceFrequency.Daily when rule.ByDay.Count == 0 && rule.ByMonthDay.Count == 0 && rule.ByMonth.Count == 0:
				return Kind.Daily;
			case RecurrenceFrequency.Weekly when rule.ByMonthDay.Count == 0 && rule.ByMonth.Count == 0:
				if (rule.ByDay.Count == 5 && weekdays.All(d => rule.ByDay.Any(b => b.Day == d && b.OrderWeek == 0)))
					return Kind.Weekdays;
				if (rule.ByDay.Count == 0 || (rule.ByDay.Count == 1 && rule.ByDay[0].Day == start.DayOfWeek && rule.ByDay[0].OrderWeek == 0))
					return Kind.Weekly;
				return Kind.Custom;
			case RecurrenceFrequency.Monthly when rule.ByDay.Count == 0 && rule.ByMonth.Count == 0:
				return rule.ByMonthDay.Count == 0 || (rule.ByMonthDay.Count == 1 && rule.ByMonthDay[0] == start.Day) ? Kind.Monthly : Kind.Custom;
			case RecurrenceFrequency.Yearly when rule.ByDay.Count == 0:
				return (rule.ByMonth.Count == 0 || (rule.ByMonth.Count == 1 && rule.ByMonth[0] == start.Month))
					&& (rule.ByMonthDay.Count == 0 || (rule.ByMonthDay.Count == 1 && rule.ByMonthDay[0] == start.Day)) ? Kind.Yearly : Kind.Custom;
			default:
				return Kind.Custom;
		}
	}

	private static void CopyRule(RecurrenceRule source, RecurrenceRule target)
	{
		target.Frequency = source.Frequency;
		target.Interval = source.Interval;
		target.Count = source.Count;
		target.Until = source.Until;
		target.WeekStart = source.WeekStart;
		target.RecurrenceStart = source.RecurrenceStart;
		target.RecurrenceDuration = source.RecurrenceDuration;
		target.ByDay.Clear();
		target.ByDay.AddRange(source.ByDay);
		target.ByMonthDay.Clear();
		target.ByMonthDay.AddRange(source.ByMonthDay);
		target.ByMonth.Clear();
		target.ByMonth.AddRange(source.ByMonth);
		target.BySetPos.Clear();
		target.BySetPos.AddRange(source.BySetPos);
	}
}
