namespace MailClient.Common.UI.Controls.ControlDataGrid.Columns.ModelTypes;

/// <summary>
/// A column drawn as a check box over a boolean property; a click or the space key toggles it.
/// The optional second binding names a boolean property that tells whether the check box can be
/// changed.
/// </summary>
public class CheckBoxBinding
{
	public CheckBoxBinding(string binding, string? enabledBinding)
	{
		Binding = binding;
		EnabledBinding = enabledBinding;
	}

	public string Binding { get; }

	public string? EnabledBinding { get; }
}
