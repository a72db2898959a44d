/*
 * Keeps a decimal percentage in a field and keeps it in step with the box. Picking an entry sets
 * the value from its index, setting Value clamps it and selects a matching entry or shows it as
 * text, and validation parses whatever was typed back into Value.
 */
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace MailClient.UI.Controls;

/// <summary>
/// A percentage (0 to 100) chosen from steps of 25 % or, when editable, typed in.
/// </summary>
public class ComboBoxPercentage : ComboBox
{
	private decimal value;

	public ComboBoxPercentage()
	{
		Items.AddRange(new object[] { "0 %", "25 %", "50 %", "75 %", "100 %" });
		DropDownStyle = ComboBoxStyle.DropDownList;
		SelectedIndex = 0;
	}

	/// <summary>
	/// Whether a value can be typed in.
	/// </summary>
	[DefaultValue(false)]
	public bool Editable
	{
		get => DropDownStyle == ComboBoxStyle.DropDown;
		set
		{
			DropDownStyle = value ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
			Text = Format(this.value);
		}
	}

	/// <summary>
	/// The percentage, from 0 to 100.
	/// </summary>
	[DefaultValue(typeof(decimal), "0")]
	public decimal Value
	{
		get => value;
		set
		{
			// Clamps to 0..100, so 150 becomes 100 and -5 becomes 0.
			this.value = Math.Max(0, Math.Min(100, value));
			// Matches by formatted text, so the steps must be written exactly as Format writes
			// them.
			int index = Items.IndexOf(Format(this.value));
			if (index >= 0)
				SelectedIndex = index;
			else
				Text = Format(this.value);
		}
	}

	/// <summary>
	/// Rounds to a whole number in the current culture, so 37.6 is shown as "38 %".
	/// </summary>
	private static string Format(decimal percent) => percent.ToString("0", CultureInfo.CurrentCulture) + " %";

	protected override void OnSelectedIndexChanged(EventArgs e)
	{
		if (SelectedIndex >= 0)
			value = SelectedIndex * 25;
		base.OnSelectedIndexChanged(e);
	}

	protected override void OnValidating(CancelEventArgs e)
	{
		base.OnValidating(e);
		// Dropping the sign lets both "60 %" and "60" parse as 60.
		string text = Text.Replace("%", string.Empty).Trim();
		// Text that does not parse is put back to the stored value.
		if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal typed))
			Value = typed;
		else
			Text = Format(value);
	}
}
