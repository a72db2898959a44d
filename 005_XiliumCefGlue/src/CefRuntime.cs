using System.Collections.Generic;
using AppKit;

namespace Xilium.CefGlue;

/// <summary>
/// Process-wide entry points. On this port WebKit is the engine and everything runs in the one
/// process, so there are no child processes to start; the runtime keeps the settings and the
/// scheme handler factories that CefUrlProtocol answers from.
/// </summary>
public static class CefRuntime
{
	/// <summary>
	/// Registered factories by lower-case scheme name.
	/// </summary>
	internal static readonly Dictionary<string, CefSchemeHandlerFactory> factories = new Dictionary<string, CefSchemeHandlerFactory>();

	private static bool loaded;
	private static bool initialized;

	internal static CefSettings Settings { get; private set; }

	internal static string LibraryPath { get; private set; }

	/// <summary>
	/// Notes where the native library would be; WebKit comes with the system, so nothing is read
	/// from the path.
	/// </summary>
	public static void Load(string path)
	{
		LibraryPath = path;
		loaded = true;
	}

	/// <summary>
	/// Returns -1, meaning this is the browser process and the caller goes on starting up: the port
	/// never runs as a child process.
	/// </summary>
	public static int ExecuteProcess(CefMainArgs args, CefApp application, IntPtr windowsSandboxInfo)
	{
		if (!loaded)
			throw new CefRuntimeException("CefRuntime.Load must be called first");
		return -1;
	}

	public static void Initialize(CefMainArgs args, CefSettings settings, CefApp application, IntPtr windowsSandboxInfo)
	{
		if (!loaded)
			throw new CefRuntimeException("CefRuntime.Load must be called first");
		if (initialized)
			throw new CefRuntimeException("CEF runtime is already initialized");

		Settings = settings ?? new CefSettings();
		// Initialize runs on the UI thread: the shared application made here ties the loaders'
		// main-thread calls to this thread.
		_ = NSApplication.SharedApplication;
		initialized = true;
	}

	/// <summary>
	/// Answers requests of the scheme (lower case) with the factory's handlers. The domain is
	/// ignored: a factory serves every host of its scheme.
	/// </summary>
	public static bool RegisterSchemeHandlerFactory(string schemeName, string domainName, CefSchemeHandlerFactory factory)
	{
		if (string.IsNullOrEmpty(schemeName))
			throw new ArgumentNullException(nameof(schemeName));

		lock (factories)
		{
			if (factory == null)
				factories.Remove(schemeName.ToLowerInvariant());
			else
				factories[schemeName.ToLowerInvariant()] = factory;
		}
		return true;
	}

	public static bool ClearSchemeHandlerFactories()
	{
		lock (factories)
			factories.Clear();
		return true;
	}

	/// <summary>
	/// Closes the browsers still open and forgets the factories.
	/// </summary>
	public static void Shutdown()
	{
		foreach (var browser in CefBrowserHost.browsers.ToArray())
			browser.GetHost().CloseBrowser(true);
		ClearSchemeHandlerFactories();
		initialized = false;
	}
}
