/*
 * Caches file icons by upper-cased extension. For each new extension it builds an image list with
 * one bitmap per configured icon size, then returns the entry best suited to the requested size.
 * Dispose releases every cached list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using MailClient.Common.UI;
using MailClient.Common.UI.ImageList;
using MailClient.Logging;

namespace MailClient.UI
{
    public class IconListManager : IDisposable
    {
        private readonly IconReader.IconSize[] sizes;
        private readonly Dictionary<string, Common.UI.ImageList.ImageList> extensionList = new Dictionary<string, Common.UI.ImageList.ImageList>();

        public IconListManager(params IconReader.IconSize[] sizes)
        {
            // These sizes, in order, decide which images each new list holds; an empty set gives
            // empty lists.
            this.sizes = sizes;
        }

        public Image GetFileIcon(string filePath)
        {
            return GetFileIcon(filePath, Size.Empty);
        }

        public Image GetFileIcon(string filePath, Size size)
        {
            return GetFileIcon(filePath, size, UIUtils.GetItemType(filePath));
        }

        public Image GetFileIcon(string filePath, Size size, UIUtils.FileItemType fileType)
        {
            var pathArray = filePath.Split('.');
            // The text after the last dot, upper-cased, is the key: "a.b.txt" gives "TXT", and a
            // name with no dot uses the whole path.
            string extension = pathArray[pathArray.GetUpperBound(0)].ToUpper();
            // A hit reuses the list built for the first file with that extension, whatever path or
            // file type is passed now.
            if (extensionList.TryGetValue(extension, out Common.UI.ImageList.ImageList imageList))
            {
                return imageList.GetSuitableImageForSize(size, false);
            }

            imageList = new Common.UI.ImageList.ImageList();
            foreach (var sz in sizes)
            {
                var img = UIUtils.GetItemIcon(fileType, filePath, sz);
                var imgSize = img.Size;
                imageList.Add(new Common.UI.ImageList.ImageListItemWithBitmap
                {
                    Image = img as Bitmap ?? new Bitmap(img, imgSize.Width, imgSize.Height),
                    ImageSize = ImageListSize.CustomSize,
                    CustomImageSize = imgSize
                });
            }

            extensionList[extension] = imageList;

            return imageList.GetSuitableImageForSize(size, false);
        }

        public void Dispose()
        {
            foreach (var imageList in extensionList)
            {
                imageList.Value.Dispose();
            }

            extensionList.Clear();
        }
    }
}
