using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MailClient.Common.UI.Controls.DateTimePicker;

/// <summary>
/// Date/time picker that can hold no value (shown empty), with themed border and disabled
/// colors and an optional time selector in place of the calendar.
/// </summary>
public class DateTimePicker : System.Windows.Forms.DateTimePicker, IRoundedCornersControl
{
	private bool hasValue = true;
	private bool settingEmpty;
	private DateTimePickerFormat userFormat = DateTimePickerFormat.Long;
	private string userCustomFormat;
	private bool popupTimeSelector;
	private Color disabledBackColor = SystemColors.Control;
	private Color enabledBackColor = SystemColors.Window;

	/// <summary>
	/// Whether the user may clear the value (Delete or Backspace).
	/// </summary>
	[DefaultValue(false)]
	public bool AllowEnterNullValue { get; set; }

	[DefaultValue(true)]
	public bool AllowRoundedCorners { get; set; } = true;

	[DefaultValue(BorderStyle.FixedSingle)]
	public BorderStyle BorderStyle { get; set; } = BorderStyle.FixedSingle;

	/// <summary>
	/// The background while the picker is disabled.
	/// </summary>
	public Color DisabledBackColor
	{
		get => disabledBackColor;
		set
		{
			disabledBackColor = value;
			ApplyBackColor();
		}
	}

	/// <summary>
	/// Time pickers: the time is chosen with a time selector rather than a calendar.
	/// </summary>
	[DefaultValue(false)]
	public bool PopupTimeSelector
	{
		get => popupTimeSelector;
		set
		{
			popupTimeSelector = value;
			ShowUpDown = value;
		}
	}

	/// <summary>
	/// Whether the picker holds a value (false while it is shown empty).
	/// </summary>
	[Browsable(false)]
	public bool HasValue => hasValue;

	/// <summary>
	/// The value, or null when the picker is empty. Setting null empties the picker.
	/// </summary>
	[Browsable(false)]
	public DateTime? NullableValue
	{
		get => hasValue ? Value : null;
		set
		{
			if (value is DateTime date)
			{
				SetHasValue(true);
				Value = date < MinDate ? MinDate : date > MaxDate ? MaxDate : date;
			}
			else
			{
				SetHasValue(false);
				OnValueChanged(EventArgs.Empty);
			}
		}
	}

	public new DateTimePickerFormat Format
	{
		get => userFormat;
		set
		{
			userFormat = value;
			if (hasValue)
				base.Format = value;
		}
	}

	public new string CustomFormat
	{
		get => userCustomFormat;
		set
		{
			userCustomFormat = value;
			if (hasValue)
				base.CustomFormat = value;
		}
	}

	private void SetHasValue(bool value)
	{
		if (hasValue == value)
			return;
		hasValue = value;
		settingEmpty = true;
		try
		{
			if (value)
			{
				base.Format = userFormat;
				base.CustomFormat = userCustomFormat;
			}
			else
			{
				// An empty picker shows a blank custom format.
				base.CustomFormat = " ";
				base.Format = DateTimePickerFormat.Custom;
			}
		}
		finally
		{
			settingEmpty = false;
		}
	}

	protected override void OnValueChanged(EventArgs eventargs)
	{
		// A value picked by the user fills an empty picker.
		if (!settingEmpty && !hasValue && Focused)
			SetHasValue(true);
		base.OnValueChanged(eventargs);
	}

	protected override void OnKeyDown(KeyEventArgs e)
	{
		if (AllowEnterNullValue && (e.KeyCode == Keys.Delete || e.KeyCode == Keys.Back))
		{
			NullableValue = null;
			e.Handled = true;
			return;
		}
		if (!hasValue && (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down || (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)))
			SetHasValue(true);
		base.OnKeyDown(e);
	}

	protected override void OnDropDown(EventArgs eventargs)
	{
		if (!hasValue)
			SetHasValue(true);
		base.OnDropDown(eventargs);
	}

	protected override void OnBackColorChanged(EventArgs e)
	{
		if (Enabled)
			enabledBackColor = BackColor;
		base.OnBackColorChanged(e);
	}

	protected override void OnEnabledChanged(EventArgs e)
	{
		base.OnEnabledChanged(e);
		ApplyBackColor();
	}

	private void ApplyBackColor()
	{
		Color color = Enabled ? enabledBackColor : disabledBackColor;
		if (BackColor != color)
		{
			bool enabled = Enabled;
			base.BackColor = color;
			if (enabled)
				enabledBackColor = color;
		}
	}
}
