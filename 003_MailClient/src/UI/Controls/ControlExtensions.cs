using System.Windows.Forms;
using MailClient.Common.UI.Controls;
using ToolStripItem = MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem;

namespace MailClient.UI.Controls
{
	/// <summary>
	/// Provides extension methods for controls.
	/// </summary>
	public static class ControlExtensions
	{
		/// <summary>
		/// Gets the text of a ToolStripMenuItemEx instance without the mnemonic,
		/// otherwise, string.Empty.
		/// </summary>
		/// <param name="menuItem">The object to be checked against ToolStripMenuItemEx.</param>
		public static string GetToolStripMenuItemExText(this object menuItem)
		{
            // Any object that is not a ToolStripMenuItemEx, including null, gives null here and so
            // an empty string below.
            string? retVal = (menuItem as ToolStripMenuItemEx)?.Text;

            return retVal?.RemoveMnemonic() ?? string.Empty;
		}
	}
}
