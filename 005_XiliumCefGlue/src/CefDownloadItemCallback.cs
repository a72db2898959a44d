/*
 * Exposes cancel, pause and resume methods whose bodies are empty.
 */
namespace Xilium.CefGlue
{
    public sealed class CefDownloadItemCallback
    {
        public void Cancel() { }

        public void Pause() { }

        public void Resume() { }
    }
}
