/*
 * A draggable region whose readonly fields leave it with empty bounds and always draggable.
 */
namespace Xilium.CefGlue;

public sealed class CefDraggableRegion
{
    public CefRectangle Bounds => _bounds;
    public bool Draggable => _draggable;

    private readonly CefRectangle _bounds = CefRectangle.Empty;
    private readonly bool _draggable = true;
}
