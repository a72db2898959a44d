/*
 * Base for views that render as HTML. Subclasses write body markup and CSS into two writers and
 * answer two format flags.
 */
using System.Collections.Generic;
using System.IO;

namespace MailClient.Printing;

public abstract class BrowserPrintView<T> : PrintView<T>, IBrowserPrintView
{
    public virtual void ComposePrintMessage(StreamWriter bodyWriter, StreamWriter styleWriter) { }
    public abstract bool PlainText();
    public abstract bool NoLinks();

    public BrowserPrintView() { }
    public BrowserPrintView(List<T> values) : base(values) { }
}
