/*
 * A generic class with two type parameters and no members.
 */
namespace MailClient.UI.Controls.MainViewControls.Calendar;

public class Item<T1, T2>
{
}
