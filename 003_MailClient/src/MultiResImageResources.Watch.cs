using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the filled watch icon. It is created lazily on the first read of
        /// WatchFilled.
        /// </summary>
#if false
        private static ImageList _watch_filled;
#endif

        public static ImageList WatchFilled
        {
            get
            {
                // The first get builds and stores the list. Later gets hand back the stored
                // instance.
                if (_watch_filled == null)
                {
                    _watch_filled = new ImageList();
                    // These resource names begin in lower case and must match the generated
                    // properties exactly. All seven sizes from 16 to 128 are provided.
                    _watch_filled.AddImage(() => Resources_MultiResImages.watch_filled_128, ImageListSize.Size128);
                    _watch_filled.AddImage(() => Resources_MultiResImages.watch_filled_16, ImageListSize.Size16);
                    _watch_filled.AddImage(() => Resources_MultiResImages.watch_filled_20, ImageListSize.Size20);
                    _watch_filled.AddImage(() => Resources_MultiResImages.watch_filled_24, ImageListSize.Size24);
                    _watch_filled.AddImage(() => Resources_MultiResImages.watch_filled_32, ImageListSize.Size32);
                    _watch_filled.AddImage(() => Resources_MultiResImages.watch_filled_48, ImageListSize.Size48);
                    _watch_filled.AddImage(() => Resources_MultiResImages.watch_filled_64, ImageListSize.Size64);
                }

                return _watch_filled;
            }
        }
    }
}
