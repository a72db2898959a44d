/*
 * Specializes the card list provider for ControlItemCardsWithImage. The root overrides the factory
 * so that every card it creates is an ImageWithTagAutomationProvider. That card provider answers
 * one property id with the item's Text and passes the rest to CardAutomationProvider.
 */
using System.Runtime.InteropServices;

namespace MailClient.UI.Controls.Automation
{
    public class ControlItemCardsWithImageAutomationProvider : ControlItemCardsAutomationProvider<ControlItemCardsWithImage.ImageWithTag>
    {
        public ControlItemCardsWithImageAutomationProvider(ControlItemCardsWithImage owner) : base(owner)
        {
        }

        protected override CardAutomationProvider<ControlItemCardsWithImage.ImageWithTag> CreateCardAutomationProvider(ControlItemCardsWithImage.ImageWithTag item, int idCounter)
        {
            return new ImageWithTagAutomationProvider(this, item, idCounter);
        }
    }

    public class ImageWithTagAutomationProvider : CardAutomationProvider<ControlItemCardsWithImage.ImageWithTag>
    {
        /// <summary>
        /// Kept here because the base class's item field is private; it holds the same object that
        /// is passed to the base constructor.
        /// </summary>
        private readonly ControlItemCardsWithImage.ImageWithTag item;

        [return: MarshalAs(UnmanagedType.IUnknown)]
        public override object GetPropertyValue(int propertyId)
        {
            if (propertyId == 30005)
            {
                return item.Text;
            }

            return base.GetPropertyValue(propertyId);
        }

		public ImageWithTagAutomationProvider(ControlItemCardsWithImageAutomationProvider root, ControlItemCardsWithImage.ImageWithTag item, int id) : base(root, item, id)
        {
            this.item = item;
        }

    }
}
