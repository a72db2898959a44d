/*
 * Value that holds an HTML image's properties: its size preset, its displayed and original pixel
 * sizes, a maximum size preset, and its source and alt text. Every value is set through the
 * constructor and exposed read-only.
 */
using System.Drawing;

namespace HtmlEditorControl
{
    /// <summary>
    /// Represents the properties of an HTML image.
    /// </summary>
    public struct HtmlImageProperty
    {
        /// <summary>
        /// In a default struct this is Small, the enum's zero value, with empty sizes and null
        /// strings.
        /// </summary>
        private ImageSize imageSize;
        private Size realSize;
        private Size originalSize;
        private string src;
        private string alt;
        private ImageSize maxImageSize;

        /// <summary>
        /// Gets the size of the HTML image.
        /// </summary>
        public ImageSize ImageSize
        {
            get { return imageSize; }
        }

        public Size RealSize
        {
            get { return realSize; }
        }

        public Size OriginalSize
        {
            get { return originalSize; }
        }

        public string Src
        {
            get { return src; }
        }

        public string Alt
        {
            get { return alt; }
        }

        public ImageSize MaxImageSize
        {
            get { return maxImageSize; }
        }

        /// <summary>
        /// Arguments come as imageSize, realSize, originalSize, maxImageSize, src, alt, so
        /// maxImageSize comes before the two strings.
        /// </summary>
        public HtmlImageProperty(ImageSize imageSize, Size realSize, Size originalSize, ImageSize maxImageSize, string src, string alt)
        {
            this.imageSize = imageSize;
            this.realSize = realSize;
            this.originalSize = originalSize;
            this.src = src;
            this.maxImageSize = maxImageSize;
            this.alt = alt;
        }
    }
}
