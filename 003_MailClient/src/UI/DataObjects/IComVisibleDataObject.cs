/*
 * Gives COM a data-transfer interface with the same overloads as WinForms IDataObject. Data can be
 * fetched, checked for presence and stored by format string, by Type, or with no format given.
 * Available formats can also be listed. The autoConvert variants take a flag for format
 * conversion.
 */
using System;
using System.Runtime.InteropServices;

namespace MailClient.UI.DataObjects
{
    [ComVisible(true)]
    public interface IComVisibleDataObject
    {
        object GetData(string format, bool autoConvert);

        object GetData(string format);

        object GetData(Type format);

        bool GetDataPresent(string format, bool autoConvert);

        bool GetDataPresent(string format);

        bool GetDataPresent(Type format);

        string[] GetFormats(bool autoConvert);

        string[] GetFormats();

        void SetData(string format, bool autoConvert, object data);

        void SetData(string format, object data);

        void SetData(Type format, object data);

        void SetData(object data);
    }
}
