using System.Drawing;

namespace MailClient.Common.UI.Controls;

/// <summary>
/// Label for section headings: always drawn in the semibold (bold) variant of its font.
/// </summary>
public class SemiboldLabel : LabelEx
{
	private bool updatingFont;

	public SemiboldLabel()
	{
		ApplySemibold();
	}

	protected override void OnFontChanged(EventArgs e)
	{
		ApplySemibold();
		base.OnFontChanged(e);
	}

	protected override void OnParentFontChanged(EventArgs e)
	{
		base.OnParentFontChanged(e);
		ApplySemibold();
	}

	private void ApplySemibold()
	{
		if (updatingFont || Font.Bold)
			return;
		updatingFont = true;
		try
		{
			Font = new Font(Font, Font.Style | FontStyle.Bold);
		}
		finally
		{
			updatingFont = false;
		}
	}
}
