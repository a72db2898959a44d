using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the offline icon. It remains null until Offline is first read.
        /// </summary>
#if false
        private static ImageList _offline;
#endif

        public static ImageList Offline
        {
            get
            {
                // The first get builds and stores the list. Every later get returns the stored
                // instance without touching the resources again.
                if (_offline == null)
                {
                    _offline = new ImageList();
                    // The lambdas defer access to each resource property. The 128 entry is listed
                    // first, as in most sets.
                    _offline.AddImage(() => Resources_MultiResImages.Offline_128, ImageListSize.Size128);
                    _offline.AddImage(() => Resources_MultiResImages.Offline_16, ImageListSize.Size16);
                    _offline.AddImage(() => Resources_MultiResImages.Offline_20, ImageListSize.Size20);
                    _offline.AddImage(() => Resources_MultiResImages.Offline_24, ImageListSize.Size24);
                    _offline.AddImage(() => Resources_MultiResImages.Offline_32, ImageListSize.Size32);
                    _offline.AddImage(() => Resources_MultiResImages.Offline_48, ImageListSize.Size48);
                    _offline.AddImage(() => Resources_MultiResImages.Offline_64, ImageListSize.Size64);
                }
                return _offline;
            }
        }
    }
}
