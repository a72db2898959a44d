/*
 * Signatures for find-next, replace-one, replace-all and search reset; each search call passes its
 * own text and a case-sensitivity flag.
 */
namespace HtmlEditorControl
{
    internal delegate void FindNextDelegate(string findText, bool matchCase);
    internal delegate void FindReplaceAllDelegate(string findText, string replaceText, bool matchCase);
    internal delegate void FindReplaceOneDelegate(string findText, string replaceText, bool matchCase);
    internal delegate void FindReplaceResetDelegate();
}
