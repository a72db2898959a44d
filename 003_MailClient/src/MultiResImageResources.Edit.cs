using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the edit icon. It is created lazily on the first read of Edit.
        /// </summary>
#if false
        private static ImageList _edit;
#endif

        public static ImageList Edit
        {
            get
            {
                // The set is built only while the field is null. Afterwards the same list is
                // returned to every caller.
                if (_edit == null)
                {
                    _edit = new ImageList();
                    // All seven sizes from 16 to 128 are registered, each paired with its own size
                    // value.
                    _edit.AddImage(() => Resources_MultiResImages.Edit_128, ImageListSize.Size128);
                    _edit.AddImage(() => Resources_MultiResImages.Edit_16, ImageListSize.Size16);
                    _edit.AddImage(() => Resources_MultiResImages.Edit_20, ImageListSize.Size20);
                    _edit.AddImage(() => Resources_MultiResImages.Edit_24, ImageListSize.Size24);
                    _edit.AddImage(() => Resources_MultiResImages.Edit_32, ImageListSize.Size32);
                    _edit.AddImage(() => Resources_MultiResImages.Edit_48, ImageListSize.Size48);
                    _edit.AddImage(() => Resources_MultiResImages.Edit_64, ImageListSize.Size64);
                }
                return _edit;
            }
        }
    }
}
