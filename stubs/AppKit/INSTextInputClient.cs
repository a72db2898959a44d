// Stand-in for macOS AppKit's INSTextInputClient: a view that takes text input (with an IME composition in progress or not).
namespace AppKit;

public interface INSTextInputClient
{
	bool HasMarkedText { get; }
}
