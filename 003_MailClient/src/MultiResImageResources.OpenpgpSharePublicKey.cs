using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the share-public-key icon. It stays null until SharePublicKey is first
        /// read.
        /// </summary>
#if false
        private static ImageList _share_public_key;
#endif

        public static ImageList SharePublicKey
        {
            get
            {
                // The list is built once and then shared by all callers.
                if (_share_public_key == null)
                {
                    _share_public_key = new ImageList();
                    // Only 128, 32, 48 and 64 are registered. No entry below 32 exists in this
                    // set.
                    _share_public_key.AddImage(() => Resources_MultiResImages.Share_public_key_128, ImageListSize.Size128);
                    _share_public_key.AddImage(() => Resources_MultiResImages.Share_public_key_32, ImageListSize.Size32);
                    _share_public_key.AddImage(() => Resources_MultiResImages.Share_public_key_48, ImageListSize.Size48);
                    _share_public_key.AddImage(() => Resources_MultiResImages.Share_public_key_64, ImageListSize.Size64);
                }
                return _share_public_key;
            }
        }
    }
}
