using MailClient.Common.UI.Controls;
using MailClient.IM;

namespace MailClient.UI.Controls.RightSpine;

/// <summary>
/// Small helper class with useful methods for display of controls, icons etc.
/// </summary>
internal static class Extensions
{
    /// <summary>
    /// Modifies the <paramref name="item"/> to act appropriately as a button giving the choice of an
    /// online <paramref name="status"/> including image.
    /// </summary>
    public static void AssignImages(this ToolStripMenuItemEx item, OnlineStatus status, bool enableTemplate)
    {
        // The template flag is set before the image list is assigned, so the images are handled
        // with the chosen template setting from the start.
        item.CanUseImageAsTemplate = enableTemplate;
        item.ImageList = OnlineStatusManager.GetOnlineStatusImageList(status);
    }
}
