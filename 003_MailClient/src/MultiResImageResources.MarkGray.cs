using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the gray mark icon. It is filled on the first read of MarkGray.
        /// </summary>
#if false
        private static ImageList _mark_gray;
#endif

        public static ImageList MarkGray
        {
            get
            {
                // The first get creates the list. Later gets return the same instance without
                // touching the resources again.
                if (_mark_gray == null)
                {
                    _mark_gray = new ImageList();
                    // All seven sizes from 16 to 128 are registered. The lambdas defer reading
                    // each resource until they are invoked.
                    _mark_gray.AddImage(() => Resources_MultiResImages.Mark_gray_128, ImageListSize.Size128);
                    _mark_gray.AddImage(() => Resources_MultiResImages.Mark_gray_16, ImageListSize.Size16);
                    _mark_gray.AddImage(() => Resources_MultiResImages.Mark_gray_20, ImageListSize.Size20);
                    _mark_gray.AddImage(() => Resources_MultiResImages.Mark_gray_24, ImageListSize.Size24);
                    _mark_gray.AddImage(() => Resources_MultiResImages.Mark_gray_32, ImageListSize.Size32);
                    _mark_gray.AddImage(() => Resources_MultiResImages.Mark_gray_48, ImageListSize.Size48);
                    _mark_gray.AddImage(() => Resources_MultiResImages.Mark_gray_64, ImageListSize.Size64);
                }
                return _mark_gray;
            }
        }
    }
}
