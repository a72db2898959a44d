/*
 * Lets a container expose its inner WinForms control, typed by the constraint on T.
 */
using System.Windows.Forms;

namespace MailClient.UI.Controls
{
    internal interface IControlContainer<T>
        where T : System.Windows.Forms.Control
    {
        T ContainedControl { get; }
    }
}
