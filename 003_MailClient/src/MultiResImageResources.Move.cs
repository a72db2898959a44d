using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the move icon. It remains null until Move is first read.
        /// </summary>
#if false
        private static ImageList _move;
#endif

        public static ImageList Move
        {
            get
            {
                // The first get builds the list. Every later get reuses the stored instance.
                if (_move == null)
                {
                    _move = new ImageList();
                    // The resource names here begin in lower case. They must match the generated
                    // property names exactly, or this will not compile.
                    _move.AddImage(() => Resources_MultiResImages.move_128, ImageListSize.Size128);
                    _move.AddImage(() => Resources_MultiResImages.move_16, ImageListSize.Size16);
                    _move.AddImage(() => Resources_MultiResImages.move_20, ImageListSize.Size20);
                    _move.AddImage(() => Resources_MultiResImages.move_24, ImageListSize.Size24);
                    _move.AddImage(() => Resources_MultiResImages.move_32, ImageListSize.Size32);
                    _move.AddImage(() => Resources_MultiResImages.move_48, ImageListSize.Size48);
                    _move.AddImage(() => Resources_MultiResImages.move_64, ImageListSize.Size64);
                }

                return _move;
            }
        }
    }
}
