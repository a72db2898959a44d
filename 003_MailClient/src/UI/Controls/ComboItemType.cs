/*
 * Separates the all-accounts combo entry from entries for single accounts.
 */
namespace MailClient.UI.Controls;

public enum ComboItemType
{
    AllAccountsItem,
    AccountItem
}
