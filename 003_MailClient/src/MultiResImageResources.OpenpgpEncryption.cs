using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the encryption icon. It remains null until Encryption is first read.
        /// </summary>
#if false
        private static ImageList _encryption;
#endif

        public static ImageList Encryption
        {
            get
            {
                // The first get builds the list. Later reads reuse it.
                if (_encryption == null)
                {
                    _encryption = new ImageList();
                    _encryption.AddImage(() => Resources_MultiResImages.Encryption_128, ImageListSize.Size128);
                    _encryption.AddImage(() => Resources_MultiResImages.Encryption_32, ImageListSize.Size32);
                    _encryption.AddImage(() => Resources_MultiResImages.Encryption_48, ImageListSize.Size48);
                    _encryption.AddImage(() => Resources_MultiResImages.Encryption_64, ImageListSize.Size64);
                    // The 16, 20 and 24 sizes come after 64 here, unlike most sets. Each call
                    // pairs its image with an explicit size, so the order of these lines does not
                    // change which size an image belongs to.
                    _encryption.AddImage(() => Resources_MultiResImages.Encryption_16, ImageListSize.Size16);
                    _encryption.AddImage(() => Resources_MultiResImages.Encryption_20, ImageListSize.Size20);
                    _encryption.AddImage(() => Resources_MultiResImages.Encryption_24, ImageListSize.Size24);
                }
                return _encryption;
            }
        }
    }
}
