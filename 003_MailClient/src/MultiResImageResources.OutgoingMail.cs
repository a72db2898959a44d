using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the outgoing-mail icon. It stays null until the first read of
        /// MailOutgoing and is never reset afterwards.
        /// </summary>
#if false
        private static ImageList _mail_outgoing;
#endif

        public static ImageList MailOutgoing
        {
            get
            {
                // The null check is the only guard. The first get builds the list and every later
                // get returns that same instance.
                if (_mail_outgoing == null)
                {
                    _mail_outgoing = new ImageList();
                    // Each image is passed as a delegate, so the resource property is not read at
                    // this point.
                    _mail_outgoing.AddImage(() => Resources_MultiResImages.Mail_outgoing_128, ImageListSize.Size128);
                    _mail_outgoing.AddImage(() => Resources_MultiResImages.Mail_outgoing_16, ImageListSize.Size16);
                    _mail_outgoing.AddImage(() => Resources_MultiResImages.Mail_outgoing_20, ImageListSize.Size20);
                    _mail_outgoing.AddImage(() => Resources_MultiResImages.Mail_outgoing_24, ImageListSize.Size24);
                    _mail_outgoing.AddImage(() => Resources_MultiResImages.Mail_outgoing_32, ImageListSize.Size32);
                    _mail_outgoing.AddImage(() => Resources_MultiResImages.Mail_outgoing_48, ImageListSize.Size48);
                    _mail_outgoing.AddImage(() => Resources_MultiResImages.Mail_outgoing_64, ImageListSize.Size64);
                }
                return _mail_outgoing;
            }
        }
    }
}
