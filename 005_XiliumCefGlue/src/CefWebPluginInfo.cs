/*
 * Plugin description whose Name, Path, Version and Description each return an empty string. The
 * dispose pattern only sets a flag and releases nothing.
 */
using System;

namespace Xilium.CefGlue
{
    public sealed class CefWebPluginInfo : IDisposable
    {
        public string Name
        {
            get
            {
                return "";
            }
        }
        public string Path
        {
            get
            {
                return "";
            }
        }
        public string Version
        {
            get
            {
                return "";
            }
        }
        public string Description
        {
            get
            {
                return "";
            }
        }
        /// <summary>
        /// The flag makes every call after the first do nothing; the disposing branch is empty, and
        /// the only caller passes true.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }
        private bool disposedValue = false;
        public void Dispose()
        {
            Dispose(true);
        }
    }
}
