/*
 * Reads and clears the process-wide NSUrlCache shared by the platform's URL loading, independently
 * of any single web view.
 */
using System;
using AppKit;
using Foundation;
using ObjCRuntime;
using WebKit;
using Environment = System.Environment;

namespace Xilium.CefGlue
{
    public static class CefExtensions
    {
        /// <summary>
        /// Drops every stored response in the shared cache, on disk and in memory.
        /// </summary>
        public static void ClearCachedResponses()
        {
            NSUrlCache cache = NSUrlCache.SharedCache;
            cache.RemoveAllCachedResponses();
        }

        /// <summary>
        /// Builds a four-line report of disk and memory capacity and usage, each line ending with
        /// the platform newline.
        /// </summary>
        public static string GetCacheInfo()
        {
            string str= Environment.NewLine;

            NSUrlCache cache = NSUrlCache.SharedCache;
            return $"Url cache disk capacity: {cache.DiskCapacity}{str}" +
                $"Url cache current disk usage: {cache.CurrentDiskUsage}{str}" +
                $"Url cache memory capacity: {cache.MemoryCapacity}{str}" +
                $"Url cache current memory usage: {cache.CurrentMemoryUsage}{str}";
        }
    }
}
