using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the phone-outline icon. It is filled on the first read of PhoneOutline.
        /// </summary>
#if false
        private static ImageList _phone_outline;
#endif

        public static ImageList PhoneOutline
        {
            get
            {
                // The list is built once. Every later read returns that same instance instead of
                // creating another.
                if (_phone_outline == null)
                {
                    _phone_outline = new ImageList();
                    // All seven sizes from 16 to 128 are registered. Each image is passed as a
                    // delegate, so no resource is read while the list is assembled.
                    _phone_outline.AddImage(() => Resources_MultiResImages.Phone_outline_128, ImageListSize.Size128);
                    _phone_outline.AddImage(() => Resources_MultiResImages.Phone_outline_16, ImageListSize.Size16);
                    _phone_outline.AddImage(() => Resources_MultiResImages.Phone_outline_20, ImageListSize.Size20);
                    _phone_outline.AddImage(() => Resources_MultiResImages.Phone_outline_24, ImageListSize.Size24);
                    _phone_outline.AddImage(() => Resources_MultiResImages.Phone_outline_32, ImageListSize.Size32);
                    _phone_outline.AddImage(() => Resources_MultiResImages.Phone_outline_48, ImageListSize.Size48);
                    _phone_outline.AddImage(() => Resources_MultiResImages.Phone_outline_64, ImageListSize.Size64);
                }
                return _phone_outline;
            }
        }
    }
}
