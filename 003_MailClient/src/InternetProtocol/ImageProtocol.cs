using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using MailClient;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.ImageList;
using MailClient.Resources;
using MailClient.Streams;
using MailClient.UI;
using Xilium.CefGlue;
using MailClient.Properties;
using ImageResources = MailClient.UI.ImageResources;
using Image = System.Drawing.Image;

namespace InternetProtocol
{
    public sealed class ImageProtocol : BaseProtocol
    {
        private string? contentType;

        private static readonly Dictionary<string, ImageList> standardImageLists;
        private static readonly Dictionary<string, Image> standardImages;
        private static readonly Dictionary<string, ImageList> imageLists;
        private static readonly Dictionary<string, Image> images;
        private static readonly object imagesLock;
        private readonly SynchronizationContext context;

        [SuppressMessage("ReSharper", "StringLiteralTypo")]
        static ImageProtocol()
        {
            // The runtime dictionaries compare keys case-insensitively. The standard dictionaries
            // below use the default comparer, so their keys are case-sensitive.
            imageLists = new Dictionary<string, ImageList>(StringComparer.InvariantCultureIgnoreCase);
            images = new Dictionary<string, Image>(StringComparer.InvariantCultureIgnoreCase);
            imagesLock = new object();
            standardImageLists = new Dictionary<string, ImageList>
            {
                { "arrow_down", ImageResources.ArrowDown },
                { "warning", MultiResImageResources.ErrorOutline },
                { "info", MultiResImageResources.Info },
                { "sign", MultiResImageResources.Sign },
                { "encrypt", MultiResImageResources.Encrypt },
                { "dots", ImageResources.Dots },
                { "reply", MultiResImageResources.ReplyConv },
                { "translate", MultiResImageResources.Translate },
                { "attachment", MultiResImageResources.Attachment },
                { "flag", MultiResImageResources.Flag },
                { "important", MultiResImageResources.Importance },
                { "key", MultiResImageResources.Password },
                { "bright_state", MultiResImageResources.BrightState },
                { "night_state", MultiResImageResources.NightState },
                { "tracking_pixel", MultiResImageResources.TrackingPixel },
                { "note", MultiResImageResources.Note },
                { "up", MultiResImageResources.Uploading },
                { "move_mail", MultiResImageResources.MoveMail }
            };
            standardImages = new Dictionary<string, Image>
            {
                { "resize_up", Resources.resize_up },
                { "resize_down", Resources.resize_down }
            };
        }

        public ImageProtocol(SynchronizationContext context)
        {
            this.context = context;
        }


        public static string GetImageUrl(string key, Size size, bool inverted = false)
        {
            if (inverted)
            {
                key += "_inverted";
            }

            try
            {
                return $"img://{Uri.EscapeDataString(key)}?width={size.Width}&height={size.Height}";
            }
            catch (UriFormatException ex)
            {
                ex.Data["key_base64"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(key));
                Program.ErrorReporterFactory.Create().ReportException(ex);
            }

            return "img://";
        }

        public static void AddImage(string key, Image image)
        {
            lock (imagesLock)
            {
                images[key] = image;
            }
        }

        public static void AddImageList(string key, ImageList imageList)
        {
            lock (imagesLock)
            {
                imageLists[key] = imageList;
            }
        }

        public static Image? GetImage(string key)
        {
            lock (imagesLock)
            {
                return images.TryGetValue(key, out Image? image) ? image : null;
            }
        }

        public static ImageList? GetImageList(string key)
        {
            lock (imagesLock)
            {
                return imageLists.TryGetValue(key, out ImageList? imageList) ? imageList : null;
            }
        }

        /// <summary>
        /// The lock is reentrant, so the nested locks in RemoveImageIfExists and AddImage are taken
        /// by the same thread. Removing first also drops any ImageList under the same key.
        /// Otherwise ProcessRequest would keep preferring that list over the new image.
        /// </summary>
        public static void AddOrReplaceImage(string key, Image image)
        {
            lock (imagesLock)
            {
                RemoveImageIfExists(key);
                AddImage(key, image);
            }
        }

        /// <summary>
        /// Checks standard and runtime entries alike, but the standard ones only match with exact
        /// case.
        /// </summary>
        public static bool ContainsKey(string key, bool inverted = false)
        {
            if (inverted)
            {
                key += "_inverted";
            }

            lock (imagesLock)
            {
                return standardImageLists.ContainsKey(key) || standardImages.ContainsKey(key) || imageLists.ContainsKey(key) || images.ContainsKey(key);
            }
        }

        /// <summary>
        /// Touches only the runtime dictionaries. Standard entries cannot be removed.
        /// </summary>
        public static void RemoveImageIfExists(string key)
        {
            lock (imagesLock)
            {
                imageLists.Remove(key);
                images.Remove(key);
            }
        }

        /// <summary>
        /// Matching keys are copied with ToList before removal, because a dictionary cannot be
        /// changed while it is being enumerated.
        /// </summary>
        public static void RemoveImages(string keyPrefix)
        {
            lock (imagesLock)
            {
                foreach (KeyValuePair<string, ImageList> imageListKeyPair in imageLists.Where(i => i.Key.StartsWith(keyPrefix)).ToList())
                {
                    imageLists.Remove(imageListKeyPair.Key);
                }
                foreach (KeyValuePair<string, Image> imageKeyPair in images.Where(i => i.Key.StartsWith(keyPrefix)).ToList())
                {
                    images.Remove(imageKeyPair.Key);
                }
            }
        }

