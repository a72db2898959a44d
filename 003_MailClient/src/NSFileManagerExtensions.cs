/*
 * Sends fileSystemRepresentationWithPath: to the file manager through a raw objc_msgSend and reads
 * the returned C string, returning null for a zero pointer or on any exception.
 */
using System;
using Foundation;
using MacApi;
using ObjCRuntime;

namespace MailClient;

public static class NSFileManagerExtensions
{
	public static string FileSystemRepresentation(this NSFileManager fileManager, NSString path)
	{
		try
		{ 
			var filePathPtr = LibObjc.IntPtr_objc_msgSend_IntPtr(
				fileManager.Handle,
				Selector.GetHandle("fileSystemRepresentationWithPath:"),
				path.Handle
			);

			if (filePathPtr == IntPtr.Zero)
			{
				return null;
			}

			return System.Runtime.InteropServices.Marshal.PtrToStringAuto(filePathPtr);
		}
		catch (Exception)
		{
			return null;
		}
	}
}
