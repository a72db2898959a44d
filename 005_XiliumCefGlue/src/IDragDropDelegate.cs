using AppKit;

namespace Xilium.CefGlue;

/// <summary>
/// Handles the dragging calls a CefWebView receives as a drag destination.
/// </summary>
public interface IDragDropDelegate
{
	bool PrepareForDragOperation(CefWebView view, INSDraggingInfo sender);

	bool PerformDragOperation(CefWebView view, INSDraggingInfo sender);

	NSDragOperation DraggingEntered(CefWebView view, INSDraggingInfo sender);

	NSDragOperation DraggingUpdated(CefWebView view, INSDraggingInfo sender);

	void DraggingExited(CefWebView view, INSDraggingInfo sender);

	void DraggingEnded(CefWebView view, INSDraggingInfo sender);
}
