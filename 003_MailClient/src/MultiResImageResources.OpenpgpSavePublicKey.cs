using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the save-public-key icon. It is created lazily on the first read of
        /// SavePublicKey.
        /// </summary>
#if false
        private static ImageList _save_public_key;
#endif

        public static ImageList SavePublicKey
        {
            get
            {
                // The first get builds and stores the list. Every later get returns the stored one
                // without rebuilding it.
                if (_save_public_key == null)
                {
                    _save_public_key = new ImageList();
                    // The full range of seven sizes is provided here, unlike SharePublicKey and
                    // the don't-variants, which stop at 32.
                    _save_public_key.AddImage(() => Resources_MultiResImages.Save_public_key_128, ImageListSize.Size128);
                    _save_public_key.AddImage(() => Resources_MultiResImages.Save_public_key_16, ImageListSize.Size16);
                    _save_public_key.AddImage(() => Resources_MultiResImages.Save_public_key_20, ImageListSize.Size20);
                    _save_public_key.AddImage(() => Resources_MultiResImages.Save_public_key_24, ImageListSize.Size24);
                    _save_public_key.AddImage(() => Resources_MultiResImages.Save_public_key_32, ImageListSize.Size32);
                    _save_public_key.AddImage(() => Resources_MultiResImages.Save_public_key_48, ImageListSize.Size48);
                    _save_public_key.AddImage(() => Resources_MultiResImages.Save_public_key_64, ImageListSize.Size64);
                }
                return _save_public_key;
            }
        }
    }
}
