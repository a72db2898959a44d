/*
 * Declares a visitor base that receives a DOM document.
 */
namespace Xilium.CefGlue
{
    public abstract class CefDomVisitor
    {
        protected abstract void Visit(CefDomDocument document);
    }
}
