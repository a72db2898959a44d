using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the badge icon. It is created lazily on the first read of Badge.
        /// </summary>
#if false
        private static ImageList _badge;
#endif

        public static ImageList Badge
        {
            get
            {
                // The set is built only while the field is still null. Afterwards the same list is
                // handed to every caller.
                if (_badge == null)
                {
                    _badge = new ImageList();
                    // All seven sizes are registered here, from 16 to 128.
                    _badge.AddImage(() => Resources_MultiResImages.Badge_128, ImageListSize.Size128);
                    _badge.AddImage(() => Resources_MultiResImages.Badge_16, ImageListSize.Size16);
                    _badge.AddImage(() => Resources_MultiResImages.Badge_20, ImageListSize.Size20);
                    _badge.AddImage(() => Resources_MultiResImages.Badge_24, ImageListSize.Size24);
                    _badge.AddImage(() => Resources_MultiResImages.Badge_32, ImageListSize.Size32);
                    _badge.AddImage(() => Resources_MultiResImages.Badge_48, ImageListSize.Size48);
                    _badge.AddImage(() => Resources_MultiResImages.Badge_64, ImageListSize.Size64);
                }
                return _badge;
            }
        }
    }
}
