using System.ComponentModel;
using System.Windows.Forms;

namespace MailClient.UI.Controls.WizardControls;

/// <summary>
/// An expandable box of the account wizard with a list of options (kinds of accounts); double
/// clicking an option (or pressing Enter on it) chooses it.
/// </summary>
public class ControlExpandablePanelOptions : ControlExpandablePanel
{
	private readonly ListBox listOptions;

	public ControlExpandablePanelOptions()
	{
		listOptions = new ListBox
		{
			Name = nameof(listOptions),
			Dock = DockStyle.Fill,
			BorderStyle = BorderStyle.None,
			IntegralHeight = false,
		};
		listOptions.DoubleClick += (s, e) =>
		{
			if (listOptions.SelectedItem != null)
				OnOptionDoubleClicked(EventArgs.Empty);
		};
		listOptions.KeyDown += (s, e) =>
		{
			if (e.KeyCode == Keys.Enter && listOptions.SelectedItem != null)
			{
				OnOptionDoubleClicked(EventArgs.Empty);
				e.Handled = true;
			}
		};
		Controls.Add(listOptions);
	}

	/// <summary>
	/// An option was chosen (double clicked); SelectedOption is the chosen option.
	/// </summary>
	public event EventHandler? OptionDoubleClicked;

	/// <summary>
	/// The options of the box.
	/// </summary>
	[Browsable(false)]
	public ListBox.ObjectCollection Options => listOptions.Items;

	/// <summary>
	/// The selected option, or null.
	/// </summary>
	[Browsable(false)]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
	public object? SelectedOption
	{
		get => listOptions.SelectedItem;
		set => listOptions.SelectedItem = value;
	}

	protected virtual void OnOptionDoubleClicked(EventArgs e)
	{
		OptionDoubleClicked?.Invoke(this, e);
	}

	public override System.Drawing.Size GetPreferredSize(System.Drawing.Size proposedSize)
	{
		System.Drawing.Size size = base.GetPreferredSize(proposedSize);
		if (Expanded)
			size.Height = Math.Max(size.Height, Padding.Top + Padding.Bottom + Math.Max(1, listOptions.Items.Count) * listOptions.ItemHeight + 4);
		return size;
	}
}
