/*
 * Keeps decoded avatar images in memory keyed by email address, with every access serialized on
 * one private lock. GetImage decodes the image carried by an avatar update event once per event
 * instance, then files that one Image under each of the event's emails. TryGetImage and StoreImage
 * read and add single entries. Clear drops one email's entry, and ClearCompletely empties the
 * email map but leaves the per-event table alone.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using MailClient.Collections;
using MailClient.Contact;
using MailClient.Logging;
using System.Drawing;
using MailClient.Storage;
using MailClient.Avatar;

namespace MailClient.Avatar
{
    /// <summary>
    /// Class for maintaining avatar cache
    /// </summary>
    internal class AvatarCache
    {
        private const string FileExtension = ".png";

        private readonly IDateTimeService dateTimeService;
        private readonly WeakDictionary<string, Image> cacheImages;
        private readonly TimeSpan CacheRefreshInterval = TimeSpan.FromDays(30);
        private readonly object syncLock = new object();
        /// <summary>
        /// ConditionalWeakTable ties each decoded image to the event args instance it came from.
        /// Repeated GetImage calls with the same args return the same Image, and the entry lasts
        /// only as long as that args object.
        /// </summary>
        private readonly ConditionalWeakTable<AvatarUpdatedEventArgs, Image> avatarUpdatedImages =
            new ConditionalWeakTable<AvatarUpdatedEventArgs, Image>();

        /// <summary>
        /// AvatarCache constructor
        /// </summary>
        /// <param name="dateTimeService">Source of the current date and time</param>
        public AvatarCache(IDateTimeService dateTimeService)
        {
            this.dateTimeService = dateTimeService;
            this.cacheImages = new WeakDictionary<string, Image>();
        }

        public Image GetImage(AvatarUpdatedEventArgs e)
        {
            // The lock makes lookup, decode and Add one step; otherwise two threads could decode
            // the same args, and the second ConditionalWeakTable.Add would throw for a duplicate
            // key.
            lock (this.syncLock)
            {
                if (this.avatarUpdatedImages.TryGetValue(e, out var img))
                {
                    return img;
                }

                // Decoding reads e.AvatarImage from its current position; the single resulting
                // Image is shared by all the event's emails.
                img = Image.FromStream(e.AvatarImage);

                foreach (var email in e.Emails)
                {
                    // The indexer overwrites any image already cached for that email, unlike
                    // StoreImage.
                    this.cacheImages[email] = img;
                }

                this.avatarUpdatedImages.Add(e, img);

                return img;
            }
        }

        public bool TryGetImage(string email, [NotNullWhen(true)] out Image image)
        {
            lock(this.syncLock)
            {
                return this.cacheImages.TryGetValue(email, out image);
            }
        }

        public void StoreImage(string email, Image image)
        {
            lock (this.syncLock)
            {
                // TryAdd leaves an existing entry for the email in place, so the first stored
                // image wins.
                this.cacheImages.TryAdd(email, image);
            }
        }

        public void Clear(string key)
        {
            lock (this.syncLock)
            {
                this.cacheImages.Remove(key);
            }
        }
        
        public void ClearCompletely()
        {
            lock (this.syncLock)
            {
                this.cacheImages.Clear();
            }
        }

        public class CacheItem
        {
            public CacheItem(Image image, bool needsRefresh)
            {
                Image = image;
                NeedsRefresh = needsRefresh;
            }

            public Image Image { get; }
            public bool NeedsRefresh { get; }

            public bool HasImage => Image != null;
        }

        internal class CacheCannotBeCreatedException : Exception
        {
            public CacheCannotBeCreatedException(string message, Exception inner) : base(message, inner)
            {
            }
        }
    }
}
