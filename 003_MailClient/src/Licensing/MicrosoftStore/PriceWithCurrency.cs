/*
 * Price amount with its currency code and recurrence period; strings default to empty.
 */
namespace MailClient.Licensing.MicrosoftStore
{
    public class PriceWithCurrency
    {
        public decimal  Price { get; set; }

        public string CodeCurrency { get; set; } = string.Empty;

        public string RecurrencePeriod { get; set; } = string.Empty;
    }
}
