using MailClient.Common.UI.ImageList;

namespace MailClient
{
    public static partial class MultiResImageResources
    {
        /// <summary>
        /// Cached set for the user-outline icon. It is filled on the first read of UserOutline.
        /// </summary>
#if false
        private static ImageList _user_outline;
#endif

        public static ImageList UserOutline
        {
            get
            {
                // The first get creates the list. Later gets return that same instance, so callers
                // share one set.
                if (_user_outline == null)
                {
                    _user_outline = new ImageList();
                    // All seven sizes from 16 to 128 are registered. The lambdas defer reading
                    // each resource property until they are invoked.
                    _user_outline.AddImage(() => Resources_MultiResImages.User_outline_128, ImageListSize.Size128);
                    _user_outline.AddImage(() => Resources_MultiResImages.User_outline_16, ImageListSize.Size16);
                    _user_outline.AddImage(() => Resources_MultiResImages.User_outline_20, ImageListSize.Size20);
                    _user_outline.AddImage(() => Resources_MultiResImages.User_outline_24, ImageListSize.Size24);
                    _user_outline.AddImage(() => Resources_MultiResImages.User_outline_32, ImageListSize.Size32);
                    _user_outline.AddImage(() => Resources_MultiResImages.User_outline_48, ImageListSize.Size48);
                    _user_outline.AddImage(() => Resources_MultiResImages.User_outline_64, ImageListSize.Size64);
                }
                return _user_outline;
            }
        }
    }
}
