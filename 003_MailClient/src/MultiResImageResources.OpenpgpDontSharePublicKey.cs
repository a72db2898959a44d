using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the don't-share-public-key icon. It is filled lazily on the first read of
        /// DontSharePublicKey.
        /// </summary>
#if false
        private static ImageList _dont_share_public_key;
#endif

        public static ImageList DontSharePublicKey
        {
            get
            {
                // The list is built once and the stored instance is returned afterwards.
                if (_dont_share_public_key == null)
                {
                    _dont_share_public_key = new ImageList();
                    // This set registers four sizes, 128, 32, 48 and 64, and none below 32.
                    _dont_share_public_key.AddImage(() => Resources_MultiResImages.Dont_share_public_key_128, ImageListSize.Size128);
                    _dont_share_public_key.AddImage(() => Resources_MultiResImages.Dont_share_public_key_32, ImageListSize.Size32);
                    _dont_share_public_key.AddImage(() => Resources_MultiResImages.Dont_share_public_key_48, ImageListSize.Size48);
                    _dont_share_public_key.AddImage(() => Resources_MultiResImages.Dont_share_public_key_64, ImageListSize.Size64);
                }
                return _dont_share_public_key;
            }
        }
    }
}
