using Xilium.CefGlue;

namespace MailClient.Common.UI.Controls.CefWebBrowserEx;

/// <summary>
/// The document of a browser frame went through a stage of its life (DocumentChangeType).
/// </summary>
public class DocumentChangeEventArgs : EventArgs
{
	public DocumentChangeType ChangeType { get; }

	public CefFrame Frame { get; }

	public DocumentChangeEventArgs(DocumentChangeType changeType, CefFrame frame)
	{
		ChangeType = changeType;
		Frame = frame;
	}
}
