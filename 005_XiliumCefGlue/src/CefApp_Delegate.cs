/*
 * Defines the app-level extension points. CefApp registers itself as the one process-wide instance
 * and exposes optional handlers through overridable getters. CefBrowserProcessHandler is a base
 * class whose browser-process callbacks do nothing by default.
 */
using AppKit;
using CoreAnimation;
using CoreGraphics;
using Foundation;
using ObjCRuntime;
using WebKit;

namespace Xilium.CefGlue
{
    public abstract class CefApp
    {
        /// <summary>
        /// Set by the first constructor to run; nothing in this class clears it afterwards.
        /// </summary>
        internal static CefApp Instance { get; private set; }

        public CefApp()
        {
            // Creating a second CefApp of any subclass throws, because the static slot is already
            // taken.
            if (Instance != null)
                throw new CefRuntimeException("Only one CefApp instance allowed");

            Instance = this;
        }


        protected virtual void OnBeforeCommandLineProcessing(string processType, CefCommandLine commandLine) { }

        protected virtual void OnRegisterCustomSchemes(CefSchemeRegistrar registrar) { }

        protected virtual CefResourceBundleHandler GetResourceBundleHandler() => null;

        protected virtual CefBrowserProcessHandler GetBrowserProcessHandler() => null;

        protected virtual CefRenderProcessHandler GetRenderProcessHandler() => null;

        /// <summary>
        /// Each read calls the virtual getter again and caches nothing, so an override that builds
        /// a new handler per call yields a new handler per read.
        /// </summary>
        internal CefResourceBundleHandler ResourceBundleHandler => GetResourceBundleHandler();

        internal CefBrowserProcessHandler BrowserProcessHandler => GetBrowserProcessHandler();

        internal CefRenderProcessHandler RenderProcessHandler => GetRenderProcessHandler();
    }

    public abstract class CefBrowserProcessHandler
    {
        protected virtual void OnContextInitialized() { }

        protected virtual void OnBeforeChildProcessLaunch(CefCommandLine commandLine) { }

        protected virtual void OnRenderProcessThreadCreated(CefListValue extraInfo) { }

        protected virtual CefPrintHandler GetPrintHandler() => null;
    }
}
