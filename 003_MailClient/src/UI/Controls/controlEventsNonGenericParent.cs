using MailClient.Storage.Application.Event;

namespace MailClient.UI.Controls
{
    /// <summary>
    /// Event's generic list parent which generic parameters requirements couldn't be added due to auto generated code (see <see cref="ControlRecurrencePatternEndDate"/>)
    /// </summary>
    public class controlEventsNonGenericParent : controlCategorizableItemList<EventItem>
    {
        /// <summary>
        /// Parameterless, so the list closed over EventItem can be created without naming generic
        /// arguments.
        /// </summary>
        public controlEventsNonGenericParent()
        {
        }
    }
}
