namespace MailClient.Resources.UI.Controls;

public enum ControlSidebar_base
{
	AccountSettingsMenuItem,
	Date,
	TargetFolderIsNotCompatible,
}
