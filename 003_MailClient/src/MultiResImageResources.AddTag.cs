using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the add-tag icon. It stays null until AddTag is first read.
        /// </summary>
#if false
        private static ImageList _add_tag;
#endif

        public static ImageList AddTag
        {
            get
            {
                // The set is built once, on the first get, and then shared by every caller.
                if (_add_tag == null)
                {
                    _add_tag = new ImageList();
                    // The lower-case resource names must match the generated properties exactly.
                    // All seven sizes are registered, each with its own size value.
                    _add_tag.AddImage(() => Resources_MultiResImages.add_tag_128, ImageListSize.Size128);
                    _add_tag.AddImage(() => Resources_MultiResImages.add_tag_16, ImageListSize.Size16);
                    _add_tag.AddImage(() => Resources_MultiResImages.add_tag_20, ImageListSize.Size20);
                    _add_tag.AddImage(() => Resources_MultiResImages.add_tag_24, ImageListSize.Size24);
                    _add_tag.AddImage(() => Resources_MultiResImages.add_tag_32, ImageListSize.Size32);
                    _add_tag.AddImage(() => Resources_MultiResImages.add_tag_48, ImageListSize.Size48);
                    _add_tag.AddImage(() => Resources_MultiResImages.add_tag_64, ImageListSize.Size64);
                }

                return _add_tag;
            }
        }
    }
}
