namespace MailClient.Common.UI.Controls.ControlToolStrip;

public enum ControlToolStripItemVisibility
{
	Hidden,
	Normal,
}
