using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Net.Http;
using System.Runtime.CompilerServices;
using MailClient.Contact;

using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace MailClient.Avatar
{
	/// <summary>
	/// Class for maintaining avatar cache.
	/// 
	/// For performance reasons, method TryFindAvatarMaybeAsync
	/// should be called from UI thread only.
	/// </summary>
	internal class DesktopAvatarManager : AvatarManager
	{
		private AvatarCache cache;
		public DesktopAvatarManager(string productName, int avatarSize, bool initiallyOnline,
			bool avatarLookupInitiallyEnabled,
			string databaseLocation, string cacheLocation,
			string userAgentProductPart,
			MailClient.Settings.Settings settings,
			TextWriter optionalLogger = null, bool mobilePlatform = false)
			: base(
				avatarSize, initiallyOnline, GetAvatarCacheLocation(cacheLocation, productName, databaseLocation),
				  userAgentProductPart, settings, optionalLogger
				)
		{
			this.cache = new AvatarCache(DateTimeServiceFactory.CreateFromSystem());
		}

		/// <summary>
		/// The cache folder name embeds a hash of the database location, so different databases use
		/// separate avatar caches under the same product folder.
		/// </summary>
		private static string GetAvatarCacheLocation(string cacheLocation, string productName, string databaseLocation)
		{
			return System.IO.Path.Combine(
				System.IO.Path.Combine(cacheLocation, productName), "Avatar Cache." + Utils.HashMD5(databaseLocation, true));
		}

		/// <summary>
		/// Providers are yielded in order Gravatar, BIMI, favicon; each is allowed images up to 1.5
		/// times the avatar size, e.g. 48 gives 72.
		/// </summary>
		protected override IEnumerable<IAvatarProvider> InitializeProviders(int avatarSize, TextWriter? optionalLogger)
		{
			yield return new GravatarProvider(
					ImageHandler.Instance, this.HttpClient, avatarSize, (int)(avatarSize * 1.5), optionalLogger);
			yield return new BimiProvider(DesktopSvgRenderer.Instance, 
					this.HttpClient, avatarSize, (int)(avatarSize * 1.5), optionalLogger);
			yield return new FaviconProvider(
					ImageHandler.Instance, DesktopSvgRenderer.Instance, this.HttpClient, avatarSize, 16, (int)(avatarSize * 1.5), optionalLogger);
		}

		/// <summary>
		/// Disabling lookup drops in-memory images; enabling does nothing here.
		/// </summary>
		protected override void OnAvatarLookupEnabledChanged(bool enable)
		{
			if (!enable)
			{
				this.cache.ClearCompletely();
			}
		}

		/// <summary>
		/// Maybe finds avatar (based on next cache status and which takes precedence):
		///		1. Found in Local cache
		///		2. Found in InMemory LRU cache
		///		3. Async lookup in progress, null
		///		4. Found + LookupInProgress
		///		5. Found + Not LookupInProgress
		///		6. Not found
		///		7. Not found Lookup - failed
		///	
		/// If lookup is already in progress no new lookup is started, even if results might be expired.
		/// 
		/// TryFindAvatarMaybeAsync should be called from UI thread.
		/// </summary>
		/// <param name="forAccount">If searching for avatar of an account.</param>
		public LookupResult TryFindAvatarMaybeAsync(string email, bool forAccount = false)
		{
			if (String.IsNullOrWhiteSpace(email))
			{
				return LookupResult.Empty;
			}

			// Get deduplicated lookups
			var task = this.FindAvatarAsync(email, false, forAccount);

			// While the deduplicated lookup task is still running, only the in-progress flag is
			// returned, with no image.
			if (!task.IsCompleted)
			{
				return new LookupResult
				{
					DownloadInProgress = true
				};
			}

			try
			{
				if (!this.avatarLookupEnabled)
					return LookupResult.Empty;

				TryGetImmediatelyAvailableImage(email, forAccount, out var image, out bool expired);

				// Offline, an expired image is returned without signalling a refresh, since no
				// download can start.
				if (!this.UserOnline)
				{
					return new LookupResult
					{
						Image = image,
						DownloadInProgress = false
					};
				}
				else
				{
					return new LookupResult
					{
						Image = image,
						DownloadInProgress = expired,
					};
				}
			}
			catch (Exception ex)
			{
				// Tags the exception with the address before rethrowing, so logs show which lookup
				// failed.
				ex.Data["AvatarLookupEmailAddress"] = email;
				throw;
			}
		}

		/// <returns>
		/// true - image was found
		/// false - image could not be found or loaded
		/// </returns>
		private bool TryGetImmediatelyAvailableImage(
			string email,
			bool forAccount,
			[NotNullWhen(true)] out Image image,
			out bool expired)
		{
			// Locks the base class's in-memory cache so the file path check and the image load see
			// a consistent state.
			lock (this.inMemoryCache)
			{
				// Try to find in cache
				if(!this.TryFindCachedAvatar(contact: null, email, forAccount, out string avatarPath, out expired) ||
					avatarPath == null)
				{
					image = default; // Not found
					return false;
				}

				if (cache.TryGetImage(email, out image))
				{
					return true;
				}
				try
				{
					// Loading from the file keeps the file open while the image lives; a load
					// failure falls through to a not-found result.
					image = Image.FromFile(avatarPath);
					cache.StoreImage(email, image);
					return true;
				}
				catch
				{
					// Fall through
				}
			}

			image = default;
			return false;
		}

		public Image GetImage(AvatarUpdatedEventArgs e)
		{
			return this.cache.GetImage(e);
		}

		// Protected methods

		// The moment when avatar is on device but we don't have it in any cache
		protected override bool TryFindDeviceAvatar(IContact? contact, string email, bool forAccount, [NotNullWhen(true)] out string? avatarPath)
		{
			avatarPath = null;
			return false;
		}

		/// <summary>
		/// Stores the stream as a centre-cropped square PNG no larger than the avatar size. A
		/// near-square PNG, with a width difference of at most 1 and a width up to 1.5 times the
		/// size, is re-encoded without resizing. Returns false on any failure.
		/// </summary>
		protected override bool TryResizeAndSaveBitmap(Stream imageStream, Func<FileStream> getFileStream)
		{
			try
			{

				if (Utils.IsPng(imageStream, out int width, out int height) &&
				(Math.Abs(width - height) <= 1) && width <= avatarSize * 1.5)
				{
					// Is already transcoded as PNG of perfect size
					using (var sourceImage = Image.FromStream(imageStream))
					using (var destinationStream = getFileStream())
					{
						sourceImage.Save(destinationStream, ImageHandler.pngEncoder, null);
						return true;
					}
				}

				using (var sourceImage = Image.FromStream(imageStream))
				{

					// Crops the longer side around the centre, e.g. 100x60 gives diameter 60 and x
					// = 20.
					int x = 0, y = 0;
					int diameter = sourceImage.Width;
					if (sourceImage.Width < sourceImage.Height)
					{
						diameter = sourceImage.Width;
						y = (sourceImage.Height - sourceImage.Width) / 2;
					}
					else if (sourceImage.Height < sourceImage.Width)
					{
						diameter = sourceImage.Height;
						x = (sourceImage.Width - sourceImage.Height) / 2;
					}

					// Never upscales: a 30 pixel source stays 30 even when the avatar size is 48.
					int resizeTo = Math.Min(avatarSize, diameter);

					using (var bitmap = new Bitmap(resizeTo, resizeTo, PixelFormat.Format32bppArgb))
					using (var graphics = Graphics.FromImage(bitmap))
					{
						graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;

						graphics.DrawImage(sourceImage, new Rectangle(0, 0, resizeTo, resizeTo), new Rectangle(x, y, diameter, diameter), GraphicsUnit.Pixel);

						using (var fileStream = getFileStream())
						{
							bitmap.Save(fileStream, ImageHandler.pngEncoder, null);
							return true;
						}
					}
				}
			}
			catch
			{
				return false;
			}
		}
	}
}
