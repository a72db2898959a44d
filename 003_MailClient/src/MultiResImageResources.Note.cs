using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the note icon. It is filled on the first read of Note and shared by every
        /// caller after that.
        /// </summary>
#if false
        private static ImageList _note;
#endif

        public static ImageList Note
        {
            get
            {
                // The list is built once. Later reads skip this block and return the existing
                // instance.
                if (_note == null)
                {
                    _note = new ImageList();
                    // All seven sizes from 16 to 128 are registered, each paired with its own size
                    // value.
                    _note.AddImage(() => Resources_MultiResImages.Note_128, ImageListSize.Size128);
                    _note.AddImage(() => Resources_MultiResImages.Note_16, ImageListSize.Size16);
                    _note.AddImage(() => Resources_MultiResImages.Note_20, ImageListSize.Size20);
                    _note.AddImage(() => Resources_MultiResImages.Note_24, ImageListSize.Size24);
                    _note.AddImage(() => Resources_MultiResImages.Note_32, ImageListSize.Size32);
                    _note.AddImage(() => Resources_MultiResImages.Note_48, ImageListSize.Size48);
                    _note.AddImage(() => Resources_MultiResImages.Note_64, ImageListSize.Size64);
                }
                return _note;
            }
        }
    }
}
