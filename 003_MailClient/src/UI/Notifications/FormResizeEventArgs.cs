/*
 * Carries a notification form's height before and after a resize, which the presenter turns into a
 * vertical shift of the forms stacked above it.
 */
using System;
using System.Drawing;

#nullable disable
namespace MailClient.UI.Notifications;

public class FormResizeEventArgs : EventArgs
{
	private Size oldSize;

	private Size newSize;

	public Size OldSize
	{
		get
		{
			return this.oldSize;
		}
		set
		{
			this.oldSize = value;
		}
	}

	public Size NewSize
	{
		get
		{
			return this.newSize;
		}
		set
		{
			this.newSize = value;
		}
	}

	public FormResizeEventArgs(Size oldSize, Size newSize)
    {
        this.oldSize = oldSize;
        this.newSize = newSize;
    }
}
