using Xilium.CefGlue;

namespace MailClient.UI.Controls.ControlMessageDetail;

/// <summary>
/// Where the context menu of the message view was opened: the link, image and selection under
/// the mouse and what can be done with the selection.
/// </summary>
public class ContextMenuParams
{
	public string? LinkUrl { get; set; }

	/// <summary>The link as written in the page.</summary>
	public string? UnfilteredLinkUrl { get; set; }

	/// <summary>The address of the image under the mouse.</summary>
	public string? SourceUrl { get; set; }

	public bool HasImageContents { get; set; }

	/// <summary>The address of the frame (the message) the menu was opened in.</summary>
	public string? FrameUrl { get; set; }

	public string? SelectionText { get; set; }

	public EditStateFlags EditState { get; set; }

	public static implicit operator ContextMenuParams(CefContextMenuParams parameters) => new ContextMenuParams
	{
		LinkUrl = parameters.LinkUrl,
		UnfilteredLinkUrl = parameters.LinkUrl,
		SourceUrl = parameters.SourceUrl,
		HasImageContents = parameters.HasImageContents,
		FrameUrl = parameters.FrameUrl,
		SelectionText = parameters.SelectionText,
		EditState = (EditStateFlags)(int)parameters.EditState,
	};

	/// <summary>
	/// The menu opened over the headers of a conversation from a page reply: no link, image or
	/// selection.
	/// </summary>
	public static implicit operator ContextMenuParams(CefProcessMessage message) => new ContextMenuParams();
}
