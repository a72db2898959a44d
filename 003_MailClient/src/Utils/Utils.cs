/*
 * Small helpers for the macOS build, mostly thin calls into Foundation, AppKit and
 * UniformTypeIdentifiers: stream copying with cancellation, MIME type lookup from file extensions,
 * user and bundle paths, native file copying, process launch and typed lookups in NSDictionary and
 * NSArray.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Buffers;
using Foundation;
using AppKit;
using MailClient.UI;
using MailClient.Utils.Buffers;
using UniformTypeIdentifiers;

namespace MailClient.Utils;

public static class Utils
{
	/// <summary>
	/// Copies in 4096-byte chunks through a buffer rented from the shared ArrayPool. Returns true
	/// after flushing at end of input. Returns false when the worker requests cancellation, which
	/// is checked after each written chunk, leaving the output partial and unflushed.
	/// </summary>
	public static bool CopyStream(Stream inputStream, Stream outputStream, BackgroundWorker? worker)
	{
		using ArrayPoolExtensions.RefDisposable<byte> refDisposable = System.Buffers.ArrayPool<byte>.Shared.RefRent(4096, out var item);
		while (true)
		{
			int read = inputStream.Read(item, 0, 4096);
			if (read <= 0)
			{
				outputStream.Flush();
				return true;
			}
			outputStream.Write(item, 0, read);
			if (worker?.CancellationPending == true)
			{
				break;
			}
		}
		return false;
	}

	public static string GetFileType(string extension)
	{
		return MimeTypeFromExtension(extension ?? string.Empty);
	}

	public static string MimeTypeFromFilename(this string path)
	{
		return MimeTypeFromExtension(Path.GetExtension(path));
	}

	public static string GetDownloadsPath()
	{
		NSFileManager defaultManager = NSFileManager.DefaultManager;
		NSUrl? downloadsUrl = defaultManager.GetUrl(NSSearchPathDirectory.DownloadsDirectory, NSSearchPathDomain.User, null, false, out var error);
		// A missing path or any reported error throws, with the error text in the message.
		if (downloadsUrl?.Path == null || error != null)
			throw new ApplicationException("Failed to locate Downloads folder: " + error);
		
		return downloadsUrl.Path;
	}

	public static string GetMainBundlePath()
	{
		return NSBundle.MainBundle.BundlePath;
	}

	public static void CopyItem(string from, string to)
	{
		NSFileManager.DefaultManager.Copy(from, to, out var error);
		if (error != null)
		{
			throw new IOException($"Failed native copying file from \"{from}\" to \"{to}\"");
		}
	}

	public static string GetBundleIdentifier()
	{
		return NSBundle.MainBundle.BundleIdentifier;
	}

	public static int LaunchTask(string path, string[] args)
	{
		return NSTask.LaunchFromPath(path, args).ProcessIdentifier;
	}

	public static string MimeTypeFromExtension(string extension)
	{
		// Leading dots are stripped and the rest lowercased, so ".PDF" and "pdf" are looked up the
		// same way; an extension with no known type, or a type with no preferred MIME type, gives
		// application/octet-stream.
		return UTType.CreateFromExtension(extension.TrimStart('.').ToLowerInvariant())?.PreferredMimeType ?? "application/octet-stream";
	}

	public static void OpenFolderWithFileSelect(string filepath)
	{
		NSWorkspace.SharedWorkspace.SelectFile(filepath, "");
	}

	public static string GetCurentUserSID()
	{
		return NSFileManager.UserName ?? string.Empty;
	}

	public static bool IsApplicationActive => NSRunningApplication.CurrentApplication.Active;

	/// <summary>
	/// Returns false when the key is absent or its value is not a T, because of the as cast.
	/// </summary>
	public static bool GetItem<T>(this NSDictionary dict, string key, [NotNullWhen(true)] out T item) where T : NSObject
	{
		return (item = dict[new NSString(key)] as T) != null;
	}

	public static bool GetItem<T>(this NSArray array, int index, [NotNullWhen(true)] out T item) where T : NSObject
	{
		return (item = array.GetItem<T>((nuint)index)) != null;
	}
}
