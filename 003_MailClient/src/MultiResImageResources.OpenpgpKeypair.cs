using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the keypair icon. It is filled on the first read of Keypair.
        /// </summary>
#if false
        private static ImageList _keypair;
#endif

        public static ImageList Keypair
        {
            get
            {
                // The list is built only while the field is null. After that every caller receives
                // the same instance.
                if (_keypair == null)
                {
                    _keypair = new ImageList();
                    // All seven sizes from 16 to 128 are registered. Each image is passed as a
                    // delegate rather than read immediately.
                    _keypair.AddImage(() => Resources_MultiResImages.Keypair_128, ImageListSize.Size128);
                    _keypair.AddImage(() => Resources_MultiResImages.Keypair_16, ImageListSize.Size16);
                    _keypair.AddImage(() => Resources_MultiResImages.Keypair_20, ImageListSize.Size20);
                    _keypair.AddImage(() => Resources_MultiResImages.Keypair_24, ImageListSize.Size24);
                    _keypair.AddImage(() => Resources_MultiResImages.Keypair_32, ImageListSize.Size32);
                    _keypair.AddImage(() => Resources_MultiResImages.Keypair_48, ImageListSize.Size48);
                    _keypair.AddImage(() => Resources_MultiResImages.Keypair_64, ImageListSize.Size64);
                }
                return _keypair;
            }
        }
    }
}
