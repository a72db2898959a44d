/*
 * Builds a context-menu description from WebKit's element dictionary and the frame it was opened
 * in. Addresses, image, editability and selection are read first, then the type flags and allowed
 * edit commands are derived from them. Only X and Y can change afterwards.
 */
using Foundation;
using WebKit;

namespace Xilium.CefGlue;

/// <summary>
/// What a context menu was opened on, read from WebKit's element description.
/// </summary>
public sealed class CefContextMenuParams
{
	internal CefContextMenuParams(WebView sender, CefFrame frame, NSDictionary element)
	{
		LinkUrl = UrlOf(element, "WebElementLinkURL");
		SourceUrl = UrlOf(element, "WebElementImageURL");
		HasImageContents = element?[(NSString)"WebElementImage"] != null;
		IsEditable = BoolOf(element, "WebElementIsContentEditableKey") || (sender?.Editable ?? false);
		bool selected = BoolOf(element, "WebElementIsSelected");
		FrameUrl = frame?.Url ?? string.Empty;
		// Without a browser or main frame, the page address is the frame's own.
		PageUrl = frame?.Browser?.GetMainFrame()?.Url ?? FrameUrl;
		// Script asks the page for the selection only when the element reports one; otherwise the
		// text stays empty, and Copy, Cut, Delete and the Selection flag stay off.
		SelectionText = selected ? frame?.ExecuteJavaScriptEx("window.getSelection().toString()") ?? string.Empty : string.Empty;
		// Image is the only media kind detected here.
		MediaType = string.IsNullOrEmpty(SourceUrl) && !HasImageContents ? CefContextMenuMediaType.None : CefContextMenuMediaType.Image;

		var type = CefContextMenuTypeFlags.Page;
		if (frame != null && !frame.IsMain)
			type |= CefContextMenuTypeFlags.Frame;
		if (!string.IsNullOrEmpty(LinkUrl))
			type |= CefContextMenuTypeFlags.Link;
		if (MediaType != CefContextMenuMediaType.None)
			type |= CefContextMenuTypeFlags.Media;
		if (SelectionText.Length > 0)
			type |= CefContextMenuTypeFlags.Selection;
		if (IsEditable)
			type |= CefContextMenuTypeFlags.Editable;
		ContextMenuType = type;

		// Select-all is always offered. Example: an editable field with selected text gets
		// SelectAll, Copy, Paste, Cut and Delete; a page with nothing selected gets only
		// SelectAll.
		var edit = CefContextMenuEditState.CanSelectAll;
		if (SelectionText.Length > 0)
			edit |= CefContextMenuEditState.CanCopy;
		if (IsEditable)
		{
			edit |= CefContextMenuEditState.CanPaste;
			if (SelectionText.Length > 0)
				edit |= CefContextMenuEditState.CanCut | CefContextMenuEditState.CanDelete;
		}
		EditState = edit;
	}

	private static string UrlOf(NSDictionary element, string key) => element?[(NSString)key] is NSUrl url ? (string)url.AbsoluteString ?? string.Empty : string.Empty;

	private static bool BoolOf(NSDictionary element, string key) => element?[(NSString)key] is NSNumber n && n.BoolValue;

	public int X { get; set; }
	public int Y { get; set; }
	public CefContextMenuTypeFlags ContextMenuType { get; }
	public string LinkUrl { get; }
	public string SourceUrl { get; }
	public bool HasImageContents { get; }
	public string PageUrl { get; }
	public string FrameUrl { get; }
	public CefContextMenuMediaType MediaType { get; }
	public string SelectionText { get; }
	public bool IsEditable { get; }
	public CefContextMenuEditState EditState { get; }
}