        public static string GetKeyFromUrl(ReadOnlySpan<char> url, bool trimInverted = false)
        {
            if (url.StartsWith("img://".AsSpan()))
            {
                url = url.Slice(6);
                ReadOnlySpan<char> key = url;
                int queryIndex = url.IndexOf('?');
                // A '?' at position zero is not treated as a query, so the whole remainder stays
                // in the key.
                if (queryIndex > 0)
                {
                    key = url.Slice(0, queryIndex);
                }

                if (trimInverted && key.EndsWith("_inverted".AsSpan()))
                {
                    key = key.Slice(0, key.Length - "_inverted".Length);
                }

                return Uri.UnescapeDataString(key.TrimEnd('/').ToString());
            }

            return string.Empty;
        }

        public static Size GetSizeFromUrl(ReadOnlySpan<char> url)
        {
            if (url.StartsWith("img://".AsSpan()))
            {
                url = url.Slice(6);
                ReadOnlySpan<char> query = ReadOnlySpan<char>.Empty;

                int queryIndex = url.IndexOf('?');
                if (queryIndex > 0)
                {
                    query = url.Slice(queryIndex + 1);
                }

                Size size = Size.Empty;
                // Receives each '&'-separated segment and fills in size through the ref parameter.
                // Segments other than width= and height= are ignored.
                query.SplitVoid('&', StringSplitOptions.None, ref size, (ref Size size, ReadOnlySpan<char> s, int i, int a) =>
                {
                    if (s.StartsWith("width=".AsSpan()))
                    {
                        if (int.TryParse(s.Slice(6), out int width))
                        {
                            size.Width = width;
                        }
                    }
                    else if (s.StartsWith("height=".AsSpan()))
                    {
                        if (int.TryParse(s.Slice(7), out int height))
                        {
                            size.Height = height;
                        }
                    }
                });
                return size;
            }

            return Size.Empty;
        }

        protected override void GetResponseHeaders(CefResponse response, out long responseLength, out string? redirectUrl)
        {
            // -1 marks the length as unknown, so the body is read until the stream ends rather
            // than to a fixed size.
            responseLength = -1;
            redirectUrl = null;

            if (this.contentType is null)
            {
                return;
            }

            string contentType = this.contentType;
            // Keeps only the part before any parameters. For example, "image/png; x=y" becomes
            // "image/png".
            int index = contentType.IndexOf(';');

            if (index > 0)
            {
                contentType = contentType.Substring(0, index);
            }

            response.MimeType = contentType;
            response.Status = (int)HttpStatusCode.OK;
            response.StatusText = "OK";
        }

        protected override bool ProcessRequest(CefRequest request, CefCallback callback)
        {
            // A cancelled handler or an empty URL is declined outright, without setting
            // contentType.
            if (cancellationTokenSource.IsCancellationRequested || string.IsNullOrEmpty(request.Url))
            {
                return false;
            }

            string url = request.Url;

            if (url.StartsWith("img://"))
            {
                string key = GetKeyFromUrl(url.AsSpan());
                Size size = GetSizeFromUrl(url.AsSpan());

                // The response is always PNG, even if no image is found for the key.
                contentType = "image/png";

                // The key is read without trimming, so the suffix can be detected and recorded
                // here before it is stripped.
                bool isInverted = key.EndsWith("_inverted");
                if (isInverted)
                {
                    key = key.Substring(0, key.Length - "_inverted".Length);
                }
                ImageList? list;
                // Standard lists take precedence over runtime lists with the same key. The chosen
                // list is captured for the posted delegate.
                lock (imagesLock)
                {
                    if (!standardImageLists.TryGetValue(key, out list))
                    {
                        imageLists.TryGetValue(key, out list);
                    }
                }

                // Renders at twice the requested size, or twice 16x16 when either dimension is
                // missing or not positive.
                const int scale = 2;
                // Rendering runs asynchronously on the captured context, and the method returns
                // true right away. The request only resumes when callback.Continue runs inside the
                // delegate.
                context.Post(obj =>
                {
                    Size newSize = CommonUIUtils.Mul(size.Width > 0 && size.Height > 0 ? size : new Size(16, 16), scale);

                    Image? image;
                    // A single image is looked up only when no list matched, again checking
                    // standard entries before runtime ones.
                    if (list is not null)
                    {
                        image = list.GetSuitableImageForSize(newSize);
                    }
                    else
                    {
                        lock (imagesLock)
                        {
                            if (!standardImages.TryGetValue(key, out image))
                            {
                                images.TryGetValue(key, out image);
                            }
                        }
                    }

                    // If nothing matches, stream is left unassigned and the request still
                    // continues.
                    if (image is not null)
                    {
                        image = image.GetResolution(newSize);

                        try
                        {
                            ScatteredMemoryStream s = new ScatteredMemoryStream();
                            if (isInverted)
                            {
                                using Bitmap inverted = image.MakeInvertedImage();
                                inverted.Save(s, ImageFormat.Png);
                            }
                            else
                            {
                                image.Save(s, ImageFormat.Png);
                            }
                            // Rewinds the stream so reading starts at the first PNG byte.
                            s.Seek(0, SeekOrigin.Begin);
                            stream = s;
                        }
                        catch
                        {
                            // Any failure while encoding yields an empty body instead of leaving
                            // the request without a stream.
                            stream = Stream.Null;
                        }
                    }

                    callback.Continue();
                }, null);

                return true;
            }

            return false;
        }
    }

    public class ImageProtocolHandlerFactory : CefSchemeHandlerFactory
    {
        private readonly SynchronizationContext context;

        public ImageProtocolHandlerFactory(SynchronizationContext context)
        {
            this.context = context;
        }

        /// <summary>
        /// Each request gets its own handler, since contentType is per instance, while all handlers
        /// share the one context.
        /// </summary>
        protected override CefResourceHandler Create(CefBrowser browser, CefFrame frame, string schemeName, CefRequest request)
        {
            return new ImageProtocol(context);
        }
    }
}
