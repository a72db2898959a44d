/*
 * Lets an items view report whether its selected items were ever snoozed.
 */
namespace MailClient.UI.Controls.MainViewControls
{
    internal interface IItemsViewControlWithSnooze
    {
        bool SelectedItemsEverSnoozed();
    }
}
