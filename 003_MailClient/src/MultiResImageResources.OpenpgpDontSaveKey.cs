using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the don't-save-key icon. It is created on the first read of DontSaveKey.
        /// </summary>
#if false
        private static ImageList _dont_save_key;
#endif

        public static ImageList DontSaveKey
        {
            get
            {
                // The first get fills the field. Every later get returns that same list.
                if (_dont_save_key == null)
                {
                    _dont_save_key = new ImageList();
                    // Only 128, 32, 48 and 64 are provided. The 16, 20 and 24 sizes are absent
                    // from this set.
                    _dont_save_key.AddImage(() => Resources_MultiResImages.Dont_save_key_128, ImageListSize.Size128);
                    _dont_save_key.AddImage(() => Resources_MultiResImages.Dont_save_key_32, ImageListSize.Size32);
                    _dont_save_key.AddImage(() => Resources_MultiResImages.Dont_save_key_48, ImageListSize.Size48);
                    _dont_save_key.AddImage(() => Resources_MultiResImages.Dont_save_key_64, ImageListSize.Size64);
                }
                return _dont_save_key;
            }
        }
    }
}
