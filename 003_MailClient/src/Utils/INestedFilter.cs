/*
 * Declares a filter that writes its processed text to an XML writer and returns a sequence of
 * strings.
 */
using System.Collections.Generic;
using System.Xml;

namespace MailClient.Utils
{
    public interface INestedFilter
    {
        IEnumerable<string> ProcessInput(string text, XmlWriter xmlWriter);
    }
}
