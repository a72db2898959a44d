using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the widgets icon. It is filled on the first read of Widgets.
        /// </summary>
#if false
        private static ImageList _widgets;
#endif

        public static ImageList Widgets
        {
            get
            {
                // Building happens once. Later reads return the cached instance.
                if (_widgets == null)
                {
                    _widgets = new ImageList();
                    _widgets.AddImage(() => Resources_MultiResImages.Widgets_128, ImageListSize.Size128);
                    // Size16 is added last here rather than second. Each call names its size
                    // explicitly, so reordering these lines keeps every image paired with the same
                    // size.
                    _widgets.AddImage(() => Resources_MultiResImages.Widgets_20, ImageListSize.Size20);
                    _widgets.AddImage(() => Resources_MultiResImages.Widgets_24, ImageListSize.Size24);
                    _widgets.AddImage(() => Resources_MultiResImages.Widgets_32, ImageListSize.Size32);
                    _widgets.AddImage(() => Resources_MultiResImages.Widgets_48, ImageListSize.Size48);
                    _widgets.AddImage(() => Resources_MultiResImages.Widgets_64, ImageListSize.Size64);
                    _widgets.AddImage(() => Resources_MultiResImages.Widgets_16, ImageListSize.Size16);
                }
                return _widgets;
            }
        }
    }
}
