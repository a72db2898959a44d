/*
 * Produces icon images for file types and folders. GetFileIcon renders through ThumbnailUtility at
 * a base size plus double that size. GetFileIconWin32 and GetFolderIcon ask the Windows shell
 * instead, copying each shell icon into a managed image and then destroying the native handle.
 * When the shell gives nothing, they return the system question-mark icon.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using MailClient.Logging;
using MailClient.Common.UI;

namespace MailClient.UI
{


    public class IconReader
    {
        #region Public Enumerations
        public enum FolderType
        {
            Open,
            Closed
        }

        public enum IconSize
        {
            Large,
            Small,
            ExtraLarge,
            Jumbo
        }
        #endregion

        public static Size ToSize(IconSize size)
        {
            switch (size)
            {
                case IconSize.Large: return new Size(32, 32);
                case IconSize.Small: return new Size(16, 16);
                case IconSize.ExtraLarge: return new Size(48, 48);
                // Jumbo and any value outside the enum map to 256x256.
                default: return new Size(256, 256);
            }
        }
        public static Image GetFileIcon(string name, IconSize size, bool linkOverlay)
        {
            Size s = ToSize(size);
            var img1 = ThumbnailUtility.GenerateIconForFileExtension(name, s.Width, s.Height);
            // The second resolution is twice the base, so Small yields a 16x16 image that also
            // carries a 32x32 one.
            img1.AddResolution(ThumbnailUtility.GenerateIconForFileExtension(name, 2 * s.Width, 2 * s.Height));
            return img1;
        }

        /// <summary>
        /// Gets the icon image for the file name
        /// </summary>
        public static Image GetFileIconWin32(string name, IconSize size, bool linkOverlay)
        {
            WinApi.SHFILEINFO shinfo = new WinApi.SHFILEINFO();

            // With this flag the shell answers from the name and the attribute passed below, so
            // the file need not exist.
            uint dwFlags = WinApi.Win32.SHGFI_USEFILEATTRIBUTES;
            if (linkOverlay)
            {
                dwFlags |= WinApi.Win32.SHGFI_LINKOVERLAY;
            }

            if (size == IconSize.Small)
            {
                dwFlags |= WinApi.Win32.SHGFI_ICON | WinApi.Win32.SHGFI_SMALLICON;
            }
            else if (size == IconSize.Large)
            {
                dwFlags |= WinApi.Win32.SHGFI_ICON | WinApi.Win32.SHGFI_LARGEICON;
            }
            else
            {
                // Extra large and jumbo sizes ask only for the index into the system image list;
                // the image itself is fetched further down.
                dwFlags |= 0x4000u; // SHGFI_SYSICONINDEX
            }

            IntPtr hImg = WinApi.Win32.SHGetFileInfo(name, WinApi.Win32.FILE_ATTRIBUTE_NORMAL, ref shinfo, (uint)Marshal.SizeOf(shinfo), dwFlags);
            // A zero result means the shell returned no information, so a question-mark bitmap is
            // returned instead.
            if (hImg == IntPtr.Zero)
            {
                return SystemIcons.Question.ToBitmap();
            }

            Image icon = null;
            if (size == IconSize.Small || size == IconSize.Large)
            {
                if (shinfo.hIcon != IntPtr.Zero)
                {
                    // ToBitmap makes a managed copy, so the wrapper can be disposed and the handle
                    // destroyed afterwards.
                    var small = Icon.FromHandle(shinfo.hIcon);
                    icon = small.ToBitmap();
                    small.Dispose();
                }
            }
            else
            {
                WinApi.IImageList iml = null;
                Guid guid = typeof(WinApi.IImageList).GUID;
                // Jumbo selects the largest system image list; every other size reaching this
                // point uses the extra-large one.
                WinApi.Win32.SHGetImageList(size == IconSize.Jumbo ? WinApi.Win32.SHIL_JUMBO : WinApi.Win32.SHIL_EXTRALARGE, ref guid, ref iml);
                IntPtr hIcon = IntPtr.Zero;
                iml.GetIcon(shinfo.iIcon, WinApi.Win32.ILD_IMAGE | WinApi.Win32.ILD_TRANSPARENT, ref hIcon);
                if (hIcon != IntPtr.Zero)
                {
                    var large = Icon.FromHandle(hIcon);
                    icon = large.ToBitmap();
                    large.Dispose();
                    // The handle returned by GetIcon belongs to the caller and is destroyed once
                    // it has been copied.
                    WinApi.Win32.DestroyIcon(hIcon);
                }
            }
            // Released whichever branch ran, since the shell hands ownership of hIcon to the
            // caller.
            if (shinfo.hIcon != IntPtr.Zero)
            {
                WinApi.Win32.DestroyIcon(shinfo.hIcon);
            }

            // Falls back to the question mark when no icon handle came back.
            return icon ?? SystemIcons.Question.ToBitmap();
        }

        /// <summary>
        /// Used to access system folder icons.
        /// </summary>
        /// <param name="size">Specify large or small icons.</param>
        /// <param name="folderType">Specify open or closed FolderType.</param>
        /// <returns>System.Drawing.Icon</returns>
        public static Icon GetFolderIcon(IconSize size, FolderType folderType)
        {
            uint flags = WinApi.Win32.SHGFI_ICON | WinApi.Win32.SHGFI_USEFILEATTRIBUTES;
            if (folderType == FolderType.Open)
            {
                flags |= WinApi.Win32.SHGFI_OPENICON;
            }
            if (size == IconSize.Small)
            { flags |= WinApi.Win32.SHGFI_SMALLICON; }
            else
            { flags |= WinApi.Win32.SHGFI_LARGEICON; }

            // Get the folder icon
            WinApi.SHFILEINFO shfi = new WinApi.SHFILEINFO();
            // An empty name with the directory attribute and USEFILEATTRIBUTES asks the shell for
            // the generic folder icon.
            if (WinApi.Win32.SHGetFileInfo(string.Empty, WinApi.Win32.FILE_ATTRIBUTE_DIRECTORY, ref shfi, (uint)Marshal.SizeOf(shfi), flags) == IntPtr.Zero)
            {
                return SystemIcons.Question;
            }

            Icon icon = (Icon)Icon.FromHandle(shfi.hIcon).Clone();  // Get a copy that doesn't use the original handle
            // The clone holds its own data, so the shell handle can be destroyed before returning.
            WinApi.Win32.DestroyIcon(shfi.hIcon);
            return icon;
        }
    }
}
