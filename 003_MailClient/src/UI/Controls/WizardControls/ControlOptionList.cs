namespace MailClient.UI.Controls.WizardControls;

/// <summary>
/// The cards of the wizard to choose from (the program to migrate from, ...): an image with a
/// caption each.
/// </summary>
public class ControlOptionList : ControlItemCardsWithImage
{
}
