using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the don't-encrypt icon. It stays null until DontEncrypt is first read.
        /// </summary>
#if false
        private static ImageList _dont_encrypt;
#endif

        public static ImageList DontEncrypt
        {
            get
            {
                // The list is built on the first get and then reused.
                if (_dont_encrypt == null)
                {
                    _dont_encrypt = new ImageList();
                    // Only four sizes are registered: 128, 32, 48 and 64. This set has no 16, 20
                    // or 24 entry.
                    _dont_encrypt.AddImage(() => Resources_MultiResImages.Dont_encrypt_128, ImageListSize.Size128);
                    _dont_encrypt.AddImage(() => Resources_MultiResImages.Dont_encrypt_32, ImageListSize.Size32);
                    _dont_encrypt.AddImage(() => Resources_MultiResImages.Dont_encrypt_48, ImageListSize.Size48);
                    _dont_encrypt.AddImage(() => Resources_MultiResImages.Dont_encrypt_64, ImageListSize.Size64);
                }
                return _dont_encrypt;
            }
        }
    }
}
