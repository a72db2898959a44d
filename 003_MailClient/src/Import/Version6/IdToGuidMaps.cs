/*
 * Keeps three separate IdToGuidMap instances, for accounts, signatures and templates, each exposed
 * through a getter-only property.
 */
namespace MailClient.Import.Version6
{
    internal class IdToGuidMaps
    {
        public IdToGuidMap Accounts
        {
            get
            {
                return accounts;
            }
        }

        /// <summary>
        /// The field is set only here and never reassigned, so every caller of Accounts gets this
        /// same map object.
        /// </summary>
        private IdToGuidMap accounts = new IdToGuidMap();

        public IdToGuidMap Signatures
        {
            get
            {
                return signatures;
            }
        }

        private IdToGuidMap signatures = new IdToGuidMap();

        public IdToGuidMap Templates
        {
            get
            {
                return templates;
            }
        }

        private IdToGuidMap templates = new IdToGuidMap();
    }
}
