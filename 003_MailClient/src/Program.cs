/*
 * Starts a desktop mail client that hosts an embedded Chromium browser through CefGlue. Main first
 * reads command-line switches that can run a side task and exit instead: profiling, GC dump, theme
 * editor, default-client registration, database repair or backup, settings import or the uninstall
 * prompt. Otherwise it resolves the database folders from arguments, registry or defaults, takes a
 * named per-database instance lock (or forwards its arguments to the process holding it), shows a
 * splash or repair form and runs the message loop. InitOnBackground builds data stores, settings,
 * logging, accounts and licensing off the UI thread, then InitUI posts the main form. The static
 * fields behind the null-forgiving properties are filled by these stages, so they are valid only
 * after them. Shutdown runs through Context_LastFormClosing, Context_LastFormClosed, Uninitialize
 * and UninitializeCef, and ExceptionHandler gathers every unhandled error into one
 * report-and-terminate path.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using BugMe.Report;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.CefWebBrowserEx;
using MailClient.Common.UI.Themes;
using MailClient.ErrorReporter;
using MailClient.Import;
using MailClient.Import.Settings;
using MailClient.Interop.MailClientApplication;
using MailClient.Interop.ThemeEditor;
using MailClient.Security;
using MailClient.Security.CertificateStorage;
using MailClient.Storage.Application;
using MailClient.Storage.Data;
using MailClient.Storage.Query.TextConversion;
using MailClient.UI;
using MailClient.UI.ErrorReporter;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.Updates;
using MailClient.Utils;
using Microsoft.Data.Sqlite;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Kiota.Abstractions.Authentication;
using Microsoft.Kiota.Http.HttpClientLibrary;
using MessageBox = System.Windows.Forms.MessageBox;

namespace MailClient
{
	public class Program
	{
		/// <summary>
		/// Both are created by InitBrowser and passed again by FinishInitBrowser to
		/// CefRuntime.Initialize, so InitBrowser must run first; the null-forgiving uses in
		/// FinishInitBrowser depend on that order.
		/// </summary>
		private static Xilium.CefGlue.CefMainArgs? mainArgs;
		private static DemoApp? app;

		private const string LOG_FILE_NAME = "cef.log";
		private static InternetProtocol.MsgProtocolHandlerFactory? handler; //registered for msg, cid and attachment schemes
		private static InternetProtocol.ImageProtocolHandlerFactory? imageHandler; // register to img scheme
		private static InternetProtocol.AboutBlankProtocolHandlerFactory? aboutHandler;

		/// <summary>
		/// Backing field for LogPath. The getter fills it lazily with the default location, and
		/// FinishInitBrowser overwrites it with the Logs folder of the chosen database.
		/// </summary>
		private static string? logPath;

		public static bool fixenv;
		private static ReadOnlyCollection<TimeZoneInfo>? systemTimeZones;
		private static ErrorReporterFactory? errorReporterFactory;
		/// <summary>
		/// Every message filter that this class adds to Application is also recorded here, so Main
		/// can remove all of them after Application.Run returns.
		/// </summary>
		private static readonly List<IMessageFilter> messageFilters;
		private const string DbRepairRelativePath = "Repair.app";
		private const string LoggingDirectorySettingsKey = "LoggingDirectory";
		/// <summary>
		/// Native redirections of standard output and error into log files, created at the very top
		/// of Main when the registry asks for them and disposed in the finally block of
		/// Uninitialize.
		/// </summary>
		internal static IDisposable? StdOutDup;
		internal static IDisposable? StdErrDup;
		/// <summary>
		/// Holds the most recent ID stamped by MarshalledManagedExceptionHandler; ExceptionHandler
		/// copies it into later reports so a marshalled native-side exception and the crash that
		/// follows can be matched.
		/// </summary>
		internal static string? marshalledExceptionID;
		/// <summary>
		/// Set just before the message loop starts. ExceptionHandler writes it onto the outer
		/// exception when any exception in the chain already carries a "MainThreadManagedId" entry.
		/// </summary>
		private static int MainThreadManagedId;
		/// <summary>
		/// Main resolves both folders. They hold the same path unless the UseLocalProfiles registry
		/// value selects separate default folders; InitOnBackground opens a single DataStore when
		/// the two are equal.
		/// </summary>
		private static string? dbLocation;
		private static string? dbLocationLocal;
		private static MultipleFormsApplicationContext? context;
		private static List<string> argumentList;
		/// <summary>
		/// Text read from check_db.txt, passed as an extra argument to the repair tool and used as
		/// the suffix of the repair execution counter in InitOnBackground.
		/// </summary>
		private static string dbRepairExtraArgs;
		/// <summary>
		/// Set once by Uninitialize and never cleared; it makes Uninitialize run only once and
		/// makes TrySettings and ShuttingDown report the shutdown state.
		/// </summary>
		private static bool uninitialized;
		/// <summary>
		/// Instance locks acquired by IsOtherInstanceRunning and kept for the life of the process;
		/// once a field is non-null the matching check returns NotRunning without touching the lock
		/// again.
		/// </summary>
		private static Replace.FileLock? applicationMutex;
		private static Replace.FileLock? themeEditorMutex;
		private static ServiceProvider? serviceProvider;
		private static MailClient.Protocols.IAppInteractionController? interactionController;
		private static DesktopAccountManager? accountManager;
		private static DataStore? dataStore;
		private static DataStore? localDataStore;
		private static MailClient.Filters.MailFilterManager? mailFilterManager;
		private static MailClient.Categories.CategoryManager? categoryManager;
		private static MailClient.QuickActions.QuickActionsManager? quickActionsManager;
		private static EmailSuggestionProvider? emailSuggestionProvider;
		private static QuerySuggestionProvider? querySuggestionProvider;
		private static FolderHistory? moveToFolderHistory;
		private static FolderHistory? copyToFolderHistory;
		private static SnippetList? snippets;
		private static MailClient.Storage.Application.Template.TemplateList? templates;
		private static MailClient.Licensing.LicensingManager? licensingManager;
		private static MailClassificationFeature? mailClassificationFeature;
		private static MailClient.Scheduler.Scheduler? scheduler;
		private static MailClient.Widget.WidgetList? widgetList;
		private static MailClient.UI.Backup.BackupManager? backupManager;
		private static MailClient.Utils.Telemetry? telemetry;
		private static MailClient.Avatar.DesktopAvatarManager? avatarManager;
		private static MailImageCacheAvatarInvalidator? imageCacheAvatarInvalidator;
		private static MailClient.Emoticons.Emoticons.EmoticonManager? emoticonManager;
		private static MailClient.Emoticons.Stickers.StickersManager? stickersManager;
		private static MailClient.Reminders.DesktopReminderManager? reminderManager;
		private static InMemoryTranslationCache? inMemoryTranslationCache;
		private static TranslateHelper? translateHelper;
		private static CertificatePolicyManager? certificatePolicyManager;
		private static MailClient.Accounts.AutoDiscover.AutoDiscover? autoDiscover;
		private static IMailClientApplication? sharedApp;
		private static IThemeEditorApplication? sharedThemeApp;
		/// <summary>
		/// One lock guards the lazy creation of both sharedApp and sharedThemeApp.
		/// </summary>
		private static object sharedAppLock;
		/// <summary>
		/// InitUI checks this after the initial wizard closes; true makes InitUI return true, which
		/// exits the application context instead of showing the main form.
		/// </summary>
		internal static bool QuitBeforeRun;

		[DllImport("kernel32.dll", EntryPoint = "AllocConsole")]
		private static extern bool AllocConsole();

		[DllImport("kernel32.dll", EntryPoint = "FreeConsole")]
		private static extern bool FreeConsole();

		/// <summary>
		/// Runs before Main. Chooses the mail classifier from the branding feature flags and
		/// computes the executable-relative folders used throughout startup.
		/// </summary>
		static Program()
		{
			fixenv = MailClient.Utils.Integration.FixEnvironmentFolderPaths();
			if (!BrandingUtils.Features.HasFlag(ApplicationFeatures.Classification))
				MailClassifier = new MailClient.Mail.Classification.NullMailClassifier();
			else
				MailClassifier = new MailClient.Mail.Classification.SimpleMailClassifier();
			ExecutablePath = Environment.ProcessPath;
			// Both folders are siblings of the executable's parent folder: for a process path of
			// /A.app/Contents/MacOS/App, "App/../.." resolves to /A.app/Contents, giving
			// /A.app/Contents/MonoBundle and /A.app/Contents/Resources.
			Directory = Path.GetFullPath(Path.Combine(Environment.ProcessPath, "..", "..", "MonoBundle"));
			ResourcePath = Path.GetFullPath(Path.Combine(Environment.ProcessPath, "..", "..", "Resources"));
			messageFilters = new List<IMessageFilter>();
			argumentList = new List<string>();
			dbRepairExtraArgs = string.Empty;
			sharedAppLock = new object();
			QuitBeforeRun = false;
		}

		/// <summary>
		/// Falls back to cef.log under the default database's Logs folder when DemoApp asks for the
		/// path before FinishInitBrowser has stored the location of the chosen database.
		/// </summary>
		private static string LogPath
		{
			get
			{
				if (logPath == null)
					logPath = Path.Combine(DefaultLogPath, LOG_FILE_NAME);
				return logPath;
			}
		}

		private static string DefaultLogPath => Path.Combine(CommonSettings.DefaultDBLocation, "Logs");

		// It seems that scheduled cef version requires application to be a console one
		// which does not seem to suit our needs (this version of CefGlue requires it
		// as well). We therefore bypass standard CefGlue entry point with our own.
		public static int InitBrowser(string[] args)
		{
			// Load CEF so it can be dumped into coredump. This way we make sure coredump is always full.
			try
			{
				// libcef is loaded from the executable's directory. The three failure kinds return
				// 1, 2 and 3, any of which Main returns unchanged as the process exit code.
				Xilium.CefGlue.CefRuntime.Load(Path.Combine(Path.GetDirectoryName(Application.ExecutablePath)!, "libcef"));
			}
			catch (DllNotFoundException e)
			{
				MessageBox.Show(e.Message, @"Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 1;
			}
			catch (Xilium.CefGlue.CefRuntimeException e)
			{
				MessageBox.Show(e.Message, @"Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 2;
			}
			catch (Exception e)
			{
				MessageBox.Show(e.ToString(), @"Error!", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return 3;
			}

			// Kept in static fields because FinishInitBrowser later passes the same arguments and
			// app object to CefRuntime.Initialize.
			mainArgs = new Xilium.CefGlue.CefMainArgs(args);
			app = new DemoApp();

			// CEF returns -1 in the browser process and the child's exit code in a helper process,
			// so any other value ends this process right away.
			var exitCode = Xilium.CefGlue.CefRuntime.ExecuteProcess(mainArgs, app, IntPtr.Zero);
			if (exitCode != -1)
				return exitCode;

			// this part is executed by cefrender child process
			foreach (string arg in args)
			{
				// A --type= switch marks a CEF child process; returning -2 makes Main exit instead
				// of building the mail client UI.
				if (arg.StartsWith("--type="))
				{
					// Here we exit from renderer process
					return -2;
				}
			}
			// -1 is the only result on which Main continues into the mail client startup.
			return -1;
		}

		// We can't invoke this function to much earlier than this. Some settings (which
		// are not available to us at that time) are required. We just need to complete
		// initialization of CEF using settings which are now available. It should be
		// invoked in the same spot where CefRuntime.Initialize() was invoked inside than
		// weird CefGlue "Run()" function.
		public static void FinishInitBrowser()
		{
			// Requires dbLocation to be resolved and InitBrowser to have run; Main calls this only
			// after the splash screen exists and before Application.Run.
			logPath = Path.Combine(Path.Combine(dbLocation!, "Logs"), LOG_FILE_NAME);
            // MultiThreadedMessageLoop is false, so CEF work is pumped by the host message loop.
            // The user agent is the brand name with its spaces removed plus "/" and the short
            // version, e.g. "My Mail" and "10.4" give "MyMail/10.4". BlankUrl and BaseUrl use the
            // msg scheme that is registered below.
            var settings = new Xilium.CefGlue.CefSettings
                           {
                               MultiThreadedMessageLoop = false,
                               NoSandbox = true,
                               UncaughtExceptionStackSize = 8, // this allows for more methods in one javascript function
                               Locale = System.Threading.Thread.CurrentThread.CurrentUICulture.Name,
                               UserAgent = BrandingUtils.BrandName.Replace(" ", "") + "/" + BrandingUtils.ShortVersion,
                               BlankUrl = "msg://dummy_read/empty/",
                               BaseUrl = "msg://dummy/",
                               LogSeverity = Xilium.CefGlue.CefLogSeverity.Error
                           };
			// Initialization must come before the scheme handler factories are registered, since
			// those registrations go to the running CEF instance.
			Xilium.CefGlue.CefRuntime.Initialize(mainArgs!, settings, app!, IntPtr.Zero);

            // The image factory captures the SynchronizationContext of the calling thread, which
            // is the UI thread here because Main calls this from its own thread.
            handler = new InternetProtocol.MsgProtocolHandlerFactory();
            imageHandler = new InternetProtocol.ImageProtocolHandlerFactory(System.Threading.SynchronizationContext.Current);
            aboutHandler = new InternetProtocol.AboutBlankProtocolHandlerFactory();
            // One MsgProtocolHandlerFactory instance serves the msg, cid and attachment schemes,
            // so all three share its state.
            Xilium.CefGlue.CefRuntime.RegisterSchemeHandlerFactory("msg", null, handler);
            Xilium.CefGlue.CefRuntime.RegisterSchemeHandlerFactory("cid", null, handler);
            Xilium.CefGlue.CefRuntime.RegisterSchemeHandlerFactory("attachment", null, handler);
            Xilium.CefGlue.CefRuntime.RegisterSchemeHandlerFactory("img", null, imageHandler);
		}

		/// <summary>
		/// The container is built by SetUpDependencyInjection near the start of Main; this and the
		/// other null-forgiving getters return null if read before their initialization stage.
		/// </summary>
		public static ServiceProvider ServiceProvider
		{
			get { return serviceProvider!; }
			private set { serviceProvider = value; }
		}

		/// <summary>
		/// Set by the repair form's Finished handler and by RunInitOnBackground; after
		/// Application.Run returns, Main cleans up and returns this value whenever it is non-zero.
		/// </summary>
		public static int ExitCode { get; private set; }

		/// <summary>
		/// May be the very same object as DataStore when the local and roaming folders are equal,
		/// so disposing one disposes the other.
		/// </summary>
		public static DataStore LocalDataStore
		{
			get { return localDataStore!; }
			private set { localDataStore = value; }
		}

		public static DataStore DataStore
		{
			get { return dataStore!; }
			private set { dataStore = value; }
		}

		/// <summary>
		/// Each read resolves the singleton from the container; the first read creates it, so it
		/// should only be read after the data stores exist, as InitOnBackground does.
		/// </summary>
		public static MailClient.Settings.Settings Settings => ServiceProvider.GetRequiredService<MailClient.Settings.Settings>();

		/// <summary>
		/// Returns null before the data store is opened and after Uninitialize, for code that may
		/// run during startup or shutdown.
		/// </summary>
		public static MailClient.Settings.Settings? TrySettings
		{
			get
			{
				if (dataStore != null && !uninitialized)
					return ServiceProvider.GetRequiredService<MailClient.Settings.Settings>();
				return null;
			}
		}

		internal static MailClient.Protocols.IAppInteractionController InteractionController
		{
			get { return interactionController!; }
			private set { interactionController = value; }
		}

		/// <summary>
		/// Creates a DesktopAutoDiscover on first access and returns the same object afterwards.
		/// </summary>
		public static MailClient.Accounts.AutoDiscover.AutoDiscover AutoDiscover =>
			autoDiscover ?? (autoDiscover = new MailClient.Accounts.AutoDiscover.DesktopAutoDiscover());

		public static DesktopAccountManager AccountManager
		{
			get { return accountManager!; }
			private set { accountManager = value; }
		}

		/// <summary>
		/// Null until InitOnBackground or InitWithEmptyDb creates the account manager, unlike
		/// AccountManager whose getter hides the null.
		/// </summary>
		public static DesktopAccountManager? TryAccountManager => accountManager;

		public static MailClient.Filters.MailFilterManager MailFilterManager
		{
			get { return mailFilterManager!; }
			private set { mailFilterManager = value; }
		}

		public static MailClient.Categories.CategoryManager CategoryManager
		{
			get { return categoryManager!; }
			private set { categoryManager = value; }
		}

		public static MailClient.QuickActions.QuickActionsManager QuickActionsManager
		{
			get { return quickActionsManager!; }
			private set { quickActionsManager = value; }
		}

		public static MailClient.Categories.CategoryManager? TryCategoryManager => categoryManager;

		public static EmailSuggestionProvider EmailSuggestionProvider
		{
			get { return emailSuggestionProvider!; }
			private set { emailSuggestionProvider = value; }
		}

		public static QuerySuggestionProvider QuerySuggestionProvider
		{
			get { return querySuggestionProvider!; }
			private set { querySuggestionProvider = value; }
		}

		public static FolderHistory MoveToFolderHistory
		{
			get { return moveToFolderHistory!; }
			private set { moveToFolderHistory = value; }
		}

		public static FolderHistory CopyToFolderHistory
		{
			get { return copyToFolderHistory!; }
			private set { copyToFolderHistory = value; }
		}

		public static SecurityManager SecurityManager => ServiceProvider.GetRequiredService<SecurityManager>();

		public static BiometricProtection BiometricProtection => ServiceProvider.GetRequiredService<BiometricProtection>();

		public static MailClient.UI.Security.PassphraseSource PassphraseSource => ServiceProvider.GetRequiredService<MailClient.UI.Security.PassphraseSource>();

		/// <summary>
		/// Enumerates every ICertificateStorageService registration in SetUpDependencyInjection, in
		/// registration order.
		/// </summary>
		public static IEnumerable<ICertificateStorageService> CertificateStorageServices => ServiceProvider.GetServices<ICertificateStorageService>();

		/// <summary>
		/// Picks the first storage service whose lookup name equals the fixed string; the cast
		/// assumes each storage service also implements ICertificateLookupService, and First throws
		/// InvalidOperationException when none matches.
		/// </summary>
		public static ICertificateStorageService KeybookCertificateStorageService =>
			CertificateStorageServices.First(s => ((ICertificateLookupService)s).Name == "eM Keybook");

		public static IEnumerable<ICertificateLookupService> CertificateLookupServices => ServiceProvider.GetServices<ICertificateLookupService>();

		public static MasterPasswordManager MasterPasswordManager => ServiceProvider.GetRequiredService<MasterPasswordManager>();

		public static EndToEndEncryptionKeyManager EndToEndEncryptionKeyManager => ServiceProvider.GetRequiredService<EndToEndEncryptionKeyManager>();

		public static MailClient.Protocols.AI.AIServiceManager AIServiceManager => ServiceProvider.GetRequiredService<MailClient.Protocols.AI.AIServiceManager>();

		public static SnippetList Snippets
		{
			get { return snippets!; }
			private set { snippets = value; }
		}

		public static MailClient.Storage.Application.Template.TemplateList Templates
		{
			get { return templates!; }
			private set { templates = value; }
		}

		public static MailClient.Licensing.LicensingManager LicensingManager
		{
			get { return licensingManager!; }
			private set { licensingManager = value; }
		}

		/// <summary>
		/// Fixed in the static constructor: a null classifier when the branding lacks the
		/// Classification feature, the simple classifier otherwise.
		/// </summary>
		internal static MailClient.Mail.Classification.IMailClassifier MailClassifier { get; }

		internal static MailClassificationFeature MailClassificationFeature
		{
			get { return mailClassificationFeature!; }
			private set { mailClassificationFeature = value; }
		}

		public static MailClient.Scheduler.Scheduler Scheduler
		{
			get { return scheduler!; }
			private set { scheduler = value; }
		}

		public static MailClient.Widget.WidgetList WidgetList
		{
			get { return widgetList!; }
			private set { widgetList = value; }
		}

		public static MailClient.UI.Backup.BackupManager BackupManager
		{
			get { return backupManager!; }
			private set { backupManager = value; }
		}

		public static ILongOperationService LongOperationService => ServiceProvider.GetRequiredService<ILongOperationService>();

		/// <summary>
		/// Created during InitOnBackground or InitWithEmptyDb, so earlier code must use
		/// null-conditional calls; once created it writes to a file or to a null stream.
		/// </summary>
		internal static LoggingMessageFilter? Logger { get; private set; }

		internal static MailClient.Utils.Telemetry? Telemetry
		{
			get { return telemetry; }
			private set { telemetry = value; }
		}

		internal static MailClient.Avatar.DesktopAvatarManager AvatarManager
		{
			get { return avatarManager!; }
			private set { avatarManager = value; }
		}

		private static MailImageCacheAvatarInvalidator ImageCacheAvatarInvalidator
		{
			get { return imageCacheAvatarInvalidator!; }
			set { imageCacheAvatarInvalidator = value; }
		}

		public static MailClient.Emoticons.Emoticons.EmoticonManager EmoticonManager
		{
			get { return emoticonManager!; }
			private set { emoticonManager = value; }
		}

		public static MailClient.Emoticons.Stickers.StickersManager StickersManager
		{
			get { return stickersManager!; }
			private set { stickersManager = value; }
		}

		/// <summary>
		/// Created when the first form is shown and disposed and cleared again in
		/// Context_LastFormClosed.
		/// </summary>
		public static MailClient.Reminders.DesktopReminderManager? ReminderManager
		{
			get { return reminderManager; }
			private set { reminderManager = value; }
		}

		/// <summary>Local copies of the images of shown mails (for HTML copied from the message view).</summary>
		public static MailClient.UI.Controls.ControlMessageDetail.MailImageCache MailImageCache { get; } =
			new MailClient.UI.Controls.ControlMessageDetail.MailImageCache(Path.Combine(Path.GetTempPath(), "MailClient", "MailImages"));

		public static InMemoryTranslationCache InMemoryTranslationCache
		{
			get { return inMemoryTranslationCache!; }
			private set { inMemoryTranslationCache = value; }
		}

		public static TranslateHelper TranslateHelper
		{
			get { return translateHelper!; }
			private set { translateHelper = value; }
		}

		public static MailClient.Protocols.CloudStorage.CloudStorageManager.ICloudStorageManager CloudStorageManager =>
			ServiceProvider.GetRequiredService<MailClient.Protocols.CloudStorage.CloudStorageManager.ICloudStorageManager>();

		public static MailClient.Protocols.OnlineMeeting.OnlineMeetingManager.IOnlineMeetingManager OnlineMeetingManager =>
			ServiceProvider.GetRequiredService<MailClient.Protocols.OnlineMeeting.OnlineMeetingManager.IOnlineMeetingManager>();

		public static MailClient.Weather.IWeatherProvider WeatherProvider => ServiceProvider.GetRequiredService<MailClient.Weather.IWeatherProvider>();

		internal static CertificatePolicyManager CertificatePolicyManager
		{
			get { return certificatePolicyManager!; }
			private set { certificatePolicyManager = value; }
		}

		/// <summary>
		/// Loaded in InitOnBackground after the data stores open; null before that.
		/// </summary>
		public static ReadOnlyCollection<TimeZoneInfo>? SystemTimeZones => systemTimeZones;

		/// <summary>
		/// Becomes true in InitUI as soon as the main form is created and set as the context's main
		/// form.
		/// </summary>
		public static bool Initialized { get; private set; }

		public static string ExecutablePath { get; }

		public static string Directory { get; }

		public static string ResourcePath { get; }

		internal static MailClient.Abstractions.UI.Notifications.UnreadBadge? UnreadBadge { get; private set; }

		internal static IErrorReporterFactory? ErrorReporterFactory => errorReporterFactory;

		private static MenuManager MenuManager { get; set; } = null!;

		/// <summary>
		/// Avatar and translation caches share the same caches directory; the translation cache
		/// adds its own subfolder in InitOnBackground.
		/// </summary>
		private static string AvatarCacheLocation => MacApi.FoundationStatic.CachesDirectory(true);

		internal static string MailTranslationsCacheLocation => MacApi.FoundationStatic.CachesDirectory(true);

		public static HangManager? HangManager { get; private set; }

		public static string? CliDbLocation { get; private set; }

		/// <summary>
		/// Falls back to the default database folder until Main has resolved the location.
		/// </summary>
		public static string DbLocation => dbLocation ?? CommonSettings.DefaultDBLocation;

		internal static MultipleFormsApplicationContext Context
		{
			get { return context!; }
			set { context = value; }
		}

		internal static FormSplashScreen? SplashScreen { get; private set; }

		internal static Form OnTopForm
		{
			get { return MailClient.Common.UI.MessageBox.OnTopForm; }
			set { MailClient.Common.UI.MessageBox.OnTopForm = value; }
		}

		/// <summary>
		/// Returns the folder holding the executable; when running as a store app it reads the
		/// process path directly instead of ExecutablePath.
		/// </summary>
		private static string? InitDirectory()
		{
			if (!MailClient.Licensing.MicrosoftStore.MicrosoftStoreAPI.IsRunningAsStoreApp())
				return Path.GetDirectoryName(ExecutablePath);
			return Path.GetDirectoryName(Environment.ProcessPath);
		}

		[STAThread]
		public static int Main(string[] args)
		{
			// Read before anything else so standard output and error are captured from the very
			// start; both captures need a logging directory. InitOnBackground writes these
			// registry values back from Settings, so a change takes effect on the next launch.
			string loggingDirectory = RegistrySettings.GetValue<string>(LoggingDirectorySettingsKey, string.Empty, null);
			if (RegistrySettings.GetValue<bool>("CaptureStdOut", false, null) && !string.IsNullOrEmpty(loggingDirectory))
				StdOutDup = new MacApi.Posix.LibC.Dup2(DesktopTracing.GetProtocolFilename("", "StdOut", loggingDirectory, true), MacApi.Posix.LibC.FileNo.StdOut, "w");
			if (RegistrySettings.GetValue<bool>("CaptureStdErr", false, null) && !string.IsNullOrEmpty(loggingDirectory))
				StdErrDup = new MacApi.Posix.LibC.Dup2(DesktopTracing.GetProtocolFilename("", "StdErr", loggingDirectory, true), MacApi.Posix.LibC.FileNo.StdErr, "w");

			// Returns -1 when a pending rename would replace files of this installation (see
			// CheckPendingReboot).
			if (!CheckPendingReboot())
				return -1;

			// Visual styles and text rendering defaults must be set before any window is created;
			// the container is built here so Telemetry and the other container-backed properties
			// work in every later branch.
			QueryTextConverter.CultureSource = CultureChanger.Instance;
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			SetUpDependencyInjection();
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

			argumentList = new List<string>(args);
			// Sets the UI culture before any localized string or form is loaded.
			ReadCultureSettings();

			int index;
			// /profile needs three following values: process ID, duration and a last argument
			// passed through to MonoProfiling; e.g. "/profile 1234 30 out" has index 0 and 0+3 <
			// 4. Missing or non-numeric values return 1.
			if ((index = argumentList.IndexOf("/profile")) != -1)
			{
				if (index + 3 < argumentList.Count && int.TryParse(argumentList[index + 1], out int profilePid) && int.TryParse(argumentList[index + 2], out int profileDuration))
				{
					MonoProfiling.Profile(profilePid, profileDuration, argumentList[index + 3]);
					return 0;
				}
				return 1;
			}
			// /gcdump needs a process ID and one more argument; anything shorter or non-numeric
			// returns 1.
			if ((index = argumentList.IndexOf("/gcdump")) != -1)
			{
				if (index + 2 < argumentList.Count && int.TryParse(argumentList[index + 1], out int dumpPid))
				{
					MonoProfiling.GcDump(dumpPid, argumentList[index + 2]);
					return 0;
				}
				return 1;
			}

			// Set before the theme editor branch so both modes start from the branding's default
			// color theme.
			ThemeManager.FallbackTheme = BrandingUtils.GetDefaultColorTheme();

			// Theme editor mode installs the same exception hooks as the main path but starts
			// neither the browser nor the mail database.
			if (argumentList.IndexOf("/themeeditor") != -1)
			{
				errorReporterFactory = new ErrorReporterFactory(MailClient.Licensing.LicensingManager.HwGuid);
				Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
				AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionEventHandlerCallback;
				Application.ThreadException += ThreadExceptionEventHandlerCallback;
				CefExceptions.ExceptionOccurred += CefExceptions_ExceptionOccurred;
				CefConsoleMessages.ConsoleMessage += CefConsoleMessages_ConsoleMessage;
				ObjCRuntime.Runtime.MarshalManagedException += MarshalledManagedExceptionHandler;
				Marshalling.Initialize();
				// ErrorReporterMain returns the user's restart choice; false ends this process
				// with 0, true continues the normal launch.
				if (argumentList.IndexOf("/report") != -1 && !ErrorReporterMain(argumentList))
					return 0;
				try
				{
					string themeDbLocation = CmdArgsParser.GetFullPathForKey(argumentList, "/dblocation", null, StringComparison.OrdinalIgnoreCase) ?? CommonSettings.DefaultDBLocation;
					// Exceptions while checking or connecting to another editor are swallowed and
					// a new editor is started; a running editor for the same folder is only
					// activated.
					if (IsOtherThemeEditorInstanceRunning(themeDbLocation) == OtherInstanceState.Running)
					{
						using (IThemeEditorApplication themeEditor = ConnectToPreviousThemeEditorInstance())
						{
							themeEditor?.Activate();
							return 0;
						}
					}
				}
				catch
				{
				}
				return MailClient.ThemeEditor.Program.MainThemeEditor(args);
			}

			// Registers the client as default handler and exits; a failure is shown to the user
			// but still exits with 0.
			if (argumentList.IndexOf("/spadreinstall") != -1)
			{
				try
				{
					MailClient.Utils.Integration.SetAsDefaultClient();
				}
				catch (IntegrationException ex)
				{
					MessageBox.Show(ex.Message);
				}
				return 0;
			}

			// These switches need no work in this process and exit at once.
			if (argumentList.IndexOf("/spadshowicons") != -1 || argumentList.IndexOf("/spadhideicons") != -1)
				return 0;

			// From here on every unhandled exception path feeds ErrorReporterFactory, either
			// through ExceptionHandler or through the silent-report delegates given to the shared
			// libraries.
			CommonUIUtils.UIThreadManagedId = Thread.CurrentThread.ManagedThreadId;
			errorReporterFactory = new ErrorReporterFactory(MailClient.Licensing.LicensingManager.HwGuid);
			RegistrySettings.ErrorReporterFactory = errorReporterFactory;
			MailClient.Abstractions.Utils.ErrorReporting.SilentErrorReport = e => ErrorReporterFactory!.Create().ReportException(e, ReporterMode.Silent);
			MailClient.Security.Utils.Tracing.SilentErrorReport = e => ErrorReporterFactory!.Create().ReportException(e, ReporterMode.Silent);
			// All unhandled exceptions are routed to ExceptionHandler: AppDomain, Windows Forms
			// thread exceptions, CEF exceptions, and managed exceptions marshalled to native code.
			Application.SetUnhandledExceptionMode(UnhandledExceptionMode.ThrowException);
			AppDomain.CurrentDomain.UnhandledException += UnhandledExceptionEventHandlerCallback;
			Application.ThreadException += ThreadExceptionEventHandlerCallback;
			CefExceptions.ExceptionOccurred += CefExceptions_ExceptionOccurred;
			CefConsoleMessages.ConsoleMessage += CefConsoleMessages_ConsoleMessage;
			ObjCRuntime.Runtime.MarshalManagedException += MarshalledManagedExceptionHandler;
			Marshalling.Initialize();
			Marshalling.InvokeForm.Icon = BrandingUtils.ApplicationIcon;

			int result = 0;
			// Runs the process as an IMAP logger when the arguments ask for it and then exits with
			// 0.
			if (ImapLogger.TryRunAsImapLogger(args))
				return result;
			// CEF helper processes and load failures return here; only -1 continues.
			if (-1 != (result = InitBrowser(args)))
				return result;

			// The filter is added to the list as well so Main removes it after the message loop.
			var appDelegateFilter = new AppDelegateMessageFilter(SharedInstance);
			messageFilters.Add(appDelegateFilter);
			Application.AddMessageFilter(appDelegateFilter);

			// The profile manager opens when there are no arguments and the ShowProfileManager
			// registry value is 1, when /profilemanager or /p is given in any letter case, or when
			// Alt alone is held at launch.
			if ((args.Length == 0 && RegistrySettings.GetValue<int>("ShowProfileManager", 0, null) == 1) ||
				argumentList.FindIndex(a => a.Equals("/profilemanager", StringComparison.OrdinalIgnoreCase)) != -1 ||
				argumentList.FindIndex(a => a.Equals("/p", StringComparison.OrdinalIgnoreCase)) != -1 ||
				Control.ModifierKeys == Keys.Alt)
			{
				int? profileManagerResult = ShowProfileManager(ref args);
				if (profileManagerResult.HasValue)
					return profileManagerResult.Value;
			}

			// A /dblocation argument sets both folders and CliDbLocation to the same full path;
			// invalid characters exit with -9 and missing permission with -8.
			string? cliDbLocation = CmdArgsParser.GetFullPathForKey(argumentList, "/dblocation", null, StringComparison.OrdinalIgnoreCase);
			if (cliDbLocation != null)
			{
				try
				{
					string fullPath = PathUtils.GetFullPath(cliDbLocation);
					dbLocation = fullPath;
					dbLocationLocal = fullPath;
					CliDbLocation = fullPath;
				}
				catch (ArgumentException)
				{
					MessageBox.Show(string.Format(Resources.UI.Forms.DatabaseLocationInvalidCharacter, cliDbLocation), Resources.UI.Forms.InvalidDatabaseLocation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return ReturnValues.InvalidPathError;
				}
				catch (NotSupportedException)
				{
					MessageBox.Show(string.Format(Resources.UI.Forms.DatabaseLocationInvalidCharacter, cliDbLocation), Resources.UI.Forms.InvalidDatabaseLocation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return ReturnValues.InvalidPathError;
				}
				catch (System.Security.SecurityException)
				{
					MessageBox.Show(string.Format(Resources.UI.Forms.DatabaseLocationNoPermission, cliDbLocation), Resources.UI.Forms.InvalidDatabaseLocation, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return ReturnValues.UnauthorizedAccessError;
				}
			}

			// Repair and backup run as separate tools with args, which the profile manager may
			// have rewritten to include /dblocation.
			if (argumentList.IndexOf("/dbrepair") != -1)
				return MailClient.DbRepair.Program.MainDbRepair(args);
			if (argumentList.IndexOf("/dbbackup") != -1)
				return MailClient.DbBackup.Program.MainDbBackup(args);

			// Telemetry must be resolved here, after the container is built and before
			// InitOnBackground calls Initialize on it.
			Telemetry = ServiceProvider.GetRequiredService<MailClient.Utils.Telemetry>();
			Telemetry.AddTimedEntry("Program.Startup", true);
			FrameworkWorkarounds.FixUriSchemes();
			FrameworkWorkarounds.FixDefaultProxy();
			// Connection defaults: no Expect: 100-continue handshake, at most five concurrent
			// connections per endpoint, and TCP keep-alive after 10000 ms idle with probes every
			// 5000 ms.
			ServicePointManager.Expect100Continue = false;
			ServicePointManager.DefaultConnectionLimit = 5;
			// The loop only ORs the Tls11 and Tls12 flags into whatever protocols are already
			// enabled; no existing flag is removed.
			SecurityProtocolType protocols = ServicePointManager.SecurityProtocol;
			foreach (SecurityProtocolType protocol in Enum.GetValues<SecurityProtocolType>())
			{
				if (protocol == SecurityProtocolType.Tls11)
					protocols |= SecurityProtocolType.Tls11;
				else if (protocol == SecurityProtocolType.Tls12)
					protocols |= SecurityProtocolType.Tls12;
			}
			ServicePointManager.SecurityProtocol = protocols;
			// The two numbers are the keep-alive time and the interval in milliseconds.
			ServicePointManager.SetTcpKeepAlive(true, 10000, 5000);

			if (argumentList.IndexOf("/guitest") != -1)
				MailClient.Protocols.InteractionController.RunningGUITest = true;

			bool migratePreview = false;
			string previewDbLocation = CommonSettings.PreviewDBLocation;
			// Without a complete command-line location, the registry DBLocation value is used for
			// both folders; when it is empty, UseLocalProfiles = 1 selects separate default
			// roaming and local folders, otherwise both use the default folder.
			if (CliDbLocation == null || dbLocation == null || dbLocationLocal == null)
			{
				dbLocation = RegistrySettings.GetValue<string>("DBLocation", string.Empty, null);
				if (string.IsNullOrEmpty(dbLocation))
				{
					if (RegistrySettings.GetValue<int>("UseLocalProfiles", 0, null) == 1)
					{
						dbLocation = CommonSettings.DefaultDBLocation;
						dbLocationLocal = CommonSettings.DefaultDBLocationLocal;
					}
					else
					{
						dbLocationLocal = dbLocation = CommonSettings.DefaultDBLocation;
					}
				}
				else
				{
					dbLocationLocal = dbLocation;
				}

				// A preview-build location in the registry is adopted as DBLocation only if
				// DBLocation is absent. Otherwise, if the default preview folder holds
				// settings.dat and the resolved folder does not, the preview data is marked for
				// migration further down.
				string? registryPreviewLocation = RegistrySettings.GetValue<string>("DBLocationPreview", null, null);
				if (registryPreviewLocation != null && registryPreviewLocation != previewDbLocation)
				{
					if (RegistrySettings.GetValue<string>("DBLocation", null, null) == null)
					{
						RegistrySettings.SetValue<string>("DBLocation", registryPreviewLocation, null);
						RegistrySettings.SetValue<string>("DBLocationPreview", null, null);
						dbLocation = registryPreviewLocation;
					}
				}
				else if (System.IO.Directory.Exists(previewDbLocation) && File.Exists(Path.Combine(previewDbLocation, "settings.dat")))
				{
					if (!System.IO.Directory.Exists(dbLocation) || !File.Exists(Path.Combine(dbLocation, "settings.dat")))
						migratePreview = true;
				}
			}

			// Reading the instance forces the filter to be created now.
			_ = CtrlClickFilter.Instance;
			// Raises the open-file limit to the allowed value closest to 100000.
			MacApi.Posix.LibC.SetMaxNumberOfOpenFilesClosestTo(100000ul);
			// The IPC notification receiver is keyed to the full database path, matching the
			// per-database instance lock taken below.
			MailClient.Mac.Ipc.NotificationReceiver.Initialize(SharedInstance, PathUtils.GetFullPath(DbLocation));
			MenuManager = new MenuManager();

			try
			{
				// Creates the database folder early; an IO or permission failure exits with -11
				// before any data is touched.
				System.IO.Directory.CreateDirectory(dbLocation ?? CommonSettings.DefaultDBLocation);
			}
			catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
			{
				MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorWhenLoadingDatabase, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return ReturnValues.DbLocationIOError;
			}

			// Lets crash reports include the database location from this point on.
			errorReporterFactory.RetrieveDbLocation(dbLocation ?? CommonSettings.DefaultDBLocation);

			if (argumentList.IndexOf("/registerstartup") != -1)
			{
				try
				{
					MailClient.Utils.Integration.RegisterRunAtStartup();
				}
				catch (IntegrationException ex)
				{
					MessageBox.Show(ex.Message);
				}
				return 0;
			}

			// The uninstall prompt targets the preview folder when a migration is pending and the
			// default folder otherwise, never a custom location. The default button is No; Yes
			// deletes the folder recursively and clears all registry settings.
			if (argumentList.IndexOf("/askuninstall") != -1)
			{
				string databaseFolder = migratePreview ? CommonSettings.PreviewDBLocation : CommonSettings.DefaultDBLocation;
				try
				{
					if (System.IO.Directory.Exists(databaseFolder))
					{
						if (MessageBox.Show(Resources.UI.Forms.DoYouWantToDeleteTheDatabaseFolder, Resources.UI.Forms.DeleteDatabase, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
						{
							System.IO.Directory.Delete(databaseFolder, true);
							RegistrySettings.Clear();
						}
					}
					// The preview registry value is cleared whatever the answer, so the migration
					// is not offered again.
					if (migratePreview)
						RegistrySettings.SetValue<string>("DBLocationPreview", null, null);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message);
				}
				return 0;
			}

			// The storage log must be ready before the migration and the data stores opened below
			// write anything.
			DataStore.InitializeLog(Path.Combine(dbLocation ?? CommonSettings.DefaultDBLocation, "Logs"));

			if (argumentList.IndexOf("/report") != -1 && !ErrorReporterMain(argumentList))
				return 0;

			// Moves every entry of the preview roaming and local folders into the current ones,
			// then deletes each emptied source folder and clears the preview registry value.
			if (migratePreview)
			{
				var moves = new[]
				{
					new { From = previewDbLocation, To = dbLocation },
					new { From = CommonSettings.PreviewDBLocationLocal, To = dbLocationLocal }
				};
				foreach (var move in moves)
				{
					System.IO.Directory.CreateDirectory(move.To);
					foreach (string entry in System.IO.Directory.EnumerateFileSystemEntries(move.From, "*"))
					{
						string target = Path.Combine(move.To, Path.GetFileName(entry));
						if (File.Exists(target) || System.IO.Directory.Exists(target))
						{
							// Existing targets are renamed first: "main.dat" becomes
							// "main.dat.bak"; if that exists too, "main.dat.0.bak" is tried, then
							// "main.dat.1.bak", and so on.
							string backup = target + ".bak";
							int counter = 0;
							while (File.Exists(backup) || System.IO.Directory.Exists(backup))
							{
								backup = target + "." + counter.ToString() + ".bak";
								counter++;
							}
							File.Move(target, backup);
						}
						File.Move(entry, target);
					}
					System.IO.Directory.Delete(move.From);
				}
				RegistrySettings.SetValue<string>("DBLocationPreview", null, null);
			}

			// First check does not wait. If a lock is held but no previous instance can be reached
			// over IPC, the check is repeated with a 10 s wait so a lock that is being released
			// can still be acquired.
			OtherInstanceState instanceState = IsOtherMailClientInstanceRunning(dbLocationLocal, 0);
			if (instanceState == OtherInstanceState.Running)
			{
				bool previousInstanceExists = false;
				try
				{
					previousInstanceExists = MailClientApplicationClient.PreviousInstanceExists(dbLocationLocal);
				}
				catch
				{
				}
				if (!previousInstanceExists)
					instanceState = IsOtherMailClientInstanceRunning(dbLocationLocal, 10000);
			}

			// ForwardToPreviousInstance returns true when it handled the arguments or failed; with
			// /restart it returns false after the old instance's lock is free, and startup
			// continues here.
			if (instanceState == OtherInstanceState.Running && ForwardToPreviousInstance(argumentList, out int forwardResult))
				return forwardResult;

			// Another user holds the lock for this database, so the process cleans up CEF and
			// exits after a message.
			if (instanceState == OtherInstanceState.RunningAsOtherUser)
			{
				Uninitialize();
				UninitializeCef();
				MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI_base.OtherInstanceRunningAsDifferentUser, Application.ProductName, MessageBoxIcon.Warning));
				return 0;
			}

			string[] dbRepairArgs = Array.Empty<string>();
			bool dbRepairNeeded = false;
			// check_db.txt marks a run in progress. Uninitialize deletes it, and ExceptionHandler
			// writes "/checkall" into it after a database error. If it still exists here, the
			// repair form runs first with its text as extra argument, e.g. ["/dblocation", path,
			// "/checkall"]; otherwise an empty marker is created.
			if (!System.IO.Directory.Exists(dbLocation))
			{
				try
				{
					System.IO.Directory.CreateDirectory(dbLocation);
				}
				catch (Exception ex)
				{
					if (ex is DirectoryNotFoundException || ex is UnauthorizedAccessException)
					{
						MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.WrongDatabaseLocation, Resources.UI.Forms.ErrorWhenLoadingDatabase, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						dbLocation = dbLocationLocal = CommonSettings.DefaultDBLocation;
					}
				}
			}
			else if (File.Exists(Path.Combine(dbLocation, "check_db.txt")))
			{
				try
				{
					dbRepairExtraArgs = File.ReadAllText(Path.Combine(dbLocation, "check_db.txt"));
				}
				catch (SystemException)
				{
				}
				// dbRepairExtraArgs stays empty if the marker cannot be read, and repair still
				// runs.
				dbRepairArgs = new[] { "/dblocation", dbLocation, dbRepairExtraArgs };
				dbRepairNeeded = true;
			}
			else
			{
				try
				{
					File.Create(Path.Combine(dbLocation, "check_db.txt")).Close();
				}
				catch (UnauthorizedAccessException)
				{
					MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.DatabaseLocationNotAccessibleUnauthorized, dbLocation), BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return ReturnValues.UnauthorizedAccessError;
				}
				catch (DirectoryNotFoundException ex)
				{
					// The exception is enriched with path details and rethrown so the crash report
					// shows which folder was missing.
					ex.Data["dir"] = dbLocation;
					ex.Data["dirExists"] = System.IO.Directory.Exists(dbLocation);
					ex.Data["combinedPath"] = Path.Combine(dbLocation, "check_db.txt");
					throw;
				}
				catch (IOException ex)
				{
					MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorWhenLoadingDatabase, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return ReturnValues.DbLocationIOError;
				}
			}

			// The upgrade pre-check runs only outside the store build; a false result exits with 0
			// after releasing CEF.
			if (!MailClient.Licensing.MicrosoftStore.MicrosoftStoreAPI.IsRunningAsStoreApp() && !MailClient.Licensing.UpgradePreCheck.Check(true))
			{
				Uninitialize();
				UninitializeCef();
				return 0;
			}

			// From here on Application.Run blocks. The splash screen or repair form becomes the
			// main form and starts background initialization when it is shown or when repair
			// finishes.
			MainThreadManagedId = Thread.CurrentThread.ManagedThreadId;
			try
			{
				Context = new MultipleFormsApplicationContext();
				InitializeSplashScreen(dbRepairNeeded, dbRepairArgs);
				// CEF initialization needs the resolved dbLocation for its log path and has to
				// finish before the message loop starts.
				FinishInitBrowser();
				Logger?.WmDebugWriteLine("After FinishInitBrowser()");
				ObjCRuntime.Class.ThrowOnInitFailure = false;
				MenuManager.ShowAllItemsInAppMenu = true;
				// Posted so the main form becomes visible once the message loop is running.
				Marshalling.InvokeForm.BeginInvoke(new Action(() =>
				{
					Context.MainForm.Visible = true;
				}));
				Application.Run(Context);
				// A non-zero code means repair or background init asked to stop, so cleanup runs
				// and that code is returned.
				if (ExitCode != 0)
				{
					Uninitialize();
					UninitializeCef();
					return ExitCode;
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("BFE: " + ex?.ToString());
				// An exception escaping the loop goes to ExceptionHandler, which may terminate the
				// process before the cleanup below runs.
				FilterException(ex!);
			}

			// Normal exit: filters are removed, then Uninitialize (which does nothing if it
			// already ran) and CEF shutdown, then the log is flushed and the logger's watchdog
			// stopped.
			foreach (IMessageFilter filter in messageFilters)
				Application.RemoveMessageFilter(filter);

			Uninitialize();
			UninitializeCef();
			Logger?.WmDebugWriteLine("After UninitializeCef()");
			Trace.Flush();
			Logger?.UnhookLogging();
			Logger?.StopWatchDog();
			return 0;
		}

		/// <summary>
		/// Returns false only on Windows, when a pending file rename touches the installation
		/// folder; every missing value or other platform lets startup continue.
		/// </summary>
		private static bool CheckPendingReboot()
		{
			if (!OperatingSystem.IsWindows())
				return true;

			// Once this build's version has been recorded by InitOnBackground, later launches skip
			// the check.
			string lastRunningVersion = RegistrySettings.GetValue<string>("LastRunningVersion", string.Empty, null);
			if (!string.IsNullOrEmpty(lastRunningVersion) && lastRunningVersion == "10.4.5674.0")
				return true;

			Microsoft.Win32.RegistryKey? sessionManager = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Control\\Session Manager");
			if (sessionManager == null)
				return true;

			string? installPath = Path.GetDirectoryName(ExecutablePath);
			if (installPath == null)
				return true;

			// The value must be a multi-string; any other type or absence means nothing is
			// pending.
			if (!(sessionManager.GetValue("PendingFileRenameOperations") is string[] pendingOperations))
				return true;

			// Each entry has the prefixes "*1", "*2" and "\??\" removed in that order, without
			// regard to case; "*1\??\C:\App\x.dll" becomes "C:\App\x.dll", which matches an
			// install path of C:\App.
			if (pendingOperations
				.Select(s => TrimPrefix(TrimPrefix(TrimPrefix(s, "*1"), "*2"), "\\??\\"))
				.Any(f => f.StartsWith(installPath, StringComparison.InvariantCultureIgnoreCase)))
			{
				MessageBox.Show(Resources.UI.Forms.RebootRequiredDescription, Resources.UI.Forms.RebootRequiredTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns 0 when the dialog is cancelled, which makes Main exit; null means continue with
		/// args rewritten to the chosen profile.
		/// </summary>
		private static int? ShowProfileManager(ref string[] args)
		{
			using (var profileManager = new FormProfileManager())
			{
				profileManager.ShowInTaskbar = true;
				profileManager.ShowDialog();
				// Any result other than OK, including closing the window, counts as cancel.
				if (profileManager.DialogResult != DialogResult.OK)
					return 0;

				RegistrySettings.SetValue<string>("LastStartedProfilePath", profileManager.SelectedProfile.Path, null);
				// An existing /dblocation value is replaced in place; otherwise the pair is
				// appended, so the CLI location parsing in Main picks up the chosen profile.
				int index = argumentList.FindIndex(a => a.Equals("/dblocation", StringComparison.OrdinalIgnoreCase));
				if (index != -1)
				{
					argumentList[index + 1] = profileManager.SelectedProfile.Path;
				}
				else
				{
					argumentList.Add("/dblocation");
					argumentList.Add(profileManager.SelectedProfile.Path);
				}
				if (profileManager.Offline)
					argumentList.Add("/offline");
				// args is replaced by reference so the repair and backup tools receive the chosen
				// profile as well.
				args = argumentList.ToArray();
				return null;
			}
		}

		/// <summary>
		/// Unknown culture names fall back to the current formatting culture, so the UI culture is
		/// always set to some culture.
		/// </summary>
		private static void ReadCultureSettings()
		{
			string? culture = ReadCultureFromRegistry();
			if (culture == null)
				culture = Thread.CurrentThread.CurrentCulture.Name;
			try
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
			}
			catch (Exception)
			{
				Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
			}
		}

		/// <summary>
		/// Returns null on any failure so ReadCultureSettings uses the current culture instead.
		/// </summary>
		private static string? ReadCultureFromRegistry()
		{
			try
			{
				string name = DateTimeUtils.PreferredCulture.Name;
				string[] parts = name.Split("-", StringSplitOptions.None);
				// Chinese names whose second part is neither Hans nor CN get Hans inserted:
				// "zh-TW" is split into ["zh", "TW"] and rebuilt as "zh-Hans-TW", and the Name
				// that CultureInfo reports for it is returned.
				if (parts.Length >= 2 && parts[0] == "zh" && parts[1] != "Hans" && parts[1] != "CN")
					name = new CultureInfo(string.Join("-", new[] { parts[0], "Hans" }.Concat(parts[1..]))).Name;
				if (!string.IsNullOrEmpty(name))
					return name;
			}
			catch
			{
			}
			return null;
		}

		/// <summary>
		/// Chooses between the repair form and the plain splash screen; either becomes the
		/// context's main form until InitUI replaces it with the real main form.
		/// </summary>
		private static void InitializeSplashScreen(bool dbRepairNeeded, string[] dbRepairArgs)
		{
			if (dbRepairNeeded)
			{
				MailClient.DbRepair.FormCheck formCheck = MailClient.DbRepair.Program.CreateFormCheck(dbRepairArgs);
				SplashScreen = formCheck;
				Context.MainForm = formCheck;
				// The handler removes itself after the first call, so repair finishing twice
				// cannot start initialization twice.
				EventHandler? onFinished = null;
				onFinished = (sender, e) =>
				{
					var finishedForm = (MailClient.DbRepair.FormCheck)sender!;
					if (!finishedForm.Succeeded)
					{
						ExitCode = ReturnValues.DatabaseRepairError;
						Context.ExitThread();
					}
					else
					{
						finishedForm.CleanSplashScreen();
						RunInitOnBackground();
					}
					finishedForm.Finished -= onFinished;
				};
				formCheck.Finished += onFinished;
				return;
			}

			// Background initialization starts only after the splash screen has been shown, once
			// its window exists.
			SplashScreen = new FormSplashScreen();
			SplashScreen.ShowInTaskbar = false;
			Context.MainForm = SplashScreen;
			EventHandler? onShown = null;
			onShown = (sender, e) =>
			{
				RunInitOnBackground();
				SplashScreen.Shown -= onShown;
			};
			SplashScreen.Shown += onShown;
		}

		/// <summary>
		/// Runs InitOnBackground on the thread pool, then posts InitUI to the UI thread; all
		/// failure paths end the application context and store the exit code for Main.
		/// </summary>
		private static void RunInitOnBackground()
		{
			Task.Run(() =>
			{
				int exitCode;
				try
				{
					try
					{
						// During shutdown an init exception is ignored and the task ends without
						// touching ExitCode.
						exitCode = InitOnBackground();
					}
					catch (Exception) when (Marshalling.ShuttingDown)
					{
						return;
					}

					Logger?.WmDebugWriteLine($"After InitOnBackground(). ExitCode: {exitCode}");
					if (exitCode != 0)
					{
						Context.ExitThread();
					}
					else if (!Marshalling.InvokeForm.IsHandleCreated)
					{
						exitCode = -1;
						Context.ExitThread();
					}
					else
					{
						// Flow suppression keeps the background task's execution context out of
						// the posted InitUI call.
						using (ExecutionContext.SuppressFlow())
						{
							Marshalling.InvokeForm.BeginInvoke(new Action(() =>
							{
								bool exit = InitUI();
								Logger?.WmDebugWriteLine($"After InitUI(). Exiting {exit}");
								if (exit)
									Context.ExitThread();
							}));
						}
					}
				}
				catch (Exception ex)
				{
					// Exceptions go through the same crash handling as unhandled ones, then the
					// context is ended on the UI thread when a handle exists.
					if (!FilterException(ex))
						Console.WriteLine("BFE: " + ex?.ToString());
					exitCode = -1;
					if (!Marshalling.InvokeForm.IsHandleCreated)
						Context.ExitThread();
					else
						Marshalling.InvokeForm.BeginInvoke(new Action(() => Context.ExitThread()));
				}

				// Main returns this after the loop; e.g. a completed /importsettings run makes
				// InitOnBackground return -1, so the context exits and Main returns -1.
				ExitCode = exitCode;
				if (exitCode != 0)
					Marshalling.InvokeForm.BeginInvoke(new Action(() => Context.ExitThread()));
			});
		}

		/// <summary>
		/// Builds the non-UI state in a fixed order: data stores, settings, logging, scheduler,
		/// security, accounts, licensing, managers, then command-line actions. Returns 0 to go on
		/// to InitUI, a ReturnValues code on failure, or -1 when a command-line action finished the
		/// work.
		/// </summary>
		private static int InitOnBackground()
		{
			try
			{
				// /nocompactor opens the stores with the compactor disabled; otherwise the options
				// differ only in that flag.
				if (argumentList.IndexOf("/nocompactor") != -1)
				{
					DataStoreOptions options = DataStoreOptions.CreateIfNotExists | DataStoreOptions.DisableCompactor;
					DataStore = new DataStore(dbLocation, options);
					LocalDataStore = dbLocation == dbLocationLocal ? DataStore : new DataStore(dbLocationLocal, options);
				}
				else
				{
					DataStore = new DataStore(dbLocation, DataStoreOptions.CreateIfNotExists);
					LocalDataStore = dbLocation == dbLocationLocal ? DataStore : new DataStore(dbLocationLocal, DataStoreOptions.CreateIfNotExists);
				}
				// A fresh folder without main.dat gets an empty main datafile before anything
				// reads from it.
				if (!File.Exists(Path.Combine(dbLocation!, "main.dat")))
					EmptyMainDatafileStorage.CreateMainDatafile(DataStore);
			}
			catch (UnauthorizedAccessException)
			{
				// Error messages are shown on the UI thread through the invoke form while this
				// method runs on a pool thread.
				Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
				{
					MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.DatabaseLocationNotAccessibleUnauthorized, dbLocation), BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				});
				return ReturnValues.UnauthorizedAccessError;
			}
			catch (IOException ex)
			{
				Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
				{
					MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.DatabaseInitializationFailed, ex.Message), BrandingUtils.BrandName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				});
				return ReturnValues.InvalidPathError;
			}

			// Settings is read only from here on, after the data stores exist; TrySettings also
			// reports null until DataStore is set.
			systemTimeZones = TimeZoneInfo.GetSystemTimeZones(true);
			errorReporterFactory?.RetrieveApplicationGuid(Settings.ApplicationGUID);

			// The prompt to turn off diagnostic logs appears at most once every 3 days. Stored
			// ticks outside DateTime's range are reset to now, which also postpones the prompt.
			// E.g. last asked 4 days ago gives Days = 4 >= 3, so the state becomes Ask.
			int disableLoggingAskDays = 3;
			long lastAskedTicks = Settings.LastDisableLoggingAskedTicks;
			if (lastAskedTicks < DateTime.MinValue.Ticks || lastAskedTicks > DateTime.MaxValue.Ticks)
				Settings.LastDisableLoggingAskedTicks = lastAskedTicks = DateTime.UtcNow.Ticks;
			DateTime lastAsked = new DateTime(lastAskedTicks, DateTimeKind.Utc);
			DisableLoggingState disableLogging = (DateTime.UtcNow - lastAsked).Days >= disableLoggingAskDays ? DisableLoggingState.Ask : DisableLoggingState.Keep;
			if (argumentList.Contains("--disable-logs-enabled-warning"))
				disableLogging = DisableLoggingState.Keep;

			// The first enabled log key triggers the dialog; after that the state is Keep or
			// Disable, so the same answer applies to the remaining keys and to the account logs
			// below without asking again.
			foreach (string logKey in new[] { "LogDatabase", "LogImport", "LogXMPP", "LogFilters", "LogAppHang", "LogSecurity" })
			{
				if (Settings.GetDynamicKeyBoolValue(logKey, false))
				{
					if (disableLogging == DisableLoggingState.Ask)
					{
						disableLogging = showDisableLoggingDialog(disableLoggingAskDays, out bool answered) ? DisableLoggingState.Disable : DisableLoggingState.Keep;
						if (answered)
							Settings.LastDisableLoggingAskedTicks = DateTime.UtcNow.Ticks;
					}
					if (disableLogging == DisableLoggingState.Disable)
						Settings.SetDynamicKeyBoolValue(logKey, false);
				}
			}

			// Header written at the top of each trace file.
			MailClient.Utils.Tracing.FileHeader = Application.ProductName + " 10.4.5674+fcbf2a4bb4 (MAC)";
			MailClient.Utils.Tracing.GetProtocolFilenameImplementation = DesktopTracing.GetProtocolFilename;
			// The logger file name embeds the local start time to the second; if logging is off or
			// the file cannot be created, a null stream is used so Logger is never null after this
			// point.
			if (LoggingMessageFilter.IsEnabled)
			{
				try
				{
					System.IO.Directory.CreateDirectory(DesktopTracing.LogPath);
					string fileName = string.Format("WM Tracing {0:yyyy-MM-dd_HH-mm-ss}.log", DateTime.Now);
					Logger = new LoggingMessageFilter(Path.Combine(DesktopTracing.LogPath, fileName));
					AppDomain.CurrentDomain.ProcessExit += Logger.OnProcessExit;
				}
				catch (Exception)
				{
					Logger = new LoggingMessageFilter(StreamWriter.Null);
				}
			}
			else
			{
				Logger = new LoggingMessageFilter(StreamWriter.Null);
			}

			// Hang monitoring starts only when the LogAppHang setting is on.
			MailClient.Utils.Tracing.EnableTracing(Settings);
			if (Settings.LogAppHang)
				HangManager = new HangManager(true, true);

			// Mirrors the logging settings into the registry because Main reads them before the
			// database is opened; the ValueStored handler keeps the mirror current for later
			// changes.
			RegistrySettings.SetValue<string>(LoggingDirectorySettingsKey, Settings.GetLoggingDirectory(DesktopTracing.DefaultLogPath), null);
			RegistrySettings.SetValue<bool>("CaptureStdOut", Settings.CaptureStdOut, null);
			RegistrySettings.SetValue<bool>("CaptureStdErr", Settings.CaptureStdErr, null);
			Settings.ValueStored += (_, e) =>
			{
				if (e.Key == LoggingDirectorySettingsKey)
					RegistrySettings.SetValue<string>(LoggingDirectorySettingsKey, Settings.GetLoggingDirectory(DesktopTracing.DefaultLogPath), null);
				if (e.Key == "CaptureStdOut")
					RegistrySettings.SetValue<bool>("CaptureStdOut", Settings.CaptureStdOut, null);
				if (e.Key == "CaptureStdErr")
					RegistrySettings.SetValue<bool>("CaptureStdErr", Settings.CaptureStdErr, null);
			};

			// Defaults to true when the runtime major version is below 6; an explicit registry
			// value overrides that.
			if (RegistrySettings.GetValue<bool>("DontGoOfflineWhenNetworkDown", Environment.Version.Major < 6, null))
				MailClient.Accounts.AccountManager.DontGoOfflineWhenNetworkDown = true;

			if (MailClient.Utils.Tracing.TraceEnabled)
				MailClient.Utils.Tracing.InitializeLog(DesktopTracing.LogPath);

			Trace.WriteLine(string.Format("{0}: {1}, .NET: {2}, OS: {3}, CPU:{4}" + Environment.NewLine,
				BrandingUtils.BrandName,
				BrandingUtils.ShortVersion,
				Environment.Version,
				MailClient.Utils.Integration.GetOSVersionString(),
				MailClient.Utils.Integration.GetCPUBrand()));

			// The scheduler and the time-change and culture-change handlers are attached before
			// any account exists; a culture change clears the cached query texts and translations.
			Telemetry?.Initialize();
			Scheduler = new MailClient.Scheduler.Scheduler(GUIStatus.Instance);
			MailClient.Common.UI.SystemEvents.TimeChanged += FrameworkWorkarounds.SystemEvents_TimeChanged;
			MailClient.Common.UI.SystemEvents.TimeChanged += SystemEvents_TimeChanged;
			CultureChanger.Instance.Initialize(ErrorReporterFactory, Settings);
			CultureChanger.Instance.CultureChanged += (sender, e) =>
			{
				QueryTextConverter.ClearCachedValues();
				MailTranslationsCache.ResetCache();
			};
			TextRendererEx.DisableWindowsEmojiRendering = MailClient.Utils.Integration.DisableWindowsEmojiRendering;

			// The startup password dialog runs synchronously on the UI thread; declining it ends
			// startup with -5.
			if (MasterPasswordManager.IsStartupPasswordProtected)
			{
				bool quit = false;
				Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
				{
					if (!MasterPasswordManager.AskForStartupPasswordAtStartup())
						quit = true;
				});
				if (quit)
					return ReturnValues.PasswordProtectedError;
			}

			// /offline, or Ctrl held at launch and confirmed in a dialog, starts the accounts
			// offline.
			if (argumentList.IndexOf("/offline") != -1)
				Settings.Online = false;

			Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
			{
				if (Control.ModifierKeys == Keys.Control &&
					MailClient.Common.UI.MessageBox.Show(string.Format(Resources.UI.Forms.ClientDetectedCtrlKey, Application.ProductName, Application.ProductName), NullabilityExtensions.EnsureNotNull(Application.ProductName), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					Settings.Online = false;
				}
			});

			// Counts repairs per argument text: "/checkall" increments the key
			// "DbRepairExecutionCount./checkall".
			if (!string.IsNullOrEmpty(dbRepairExtraArgs))
			{
				string repairCountKey = "DbRepairExecutionCount." + dbRepairExtraArgs;
				Settings.SetDynamicKeyIntValue(repairCountKey, Settings.GetDynamicKeyIntValue(repairCountKey, 0) + 1);
			}

			// Counts launches that got this far, separate from ExecutionCount, which is
			// incremented later in StartupVersionCheck.
			Settings.ExecutionCount1++;
			MailClient.Commands.SynchronizationQueueSource.Factory = new MailClient.Commands.DefaultSynchronizationQueueFactory();

			// Registry value -1 (absent) means ignore unknown revocation status only on macOS; 0
			// means never ignore it, any positive value means always.
			int ignoreUnknownRevocationValue = RegistrySettings.GetValue<int>("IgnoreUnknownRevocationStatus", -1, null);
			bool ignoreUnknownRevocationStatus = ignoreUnknownRevocationValue >= 0 ? ignoreUnknownRevocationValue != 0 : OperatingSystem.IsMacOS();
			CertificatePolicyManager = new DesktopCertificatePolicyManager(Settings, ignoreUnknownRevocationStatus);
			ValidationChain.IgnoreUnknownRevocationStatus = ignoreUnknownRevocationStatus;
			InteractionController = new MailClient.Protocols.InteractionController(ErrorReporterFactory, CertificatePolicyManager, () => MailClient.Utils.Integration.AdvancedParameters);
			MailClient.Protocols.Imap.ImapAccount.LoggerFactory = new MailClient.Protocols.Imap.LoggerFactory();
			// InitCommon must run before the account manager because it creates the snippet list
			// passed to it; InitCommon2 must run after, since it reads
			// AccountManager.CategoryManager.
			InitCommon();
			AccountManager = new DesktopAccountManager(LocalDataStore, DataStore, Settings.Online, InteractionController, MasterPasswordManager, Settings, Snippets, s => Logger.WmDebugWriteLine(s));
			InitCommon2();

			// Default cloud storage configurations are looked up only while none exist and the
			// initialized flag is unset; the flag keeps this from running again.
			CloudStorageManager.GetCloudStorageProviders();
			if (!Settings.CloudStorageProvidersInitialized)
			{
				if (!CloudStorageManager.CloudStorageProvidersConfigurations.Any())
					CloudStorageManager.FindAndStoreDefaultConfigurations();
				Settings.CloudStorageProvidersInitialized = true;
			}
			OnlineMeetingManager.GetOnlineMeetingProviders();

			// The feature state and the query converter flags are kept in sync, and cached query
			// texts are cleared on every change.
			LicensingManager = new MailClient.Licensing.LicensingManager(AccountManager, MasterPasswordManager);
			MailClassificationFeature = new MailClassificationFeature(LicensingManager);
			QueryTextConverter.MailClassificationsSupported = BrandingUtils.Features.HasFlag(ApplicationFeatures.Classification);
			QueryTextConverter.MailClassificationsEnabled = MailClassificationFeature.Enabled;
			MailClassificationFeature.EnabledChanged += (sender, e) =>
			{
				QueryTextConverter.MailClassificationsEnabled = MailClassificationFeature.Enabled;
				QueryTextConverter.ClearCachedValues();
			};

			// Each binding account is replaced by its bound accounts, so logging is checked on the
			// accounts that actually carry a configuration.
			var allAccounts = new List<IAccount>();
			foreach (IAccount account in AccountManager.Accounts)
			{
				if (account is IBindingAccount bindingAccount)
				{
					foreach (IAccount boundAccount in bindingAccount.Accounts)
						allAccounts.Add(boundAccount);
					continue;
				}
				allAccounts.Add(account);
			}

			// Uses the same dialog state as the settings log keys above, so the user is asked at
			// most once per launch.
			foreach (IAccount account in allAccounts)
			{
				if (account.Configuration.EnableLog)
				{
					if (disableLogging == DisableLoggingState.Ask)
					{
						disableLogging = showDisableLoggingDialog(disableLoggingAskDays, out bool answered) ? DisableLoggingState.Disable : DisableLoggingState.Keep;
						if (answered)
							Settings.LastDisableLoggingAskedTicks = DateTime.UtcNow.Ticks;
					}
					if (disableLogging == DisableLoggingState.Disable)
						account.Configuration.EnableLog = false;
				}
			}

			errorReporterFactory?.RetrieveEmailAddress(AccountManager);

			// The updated config folder is tried first, then the bundled resources. An IOException
			// such as a missing file moves on to the next folder, and the first successful read
			// stops the loop.
			foreach (string configDirectory in new[] { ConfigFilesUpdater.ConfigFilesPath, ResourcePath })
			{
				string providersFile = Path.Combine(configDirectory, "providersTrackingPixel.xml");
				try
				{
					using (FileStream stream = File.OpenRead(providersFile))
						TrackingPixelProviders.RefreshProviders(stream);
				}
				catch (IOException)
				{
					continue;
				}
				break;
			}

			// Filter errors are reported to the status UI. The filter, quick action and avatar
			// managers need the account manager created above.
			MailFilterManager = new MailClient.Filters.MailFilterManager(AccountManager, new MailClient.Filters.UserRules.RuleManager(DataStore, AccountManager), CertificateStorageServices, Settings, ex => GUIStatus.Instance.ReportException(ex), InteractionController);
			QuickActionsManager = new MailClient.QuickActions.QuickActionsManager(DataStore);
			// Avatar lookups follow the account manager's online state through
			// AvatarManager_OnOfflineStatusChanged.
			AvatarManager = new MailClient.Avatar.DesktopAvatarManager(BrandingUtils.BrandName, 50, AccountManager.UserOnline, CommonSettings.UseAvatarLookup, DataStore.Location, AvatarCacheLocation, NullabilityExtensions.EnsureNotNull(Application.ProductName), Settings, null, false);
			AccountManager.OnlineChanged += AvatarManager_OnOfflineStatusChanged;
			ImageCacheAvatarInvalidator = new MailImageCacheAvatarInvalidator(AccountManager);
			// The translation cache folder name ends with a hash of the data store location, so
			// each profile keeps its own cache.
			MailTranslationsCache.Initialize(Path.Combine(Path.Combine(MailTranslationsCacheLocation, BrandingUtils.BrandName), "Translation Cache." + MailTranslationsCache.HashMD5(DataStore.Location)), MasterPasswordManager, Settings);
			CommonSettings.ShowMonogramAvatarsChanged += CommonSettings_OnShowMonogramAvatarsSettingChanged;
			CommonSettings.UseAvatarLookupChanged += CommonSettings_OnUseAvatarLookupSettingChanged;
			CommonSettings.LoadCommonUISettings();

			// First run gets a new application GUID, turns on the initial wizard and saves at
			// once, so the values survive a crash before shutdown.
			bool firstExecution = false;
			if (Settings.FirstExecution)
			{
				firstExecution = true;
				Settings.ApplicationGUID = Guid.NewGuid().ToString();
				errorReporterFactory?.RetrieveApplicationGuid(Settings.ApplicationGUID);
				Settings.FirstExecution = false;
				Settings.ShowInitialWizard = true;
				Settings.ForceSave();
			}

			// Display handlers are chosen by MIME type, with wildcard entries for any other text
			// or image type.
			DisplayHandlerRegistry.InitHandlerRegistry(new DisplayHandlerRegistry(new (string, IDisplayHandler)[]
			{
				("text/plain", new TextPlainHandler(MailCss.Provider)),
				("text/html", new TextHtmlHandler(MailCss.Provider)),
				("text/calendar", new TextCalendarHandler()),
				("text/*", new GenericHandler()),
				("image/*", new GenericHandler())
			}));

			// Command-line actions below may set exitAfterInit, which makes this method return
			// instead of letting InitUI show the main form.
			bool exitAfterInit = false;
			int exitCode = 0;
			string defaultSettingsFile = Path.Combine(Directory, "settings.xml");
			int argIndex = argumentList.IndexOf("/importsettings");
			if (argIndex != -1)
			{
				bool hasPassword = false;
				bool hasSettingsPassword = false;
				bool silent = false;
				string password = string.Empty;
				string importPath = string.Empty;
				string settingsPassword = string.Empty;
				// Tokens after /importsettings: -s for silent, -p and -sp each take the next token
				// as a password, and the first other token is the path and ends parsing. E.g.
				// "/importsettings -s -p pw1 s.xml" gives silent mode, password "pw1" and the full
				// path of s.xml.
				for (int i = argIndex + 1; i < argumentList.Count; i++)
				{
					if (argumentList[i].Equals("-s"))
					{
						silent = true;
					}
					else if (argumentList[i].Equals("-p"))
					{
						hasPassword = true;
						if (i < argumentList.Count - 1)
							password = argumentList[++i];
					}
					else if (argumentList[i].Equals("-sp"))
					{
						hasSettingsPassword = true;
						if (i < argumentList.Count - 1)
							settingsPassword = argumentList[++i];
					}
					else
					{
						importPath = PathUtils.GetFullPath(argumentList[i]);
						break;
					}
				}

				// A -p or -sp flag without a non-empty value makes the arguments invalid; omitting
				// the flag is valid.
				bool passwordValid = hasPassword && !string.IsNullOrEmpty(password) || !hasPassword;
				bool settingsPasswordValid = hasSettingsPassword && !string.IsNullOrEmpty(settingsPassword) || !hasSettingsPassword;
				// The path must name an existing file or be a well-formed absolute http or https
				// URL.
				bool pathValid = !string.IsNullOrEmpty(importPath) &&
					(File.Exists(importPath) || (importPath.StartsWith("http:") || importPath.StartsWith("https:")) && Uri.IsWellFormedUriString(importPath, UriKind.Absolute));

				// The non-short-circuit & evaluates all three checks; any failure shows an error
				// (unless silent) and returns -10.
				if (passwordValid & settingsPasswordValid & pathValid)
				{
					if (silent || MailClient.Common.UI.MessageBox.Show(Resources.UI.Forms.SettingsImportTryingToImport, Resources.UI.Forms.SettingsImportTryingToImportTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						Settings.DeleteValue("ShowInitialWizard");
						Settings.ShowInitialWizardThemeSelect = false;
						SilentMode silentMode = silent ? SilentMode.Silent : SilentMode.Interactive;
						var importer = new SettingsImporter(importPath, password, settingsPassword, silentMode);
						// Silent imports run inline and map ImportException to -10; interactive
						// imports run inside a modal progress form on the UI thread.
						if (silent)
						{
							try
							{
								importer.Import(CancellationToken.None, ImportTarget.Null, new ImportProgressNull());
							}
							catch (ImportException)
							{
								exitCode = ReturnValues.SettingImportError;
							}
						}
						else
						{
							var importerJob = new ImporterJob(Resources.UI.Forms.SettingsImportTryingToImportTitle, importer, ImportTarget.Null);
							Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
							{
								using (var progressForm = new formProgress(importerJob.Name, importerJob.ImportDataWorker, true) { StartPosition = FormStartPosition.CenterScreen })
								{
									progressForm.ShowDialog();
								}
							});
						}
						// Once an import was accepted, the process exits after init, and a
						// successful import is reported as -1.
						exitAfterInit = true;
					}
				}
				else
				{
					if (!silent)
						Marshalling.SafeInvoke(Marshalling.InvokeForm, () => MailClient.Common.UI.MessageBox.Show((IWin32Window?)null, Resources.UI.Forms.SettingsImportInvalidArguments, MessageBoxIcon.Error));
					exitCode = ReturnValues.SettingImportError;
					exitAfterInit = true;
				}
			}
			else if (firstExecution && File.Exists(defaultSettingsFile))
			{
				// On first run, a settings.xml in the executable folder is imported without asking
				// where possible; only a failure stops startup with -10.
				Settings.DeleteValue("ShowInitialWizard");
				Settings.ShowInitialWizardThemeSelect = false;
				var importer = new SettingsImporter(defaultSettingsFile, null, null, SilentMode.SilentIfPossible);
				try
				{
					importer.Import(CancellationToken.None, ImportTarget.Null, new ImportProgressNull());
				}
				catch (ImportException ex)
				{
					Marshalling.SafeInvoke(Marshalling.InvokeForm, () => MailClient.Common.UI.MessageBox.Show((IWin32Window?)null, ex.Message, MessageBoxIcon.Error));
					exitCode = ReturnValues.SettingImportError;
					exitAfterInit = true;
				}
			}

			// Tokens after /activate up to the next "/" switch are stored as the last activation
			// key, so the last one given wins; only the branded license source type is affected.
			argIndex = argumentList.IndexOf("/activate");
			if (argIndex != -1)
			{
				for (int i = argIndex + 1; i < argumentList.Count; i++)
				{
					if (argumentList[i].StartsWith("/"))
						break;
					string activationKey = argumentList[i];
					if (LicensingManager.Source is MailClient.Licensing.zaltaVikLicenseSource && !string.IsNullOrEmpty(activationKey))
						MailClient.Licensing.zaltaVikLicenseSource.LastActivationKey = activationKey;
				}
			}

			// Activation is attempted for /activate and on first run whenever a key is stored, but
			// only /activate ends the process afterwards.
			if (argIndex != -1 | firstExecution)
			{
				if (LicensingManager.Source is MailClient.Licensing.zaltaVikLicenseSource licenseSource && !string.IsNullOrEmpty(MailClient.Licensing.zaltaVikLicenseSource.LastActivationKey))
				{
					licenseSource.Activate(MailClient.Licensing.zaltaVikLicenseSource.LastActivationKey, false, false);
					if (argIndex != -1)
						exitAfterInit = true;
				}
			}

			// Deactivates and exits only when a stored key exists for the branded license source
			// type.
			argIndex = argumentList.IndexOf("/deactivate");
			if (argIndex != -1)
			{
				if (LicensingManager.Source is MailClient.Licensing.zaltaVikLicenseSource licenseSource && !string.IsNullOrEmpty(MailClient.Licensing.zaltaVikLicenseSource.LastActivationKey))
				{
					licenseSource.Deactivate(true);
					exitAfterInit = true;
				}
			}

			// CheckPendingReboot reads this value on later launches.
			RegistrySettings.SetValue<string>("LastRunningVersion", "10.4.5674.0", null);

			// A finished command-line action with code 0 is reported as -1 so RunInitOnBackground
			// ends the application instead of showing the main form.
			if (exitAfterInit)
				return exitCode == 0 ? -1 : exitCode;
			return 0;
		}

		/// <summary>
		/// Runs on the UI thread. Returns true when the application should exit without the main
		/// form, false once the main form is shown.
		/// </summary>
		private static bool InitUI()
		{
			// Creating a Control installs the Windows Forms synchronization context on this thread
			// when none is present.
			if (!(SynchronizationContext.Current is WindowsFormsSynchronizationContext))
				new Control();

			if (Thread.CurrentThread.CurrentUICulture != CultureChanger.Instance.CurrentCulture)
				Thread.CurrentThread.CurrentUICulture = CultureChanger.Instance.CurrentCulture;

			// Copies the UI culture into the registry once, so ReadCultureSettings finds it on
			// later launches before the database opens.
			if (!Settings.PropagatedCultureToRegistry)
			{
				RegistrySettings.SetValue<string>("CurrentCulture", CultureInfo.CurrentUICulture.Name, null);
				Settings.PropagatedCultureToRegistry = true;
			}

			// Logging hooks, theme loading and IM have to be set up before any form of the main UI
			// is created.
			Logger?.HookLogging();
			ThemeManager.Instance.InitSettingsLoader(new MailClient.UI.Themes.ThemeSettingsLoader());
			CommonThemeSetter.SetThemeSetterOverride(MailClient.UI.Themes.ThemeSetter.ThemeSetterInstance);
			Context.Reset();
			MailClient.IM.IMManager.Initialize();

			// Each filter is also stored in messageFilters so Main can remove it on exit.
			IMessageFilter mouseFilter = new MouseFilter();
			messageFilters.Add(mouseFilter);
			Application.AddMessageFilter(mouseFilter);
			IMessageFilter touchGestureFilter = new TouchGestureFilter();
			messageFilters.Add(touchGestureFilter);
			Application.AddMessageFilter(touchGestureFilter);

			// --disable-attachment-indexer skips the indexer; its log path is set only when the
			// LogIndexer setting is on, and --reindex-attachments forces a full reindex.
			if (!argumentList.Contains("--disable-attachment-indexer"))
			{
				string? indexerLogPath = Settings.LogIndexer ? DesktopTracing.LogPath : null;
				var indexerConfig = new MailClient.Interop.AttachmentIndexer.ExternalItemIndexerClientConfig(argumentList, dbLocation, true, indexerLogPath, 500);
				MailClient.Storage.AttachmentIndexer.AttachmentIndexer.Initialize(AccountManager, indexerConfig, argumentList.Contains("--reindex-attachments"));
			}

			foreach (ICertificateStorageService storageService in CertificateStorageServices)
				storageService.Initialize();

			// The main form replaces the splash screen as the context's main form; Initialized
			// becomes true before any wizard is shown.
			formMain mainForm = CreateMainForm();
			Context.MainForm = mainForm;
			Initialized = true;

			if (Settings.ShowInitialWizard)
			{
				using (var wizard = new wizardInitial())
				{
					// Mail folder nodes are loaded before the wizard so that new accounts can
					// appear in the main form.
					mainForm.GetActiveControlFolders(formMain.DisplayItemType.Mail)?.ForceLoadNodes(true);
					wizard.StartPosition = FormStartPosition.CenterScreen;
					wizard.Icon = BrandingUtils.ApplicationIcon;
					wizard.ShowInTaskbar = true;
					wizard.ShowIcon = true;
					HideSplashScreen();
					wizard.ShowDialog();
					// Closing the wizard for a Windows shutdown, or QuitBeforeRun being set, ends
					// the application without showing the main form.
					if (wizard.CloseReason == CloseReason.WindowsShutDown || QuitBeforeRun)
						return true;
				}
			}
			else if (!AccountManager.Accounts.Any() && !Settings.ShowLocalFolders)
			{
				// With no accounts and local folders hidden, the local folders are shown so the
				// main form is not empty.
				CommonSettings.ShowLocalFolders = true;
			}

			// One brand only: the What's New wizard appears when the client ran before and the
			// last stored version cannot be parsed or has a major number below 10.
			if (BrandingUtils.ShortBrandName == "zaltaVik")
			{
				Version.TryParse(Settings.LastStoredVersionNumber, out Version? lastVersion);
				if (Settings.ExecutionCount > 0)
				{
					if (lastVersion == null || lastVersion.Major < 10)
					{
						using (var whatsNew = new wizardInitial(wizardInitial.WizardType.WhatsNew))
						{
							whatsNew.StartPosition = FormStartPosition.CenterScreen;
							whatsNew.Icon = BrandingUtils.ApplicationIcon;
							whatsNew.ShowInTaskbar = true;
							whatsNew.ShowIcon = true;
							HideSplashScreen();
							whatsNew.ShowDialog();
						}
					}
				}
			}

			// Subscribed before Show so the handlers fire for this first form.
			Context.FirstFormLoaded += Context_FirstFormLoaded;
			Context.FirstFormShown += Context_FirstFormShown;
			mainForm.Show();
			return false;
		}

		/// <summary>
		/// Separate, reduced initialization for a fresh database at the given path: compactor off,
		/// offline account manager, dummy interaction controller and ignored filter errors. It
		/// builds a new container so container singletons bind to this store.
		/// </summary>
		public static void InitWithEmptyDb(string dbLocation)
		{
			Program.dbLocation = dbLocation;
			DataStore = new DataStore(dbLocation, DataStoreOptions.CreateIfNotExists | DataStoreOptions.DisableCompactor);
			EmptyMainDatafileStorage.CreateMainDatafile(DataStore);
			Logger = new LoggingMessageFilter(StreamWriter.Null);
			// The container's factories read the static properties when first resolved, so
			// DataStore is assigned before the container is rebuilt.
			SetUpDependencyInjection();
			InteractionController = new MailClient.Protocols.DummyInteractionController();
			Snippets = new SnippetList(DataStore);
			Telemetry = ServiceProvider.GetRequiredService<MailClient.Utils.Telemetry>();
			AccountManager = new DesktopAccountManager(DataStore, DataStore, false, InteractionController, MasterPasswordManager, Settings, Snippets, s => Logger.WmDebugWriteLine(s));
			MailFilterManager = new MailClient.Filters.MailFilterManager(AccountManager, new MailClient.Filters.UserRules.RuleManager(DataStore, AccountManager), CertificateStorageServices, Settings, ex => { }, InteractionController);
			QuickActionsManager = new MailClient.QuickActions.QuickActionsManager(DataStore);
			Marshalling.Initialize();
			LicensingManager = new MailClient.Licensing.LicensingManager(AccountManager, MasterPasswordManager);
			MailClassificationFeature = new MailClassificationFeature(LicensingManager);
			QueryTextConverter.MailClassificationsSupported = BrandingUtils.Features.HasFlag(ApplicationFeatures.Classification);
			QueryTextConverter.MailClassificationsEnabled = MailClassificationFeature.Enabled;
			MailClassificationFeature.EnabledChanged += (sender, e) =>
			{
				QueryTextConverter.MailClassificationsEnabled = MailClassificationFeature.Enabled;
				QueryTextConverter.ClearCachedValues();
			};
			if (errorReporterFactory == null)
				errorReporterFactory = new ErrorReporterFactory(MailClient.Licensing.LicensingManager.HwGuid);
			InitCommon();
			AvatarManager = new MailClient.Avatar.DesktopAvatarManager(BrandingUtils.BrandName, 50, false, CommonSettings.UseAvatarLookup, dbLocation, dbLocation, BrandingUtils.ShortBrandName, Settings, null, false);
			InitCommon2();
			MailTranslationsCache.Initialize(Path.Combine(dbLocation, "Translation Cache"), MasterPasswordManager, Settings);
			MailClient.Storage.AttachmentIndexer.AttachmentIndexer.Initialize(AccountManager, new MailClient.Interop.AttachmentIndexer.ExternalItemIndexerClientConfig(dbLocation, false, true, (string?)null, 500), false);
			Settings.SetCulture(Thread.CurrentThread.CurrentUICulture.Name);
			CultureChanger.Instance.Initialize(ErrorReporterFactory, Settings);
			MailClient.IM.IMManager.Initialize();
		}

		/// <summary>
		/// Shared by both initialization paths; snippets are kept when InitWithEmptyDb has already
		/// created them.
		/// </summary>
		private static void InitCommon()
		{
			if (snippets == null)
				Snippets = new SnippetList(DataStore);
			// Template images are embedded with MIME types derived from their file names.
			Templates = new MailClient.Storage.Application.Template.TemplateList(
				DataStore,
				filename => MailClient.Utils.Utils.MimeTypeFromFilename(filename),
				embeddedParts => new HtmlTemplateImageEmbeddingRewriterHandler(embeddedParts, filename => MailClient.Utils.Utils.MimeTypeFromFilename(filename)));
			EmoticonManager = new MailClient.Emoticons.Emoticons.EmoticonManager();
			StickersManager = new MailClient.Emoticons.Stickers.StickersManager();
			WidgetList = new MailClient.Widget.WidgetList(DataStore, Settings, NullabilityExtensions.EnsureNotNull(Application.ProductName), BrandingUtils.WidgetRssUrl);
			BackupManager = new MailClient.UI.Backup.BackupManager(BrandingUtils.BrandName, ExecutablePath, ErrorReporterFactory);
			InMemoryTranslationCache = new InMemoryTranslationCache();
		}

		/// <summary>
		/// Needs the account manager; both folder histories keep 10 entries.
		/// </summary>
		private static void InitCommon2()
		{
			CategoryManager = AccountManager.CategoryManager;
			EmailSuggestionProvider = new EmailSuggestionProvider(AccountManager, UIUtils.GetDefaultFolderContact, Settings);
			QuerySuggestionProvider = new QuerySuggestionProvider(CategoryManager, EmailSuggestionProvider, Settings);
			MoveToFolderHistory = new FolderHistory(10, Settings, ErrorReporterFactory, AccountManager, FolderHistoryBase.FolderHistoryType.Move);
			CopyToFolderHistory = new FolderHistory(10, Settings, ErrorReporterFactory, AccountManager, FolderHistoryBase.FolderHistoryType.Copy);
		}

		/// <summary>
		/// Clears the field after closing, so later calls do nothing.
		/// </summary>
		public static void HideSplashScreen()
		{
			SplashScreen?.Close();
			SplashScreen?.Dispose();
			SplashScreen = null;
		}

		/// <summary>
		/// Returns true when this process should exit with result: arguments handed to the previous
		/// instance, or communication failed (-7). Returns false only for /restart once the old
		/// lock is free.
		/// </summary>
		internal static bool ForwardToPreviousInstance(List<string> argumentList, out int result)
		{
			result = 0;
			try
			{
				// /restart waits in rounds of a 10 s lock wait and a 2 s sleep; as soon as the
				// lock is acquired the check returns NotRunning and the loop ends.
				if (argumentList.Contains("/restart"))
				{
					while (IsOtherMailClientInstanceRunning(dbLocationLocal, 10000) == OtherInstanceState.Running)
						Thread.Sleep(2000);
				}
				else
				{
					using (IMailClientApplication previousInstance = ConnectToPreviousInstance())
					{
						// Arguments the previous instance handled end this process; otherwise the
						// previous instance is allowed to take the foreground and is activated.
						if (CmdArgsParser.ProcessCmdArgs(argumentList, previousInstance, application => WinApi.Win32.AllowSetForegroundWindow(application.ProcessId()), true))
							return true;
						if (previousInstance != null)
						{
							WinApi.Win32.AllowSetForegroundWindow(previousInstance.ProcessId());
							previousInstance.Activate();
						}
						return true;
					}
				}
			}
			catch (Exception)
			{
				// Any failure to reach the previous instance also ends this process, with -7.
				MessageBox.Show(Resources.UI.Forms.CommunicationWithPrevious);
				result = ReturnValues.CommunicationFailedError;
				return true;
			}
			return false;
		}

		private static void CommonSettings_OnUseAvatarLookupSettingChanged(object? sender, EventArgs e)
		{
			ImageCacheAvatarInvalidator.OnUseAvatarLookupSettingChanged(CommonSettings.UseAvatarLookup);
		}

		private static void CommonSettings_OnShowMonogramAvatarsSettingChanged(object? sender, EventArgs e)
		{
			ImageCacheAvatarInvalidator.OnShowMonogramAvatarsSettingChanged(CommonSettings.ShowMonogramAvatars);
		}

		/// <summary>
		/// After a system clock change, cached local times are cleared for every account with
		/// folders, skipping data file accounts that failed to open.
		/// </summary>
		private static void SystemEvents_TimeChanged(object? sender, EventArgs e)
		{
			if (accountManager != null)
			{
				foreach (IAccountWithFolder account in AccountManager.AccountsWithFolders)
				{
					if (!(account is DataFileAccount dataFileAccount) || !dataFileAccount.FailedToOpen)
						account.ItemRepositories.InvalidateLocalTimeCache();
				}
			}
		}

		/// <summary>
		/// The main form is shown in the taskbar so the dialog is visible during startup;
		/// questionAnswered is false only if the result stays None.
		/// </summary>
		private static bool showDisableLoggingDialog(int days, out bool questionAnswered)
		{
			DialogResult result = DialogResult.None;
			Marshalling.SafeInvoke(Marshalling.InvokeForm, () =>
			{
				if (Context.MainForm != null)
				{
					Context.MainForm.ShowInTaskbar = true;
					Context.MainForm.Icon = BrandingUtils.ApplicationIcon;
				}
				result = MailClient.Common.UI.MessageBox.Show(Context.MainForm, string.Format(Resources.UI.Forms.DisableDiagnosticsLoggingAsk, days), BrandingUtils.BrandFullName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			});
			questionAnswered = result != DialogResult.None;
			return result == DialogResult.Yes;
		}

		/// <summary>
		/// Restricted features, and Chat when the branding lacks it, fall back to the Mail view
		/// before the form is created.
		/// </summary>
		public static formMain CreateMainFormWithStartupUI(IWin32Window owner, UIElement uiElement)
		{
			var itemTypes = new Dictionary<UIElement, ItemType>
			{
				{ UIElement.Mail, ItemType.Mail },
				{ UIElement.Calendar, ItemType.Event },
				{ UIElement.Tasks, ItemType.Task },
				{ UIElement.Contacts, ItemType.Contact },
				{ UIElement.Attachments, ItemType.Attachment },
				{ UIElement.Notes, ItemType.Note },
				{ UIElement.Chat, ItemType.Chat }
			};

			if (uiElement == UIElement.Attachments && LicensingManager.IsFeatureRestricted(owner, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.AttachmentView, true))
				uiElement = UIElement.Mail;
			if (uiElement == UIElement.Notes && LicensingManager.IsFeatureRestricted(owner, MailClient.Licensing.Restrictions.FeatureRestriction.RestrictedFeature.Notes, true))
				uiElement = UIElement.Mail;
			if (uiElement == UIElement.Chat && !BrandingUtils.Features.HasFlag(ApplicationFeatures.Chat))
				uiElement = UIElement.Mail;

			// The dictionary maps the startup element to the item type the new main form opens
			// with.
			return formMain.CreateNew(itemTypes[uiElement], (Folder?)null);
		}

		/// <summary>
		/// A startup view from the command line picks the matching view, otherwise the default main
		/// form; the unread badge follows the accounts and counts conversations when that mode is
		/// on.
		/// </summary>
		private static formMain CreateMainForm()
		{
			UIElement? startupUI = CmdArgsParser.ParseMainFormStartupUI(argumentList);
			formMain mainForm = startupUI.HasValue ? CreateMainFormWithStartupUI(Marshalling.InvokeForm, startupUI.Value) : new formMain();
			UnreadBadge = new MailClient.Abstractions.UI.Notifications.UnreadBadge(AccountManager, SetApplicationIconBadgeNumber, CommonSettings.ConversationsMode == MailClient.Settings.ConversationsModeOptions.Conversations);
			return mainForm;
		}

		/// <summary>
		/// The dock badge is updated on the native main thread whatever thread reports the count.
		/// </summary>
		private static void SetApplicationIconBadgeNumber(int count)
		{
			AppKit.NSApplication application = AppKit.NSApplication.SharedApplication;
			application.BeginInvokeOnMainThread(() =>
			{
				// A count of 0 clears the label, which hides the badge; e.g. 3 shows "3".
				string label = count == 0 ? "" : count.ToString();
				application.DockTile.BadgeLabel = label;
			});
		}

		/// <summary>
		/// Shows running operations only when that setting is on and the accounts are online.
		/// </summary>
		private static void AccountManager_SendingAndOrReceiving(object? sender, EventArgs e)
		{
			if (CommonSettings.ShowOperationsOnSendAndReceive && AccountManager.IsOnline)
				GUIStatus.Instance.ShowOperationsWithTimeout();
		}

		internal static bool ShuttingDown => uninitialized;

		/// <summary>
		/// Tears down services in dependency order and runs only once; the data stores and output
		/// redirections are disposed in the finally block even when an earlier step throws.
		/// </summary>
		public static void Uninitialize()
		{
			if (uninitialized)
				return;

			// The no-pump context keeps waits during teardown from processing window messages.
			using (Microsoft.VisualStudio.Threading.SpecializedSyncContext.Apply(Microsoft.VisualStudio.Threading.NoMessagePumpSyncContext.Default, true))
			{
				Logger?.WmDebugWriteLine("Uninitialize");
				uninitialized = true;
				Marshalling.ShuttingDown = true;
				try
				{
					MailClient.Storage.AttachmentIndexer.AttachmentIndexer.Uninitialize();
					Logger?.WmDebugWriteLine("Uninitialize before Scheduler");
					scheduler?.Dispose();
					MailClient.Common.UI.SystemEvents.TimeChanged -= FrameworkWorkarounds.SystemEvents_TimeChanged;
					MailClient.Common.UI.SystemEvents.TimeChanged -= SystemEvents_TimeChanged;
					CommonSettings.ShowMonogramAvatarsChanged -= CommonSettings_OnShowMonogramAvatarsSettingChanged;
					CommonSettings.UseAvatarLookupChanged -= CommonSettings_OnUseAvatarLookupSettingChanged;
					imageCacheAvatarInvalidator?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [Notifier]");
					MailClient.UI.Notifications.Notifier.Uninitialize();
					Logger?.WmDebugWriteLine("Uninitialize [Unread badge]");
					UnreadBadge?.Dispose();
					MailClient.Mac.Ipc.NotificationReceiver.Uninitialize();
					HangManager?.Terminate();
					Logger?.WmDebugWriteLine("Uninitialize [Licensing]");
					licensingManager?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [Accounts]");
					// The online handlers only log account state changes while the accounts are
					// being disposed, including the accounts inside binding accounts.
					if (accountManager?.Accounts != null)
					{
						AccountManager.OnlineChanged -= AvatarManager_OnOfflineStatusChanged;
						try
						{
							AccountManager.Accounts.OnlineChanging += Accounts_OnlineChanging;
							AccountManager.Accounts.OnlineChanged += Accounts_OnlineChanged;
							foreach (IAccount account in AccountManager.Accounts)
							{
								if (account is IBindingAccount bindingAccount && bindingAccount.Accounts != null)
								{
									bindingAccount.Accounts.OnlineChanging += Accounts_OnlineChanging;
									bindingAccount.Accounts.OnlineChanged += Accounts_OnlineChanged;
								}
							}
						}
						catch (Exception ex)
						{
							Logger?.WmDebugWriteLine($"Uninitialize [Accounts] exception1 {ex}");
						}
					}
					// Accounts are disposed before Folder.Unload and the remaining managers that
					// refer to them.
					accountManager?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [Accounts]: Before Folder unload");
					Folder.Unload();
					Logger?.WmDebugWriteLine("Uninitialize [ControllerFactory]");
					((IDisposable?)interactionController)?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [Filters]");
					mailFilterManager?.Dispose();
					quickActionsManager?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [IM]");
					MailClient.IM.IMManager.Uninitialize();
					Logger?.WmDebugWriteLine("Uninitialize [Templates]");
					templates?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [Signatures]");
					snippets?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [WidgetList]");
					widgetList?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [PassphraseSource]");
					Logger?.WmDebugWriteLine("Uninitialize [CategoryManager]");
					categoryManager?.Dispose();
					Logger?.WmDebugWriteLine("Uninitialize [Telemetry]");
					telemetry?.Uninitialize();
					Logger?.WmDebugWriteLine("Uninitialize [Settings]");
					Logger?.WmDebugWriteLine("Uninitialize [CheckDB]: " + DataStore.Location);
					// Deleting the marker records a clean shutdown, so the next launch skips the
					// repair form.
					if (dataStore != null)
						File.Delete(Path.Combine(DataStore.Location, "check_db.txt"));
					Logger?.WmDebugWriteLine("Uninitialize [ServiceProvider]");
					// The container goes last among services, since the settings and security
					// singletons it owns are used until here.
					serviceProvider?.Dispose();
				}
				catch (Exception ex)
				{
					Logger?.WmDebugWriteLine("Uninitialize exception " + ex.ToString());
					ErrorReporterFactory?.Create().ReportException(ex, ReporterMode.Silent);
				}
				finally
				{
					// Data stores close after every service that could still use them.
					dataStore?.Dispose();
					localDataStore?.Dispose();
					StdOutDup?.Dispose();
					StdErrDup?.Dispose();
				}

				try
				{
					// Temporary files are removed last; any error here is ignored.
					TemporaryFilesManager.ClearTempDir();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Logging only; attached during Uninitialize to trace accounts going offline.
		/// </summary>
		private static void Accounts_OnlineChanging(object? sender, StateChangeEventArgs e)
		{
			Logger?.WmDebugWriteLine("Uninitialize [Accounts] OnlineChanging " + e.Account.GetType().Name + " " + e.Account.Configuration.AccountName);
		}

		private static void Accounts_OnlineChanged(object? sender, StateChangeEventArgs e)
		{
			Logger?.WmDebugWriteLine("Uninitialize [Accounts] OnlineChanged " + e.Account.GetType().Name + " " + e.Account.Configuration.AccountName);
		}

		private static void AvatarManager_OnOfflineStatusChanged(object? sender, OnlineStatusEventArgs e)
		{
			AvatarManager.UserOnline = e.Online;
		}

		/// <summary>
		/// Scheme handlers are removed before CEF shuts down.
		/// </summary>
		public static void UninitializeCef()
		{
			Xilium.CefGlue.CefRuntime.ClearSchemeHandlerFactories();
			Xilium.CefGlue.CefRuntime.Shutdown();
		}

		/// <summary>
		/// Shown when the database was written by a newer version; button 100 starts an update,
		/// button 2 just closes the dialog.
		/// </summary>
		private static void ShowNewerDatabaseDialog()
		{
			var dialog = new MailClient.Common.UI.TaskDialog.TaskDialog();
			dialog.WindowTitle = NullabilityExtensions.EnsureNotNull(Application.ProductName);
			dialog.MainInstruction = Resources.UI.Forms.TheDatabasePresentOnThis;
			dialog.Content = Resources.UI.Forms.YouMayCorrectThisSituation;
			dialog.Buttons = new[]
			{
				new MailClient.Common.UI.TaskDialog.TaskDialogButton(100, Resources.UI.Forms.UpdateNow),
				new MailClient.Common.UI.TaskDialog.TaskDialogButton(2, Resources.UI.Forms.Exit)
			};
			dialog.DefaultButton = 100;
			dialog.FormIcon = BrandingUtils.ApplicationIcon;
			dialog.ShowInTaskbar = true;
			int pressedButton = dialog.Show();
			if (pressedButton == 100)
				UpdateManager.Instance.UpdateByService();
		}

		/// <summary>
		/// Logs the exception and runs ExceptionHandler, which may end the process.
		/// </summary>
		private static bool FilterException(Exception e)
		{
			Logger?.WmDebugWriteLine("Exception " + e.ToString());
			ExceptionHandler(e);
			return true;
		}

		/// <summary>
		/// Stamps the exception with a new base64 GUID, keeps it for later reports and sends a
		/// silent report.
		/// </summary>
		internal static void MarshalledManagedExceptionHandler(object sender, ObjCRuntime.MarshalManagedExceptionEventArgs args)
		{
			args.Exception.Data["MarshalID"] = marshalledExceptionID = Convert.ToBase64String(Guid.NewGuid().ToByteArray());
			ErrorReporterFactory!.Create().ReportException(args.Exception, ReporterMode.Silent);
		}

		private static void UnhandledExceptionEventHandlerCallback(object sender, UnhandledExceptionEventArgs e)
		{
			ExceptionHandler((Exception)e.ExceptionObject);
		}

		private static void ThreadExceptionEventHandlerCallback(object sender, ThreadExceptionEventArgs e)
		{
			ExceptionHandler(e.Exception);
		}

		private static void CefExceptions_ExceptionOccurred(object? sender, CefExceptionEventArgs e)
		{
			ExceptionHandler(e.ExceptionObject);
		}

		private static void CefConsoleMessages_ConsoleMessage(object? sender, Xilium.CefGlue.WindowsForms.ConsoleMessageEventArgs e)
		{
			Trace.WriteLineIf(MailClient.Utils.Tracing.JavaScriptTrace.TraceVerbose, e.Message, "JAVASCRIPT");
		}

		/// <summary>
		/// Checks the exception and its direct inner exception for the SQLite "full" code;
		/// ExceptionHandler itself walks the rest of the chain.
		/// </summary>
		private static bool IsDiskSpaceException(Exception e)
		{
			SqliteException? sqliteException = e as SqliteException ?? e.InnerException as SqliteException;
			if (sqliteException != null)
				return sqliteException.SqliteErrorCode == 13; // SQLITE_FULL
			return e is IOException ioException && Marshal.GetHRForException(ioException) == -2147024784; // ERROR_DISK_FULL
		}

		/// <summary>
		/// Uses the UI thread while the invoke form has a handle, and runs the action on the
		/// calling thread otherwise, such as very early in startup.
		/// </summary>
		internal static void SafeInvokeIfHandleCreated(Action action)
		{
			if (Marshalling.InvokeForm.IsHandleCreated)
			{
				Marshalling.SafeInvoke(Marshalling.InvokeForm, action);
				return;
			}
			action();
		}

		/// <summary>
		/// Walks the exception chain to decide whether to report, report silently, dump memory and
		/// terminate, adding diagnostics to the outer exception. Each flag only moves away from its
		/// default: report and dump can only turn false, silent only true, terminate only false, so
		/// a later match in the chain cannot undo an earlier one.
		/// </summary>
		internal static void ExceptionHandler(Exception e)
		{
			Logger?.WmDebugWriteLine("ExceptionHandler " + e.ToString());
			Console.Error.WriteLine(e);
			bool report = true;
			bool silent = false;
			bool terminate = true;
			bool dump = true;
			try
			{
				for (Exception? inner = e; inner != null; inner = inner.InnerException)
				{
					// The thread ID is written to the outer exception e, not to the inner
					// exception that carried the key.
					if (inner.Data.Contains("MainThreadManagedId"))
						e.Data["MainThreadManagedId"] = MainThreadManagedId;

					if (inner is DatabaseHasNewerVersionException)
					{
						SafeInvokeIfHandleCreated(() => ShowNewerDatabaseDialog());
						report = false;
						dump = false;
						// The marker is removed so the next launch does not run database repair
						// for this error.
						File.Delete(Path.Combine(DataStore.Location, "check_db.txt"));
					}
					else if (IsDiskSpaceException(inner))
					{
						SafeInvokeIfHandleCreated(() =>
						{
							MessageBox.Show(string.Format(Resources.UI_base.DiskFull, Application.ProductName), Resources.UI_base.DiskFullTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
						});
						silent = true;
					}
					else if (inner is System.Data.Common.DbException)
					{
						// Database errors record the running scheduler tasks, the last Win32 error
						// and SQLite codes, and write "/checkall" into the marker so the next
						// launch repairs the database.
						MailClient.Scheduler.ISchedulerTask[]? runningTasks = scheduler?.GetCurrentlyRunningTasks();
						e.Data["RunningSchedulerTasks"] = runningTasks != null ? StringEnumerableExtensions.JoinElements(runningTasks.Select(x => x.GetType().Name), ", ") : null;
						e.Data.Add("GetLastError", Marshal.GetLastWin32Error());
						if (inner is SqliteException sqliteException)
						{
							e.Data.Add("SqliteException.SqliteErrorCode", sqliteException.SqliteErrorCode);
							e.Data.Add("SqliteException.SqliteExtendedErrorCode", sqliteException.SqliteExtendedErrorCode);
						}
						if (dataStore != null)
						{
							try
							{
								File.WriteAllText(Path.Combine(DataStore.Location, "check_db.txt"), "/checkall");
							}
							catch (SystemException)
							{
							}
						}
					}
					else if (inner is System.ComponentModel.Win32Exception || inner is OutOfMemoryException || inner is OverflowException)
					{
						// GDI and USER object counts are added only on Windows NT; the peak counts
						// only from version 6.1 on.
						if (Environment.OSVersion.Platform == PlatformID.Win32NT)
						{
							IntPtr processHandle = Process.GetCurrentProcess().Handle;
							e.Data.Add("GdiObjects", WinApi.Win32.GetGuiResources(processHandle, 0u));
							e.Data.Add("UserObjects", WinApi.Win32.GetGuiResources(processHandle, 1u));
							Version osVersion = Environment.OSVersion.Version;
							if (osVersion.Major > 6 || osVersion.Major == 6 && osVersion.Minor >= 1)
							{
								e.Data.Add("GdiObjectsPeak", WinApi.Win32.GetGuiResources(processHandle, 2u));
								e.Data.Add("UserObjectsPeak", WinApi.Win32.GetGuiResources(processHandle, 4u));
							}
						}
					}
					else if (inner is ExternalException externalException)
					{
						// The error code is shown as unsigned hexadecimal, e.g. -1 becomes
						// "0xFFFFFFFF".
						uint errorCode = (uint)externalException.ErrorCode;
						e.Data.Add("ErrorCode", "0x" + errorCode.ToString("X"));
					}
					else if (inner is JavaScriptException javaScriptException)
					{
						e.Data.Add("SourceLine", javaScriptException.SourceLine);
						e.Data.Add("StackTrace", javaScriptException.StackTrace);
						// JavaScript errors are reported silently and the process keeps running.
						silent = true;
						terminate = false;
					}
					else if (inner is MissingMethodException missingMethodException && missingMethodException.Message.Contains("BeginGetRequestStream"))
					{
						// No report or dump for this missing method; the user only gets a message.
						report = false;
						dump = false;
						SafeInvokeIfHandleCreated(() =>
						{
							MessageBox.Show(Resources.UI.Forms.MissingMethodMessage, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
						});
					}
					else if (inner is ArgumentException argumentException && argumentException.ParamName == "DPI_AWARENESS_CONTEXT_UNSPECIFIED")
					{
						// This DPI awareness argument error is reported silently and the
						// application keeps running.
						silent = true;
						terminate = false;
					}
				}

				// Each native detail is read in its own try block so one failure does not stop the
				// others.
				AppKit.NSEvent? currentEvent = AppKit.NSApplication.SharedApplication?.CurrentEvent;
				try
				{
					e.Data["NSEvent"] = currentEvent?.ToString() ?? "N/A";
				}
				catch
				{
				}
				try
				{
					e.Data["NSWindowTitle"] = currentEvent?.Window?.Title ?? "N/A";
				}
				catch
				{
				}
				try
				{
					e.Data["NSWindowIdentifier"] = currentEvent?.Window?.ContentView?.Identifier ?? "N/A";
				}
				catch
				{
				}
				try
				{
					ObjCRuntime.NativeHandle? contentViewHandle = currentEvent?.Window?.ContentView?.Handle;
					if (Control.FromHandle((contentViewHandle ?? ObjCRuntime.NativeHandle.Zero).Handle) is Form form)
					{
						e.Data["Form.Type"] = form.GetType().FullName;
						e.Data["Form.Disposed"] = form.IsDisposed.ToString();
					}
				}
				catch
				{
				}

				// Connects this report to an earlier marshalled-exception report.
				if (marshalledExceptionID != null)
					e.Data["MarshalID"] = marshalledExceptionID;

				if (report)
				{
					// When the reporter returns true, the client is relaunched with the same
					// arguments plus /restart; arguments with spaces are quoted, e.g.
					// ["/dblocation", "My DB"] gives " /dblocation \"My DB\" /restart".
					if (ErrorReporterFactory!.Create().ReportException(e, silent ? ReporterMode.Silent : ReporterMode.Normal))
					{
						string arguments = "";
						string[] commandLineArgs = Environment.GetCommandLineArgs();
						for (int i = 1; i < commandLineArgs.Length; i++)
						{
							if (commandLineArgs[i].Contains(" "))
								arguments = arguments + " \"" + commandLineArgs[i] + "\"";
							else
								arguments = arguments + " " + commandLineArgs[i];
						}
						// /restart makes the new process wait in ForwardToPreviousInstance until
						// this process has released its instance lock.
						arguments += " /restart";
						Process.Start(ExecutablePath, arguments);
					}
				}

				// Dumps only when the process will be terminated and no case disabled dumping.
				if (terminate & dump)
					PerformDump();
			}
			catch (Exception)
			{
			}

			// Termination skips Uninitialize, so check_db.txt stays and the next launch runs
			// database repair.
			if (terminate)
			{
				UninitializeCef();
				Trace.Flush();
				Process.GetCurrentProcess().Kill();
			}
		}

		/// <summary>
		/// Asks before creating a full memory dump with a dump tool found in Directory, preferring
		/// emdump.exe; without a tool it does nothing.
		/// </summary>
		private static void PerformDump()
		{
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				string dumpTool = Path.Combine(Directory, "emdump.exe");
				if (!File.Exists(dumpTool))
					dumpTool = Path.Combine(Directory, "clrdump.exe");

				if (File.Exists(dumpTool) && MessageBox.Show("Application's memory dump can now be created. This can significantly help to diagnose the issue. However, it may take a moment. \n Would like to continue?", "Memory dump", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					string separator = Path.DirectorySeparatorChar.ToString();
					var startInfo = new ProcessStartInfo();
					startInfo.UseShellExecute = false;
					startInfo.FileName = dumpTool;
					// Arguments: process ID, the quoted dump path in Documents named
					// "emdump.<timestamp>.dmp", and "max".
					startInfo.Arguments = Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture) + " \"" + Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments) + separator + "emdump." + DateTime.Now.ToString("yyyyMMddHHmmss") + ".dmp\" max";
					startInfo.CreateNoWindow = true;
					Process.Start(startInfo)?.WaitForExit();
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("No memory dump performed because: " + ex.Message);
			}
			Cursor.Current = Cursors.Default;
		}

		/// <summary>
		/// Dumps memory when 20 MB cannot be reserved.
		/// </summary>
		private static void OomWatchDog(object obj)
		{
			try
			{
				using (new System.Runtime.MemoryFailPoint(20))
				{
				}
			}
			catch (InsufficientMemoryException)
			{
				PerformDump();
			}
		}

		/// <summary>
		/// Opens a new message only for mailto URLs; any other scheme is ignored and errors are
		/// only traced.
		/// </summary>
		public static void GetUrl(string url)
		{
			try
			{
				// The scheme is compared in lower case; "MAILTO:x" gives "mailto", and a URL
				// without a colon gives an empty scheme.
				int colon = url.IndexOf(":", StringComparison.Ordinal);
				colon = colon < 0 ? 0 : colon;
				if (url.Substring(0, colon).ToLower() == "mailto")
					MailTo(url);
			}
			catch (Exception ex)
			{
				Trace.WriteLine("Failed processing GURL: " + ex.ToString());
			}
		}

		internal static void MailTo(string url)
		{
			UIUtils.ShowNewMessage(url, (formMain?)null);
		}

		/// <summary>
		/// Builds the lock name from the brand name and the database path, with every character
		/// that is not a letter or digit replaced by '_'. E.g. brand "Mail" and "/Users/u/DB" give
		/// "Mail__Users_u_DB".
		/// </summary>
		private static string GetInstanceString(string dbLocation)
		{
			var longPath = new StringBuilder(5000);
			// Unix-like systems use the path as given; Windows expands short 8.3 names so both
			// forms of a path map to the same lock.
			if (Environment.OSVersion.Platform == PlatformID.Unix || Environment.OSVersion.Platform == PlatformID.MacOSX)
			{
				longPath = new StringBuilder(dbLocation);
			}
			else
			{
				string path = dbLocation;
				if (!path.EndsWith(Path.DirectorySeparatorChar.ToString()))
					path += Path.DirectorySeparatorChar;
				// A result at least as large as the buffer means the buffer was too small, so it
				// is resized and the call repeated; 0 means failure and the original path is used.
				int length = WinApi.Win32.GetLongPathName(path, longPath, longPath.Capacity);
				if (length >= longPath.Capacity)
				{
					longPath.Capacity = length + 1;
					length = WinApi.Win32.GetLongPathName(path, longPath, longPath.Capacity);
				}
				if (length == 0)
					longPath = new StringBuilder(path);
			}

			var instanceName = new StringBuilder(BrandingUtils.BrandName + "_" + longPath.ToString());
			for (int i = 0; i < instanceName.Length; i++)
			{
				if (!char.IsLetterOrDigit(instanceName[i]))
					instanceName[i] = '_';
			}
			return instanceName.ToString();
		}

		/// <summary>
		/// Rewrites a path on a mapped drive into its network form, e.g. Z:\Mail with Z: mapped to
		/// \\server\share gives \\server\share\Mail; otherwise returns the path unchanged.
		/// </summary>
		public static string GetUNCPath(string originalPath)
		{
			string? root = Path.GetPathRoot(originalPath)?.TrimEnd('\\');
			if (root == null)
				return originalPath;

			var remoteName = new StringBuilder(0);
			int length = remoteName.Capacity;
			// The first call passes an empty buffer to learn the needed length.
			int error = WinApi.Mpr.WNetGetConnection(root, remoteName, ref length);
			if (error == 234) // ERROR_MORE_DATA
			{
				remoteName.Capacity = length;
				error = WinApi.Mpr.WNetGetConnection(root, remoteName, ref length);
			}
			if (error == 0)
			{
				string relativePath = Path.GetFullPath(originalPath).Substring(Path.GetPathRoot(originalPath)?.Length ?? 0);
				return Path.Combine(remoteName.ToString().TrimEnd(), relativePath);
			}
			return originalPath;
		}

		/// <summary>
		/// The UNC-resolved path makes a mapped drive and its network path share one lock.
		/// </summary>
		private static OtherInstanceState IsOtherMailClientInstanceRunning(string? dbLocation, int timeout)
		{
			// A lock already held by this process means no other instance can hold it.
			if (applicationMutex != null)
				return OtherInstanceState.NotRunning;

			var (state, instanceLock) = IsOtherInstanceRunning(GetInstanceString(GetUNCPath(dbLocation!)), timeout);
			if (instanceLock != null)
				applicationMutex = instanceLock;
			return state;
		}

		/// <summary>
		/// The "-ThemeEditor" suffix gives the editor its own lock, separate from the mail client's
		/// for the same folder.
		/// </summary>
		private static OtherInstanceState IsOtherThemeEditorInstanceRunning(string dbLocation)
		{
			if (themeEditorMutex != null)
				return OtherInstanceState.NotRunning;

			var (state, instanceLock) = IsOtherInstanceRunning(GetInstanceString(GetUNCPath(dbLocation)) + "-ThemeEditor", 0);
			if (instanceLock != null)
				themeEditorMutex = instanceLock;
			return state;
		}

		/// <summary>
		/// Returns the state plus the lock when this process acquired it; the caller keeps it for
		/// the process lifetime.
		/// </summary>
		private static (OtherInstanceState, Replace.FileLock?) IsOtherInstanceRunning(string mutexName, int timeout)
		{
			OtherInstanceState state;
			Replace.FileLock? ownedLock = null;
			try
			{
				bool otherRunning;
				bool createdNew;
				Replace.FileLock instanceLock;
				// An existing global lock is opened first; otherwise a local one is created, and
				// createdNew tells whether it already existed.
				if (Replace.FileLock.TryOpenExisting("Global\\" + mutexName, out instanceLock))
					createdNew = false;
				else
					instanceLock = new Replace.FileLock(true, "Local\\" + mutexName, out createdNew);

				if (!createdNew)
				{
					// Timeout 0 treats an existing lock as running; otherwise it waits up to
					// timeout milliseconds for the holder to release it.
					if (timeout != 0)
					{
						try
						{
							otherRunning = !instanceLock.WaitOne(timeout, false, 100);
						}
						catch (AbandonedMutexException)
						{
							// A lock whose holder ended without releasing it counts as acquired.
							otherRunning = false;
						}
					}
					else
					{
						otherRunning = true;
					}
				}
				else
				{
					otherRunning = false;
				}

				// A lock that was not acquired is closed at once, so only an acquired lock is
				// kept.
				if (!otherRunning)
					ownedLock = instanceLock;
				else
					instanceLock.Close();

				state = otherRunning ? OtherInstanceState.Running : OtherInstanceState.NotRunning;
			}
			catch (NotSupportedException)
			{
				// If locks are not supported, startup goes on as the only instance.
				state = OtherInstanceState.NotRunning;
			}
			catch (UnauthorizedAccessException)
			{
				// Access denied means the lock belongs to another user's instance.
				state = OtherInstanceState.RunningAsOtherUser;
			}
			return (state, ownedLock);
		}

		/// <summary>
		/// Created lazily under sharedAppLock, so concurrent callers get the same object.
		/// </summary>
		internal static IMailClientApplication SharedInstance
		{
			get
			{
				lock (sharedAppLock)
				{
					if (sharedApp == null)
						sharedApp = new MailClientApplication();
				}
				return sharedApp;
			}
		}

		/// <summary>
		/// Connects over IPC to the instance serving the current database location.
		/// </summary>
		public static IMailClientApplication ConnectToPreviousInstance()
		{
			return MailClientApplicationClient.ConnectToPreviousInstance(DbLocation);
		}

		internal static IThemeEditorApplication SharedThemeInstance
		{
			get
			{
				lock (sharedAppLock)
				{
					if (sharedThemeApp == null)
						sharedThemeApp = new ThemeEditorApplication();
				}
				return sharedThemeApp;
			}
		}

		/// <summary>
		/// Keyed by CliDbLocation, which is set only by the main startup path in Main.
		/// </summary>
		internal static IThemeEditorApplication ConnectToPreviousThemeEditorInstance()
		{
			return ThemeEditorApplicationClient.ConnectToPreviousInstance(CliDbLocation);
		}

		/// <summary>
		/// Registrations that read the static properties are resolved lazily, and each singleton
		/// caches the first value it sees, so those services must not be resolved before the
		/// matching static is set.
		/// </summary>
		public static void SetUpDependencyInjection()
		{
			var services = new ServiceCollection();
			services.AddSingleton<DataStore>(sp => DataStore);
			services.AddSingleton<DesktopAccountManager>(sp => AccountManager);
			services.AddSingleton<MailClient.Accounts.AccountManager>(sp => AccountManager);
			services.AddSingleton<IInteractionController>(_ => InteractionController);
			services.AddSingleton<ILongOperationService, LongOperationService>();
			services.AddSingleton<MailClient.Settings.Settings>();
			services.AddSingleton<MailClient.Settings.ISecuritySettingsReader>(sp => sp.GetRequiredService<MailClient.Settings.Settings>());
			services.AddSingleton<ICertificateLookupServiceSettings>(sp => sp.GetRequiredService<MailClient.Settings.Settings>());
			// The concrete registration and the interface registration resolve to one shared
			// MasterPasswordManager instance.
			services.AddSingleton<MasterPasswordManager, MasterPasswordManager>();
			services.AddSingleton<IMasterPasswordManager>(sp => sp.GetRequiredService<MasterPasswordManager>());
			services.AddSingleton<ICertificateSource, ContactCertificateSource>();
			services.AddSingleton<ICertificatePasswordManager, CertificatePasswordManager>();
			services.AddSingleton<SecurityManager>();
			services.AddSingleton<BiometricProtection>(sp => new BiometricProtection(dbLocation));
			services.AddSingleton<MailClient.UI.Security.PassphraseSource>();
			// The same implementation types are also registered as lookup services below; each
			// registration creates its own singleton instance.
			services.AddSingleton<ICertificateStorageService, KeybookCertificateStorageService>();
			services.AddSingleton<ICertificateStorageService, OpenPGPOrgService>();
			services.AddSingleton<ICertificateLookupService, KeybookCertificateStorageService>();
			services.AddSingleton<ICertificateLookupService, OpenPGPOrgService>();
			services.AddSingleton<ICertificateLookupService, MailClient.Security.CertificateStorage.Keys.ProtonMail.ProtonMailService>();
			services.AddSingleton<MailClient.Protocols.AI.AIServiceManager>(sp => new MailClient.Protocols.AI.AIServiceManager(
				BrandingUtils.PreferredAIService,
				sp.GetRequiredService<IInteractionController>(),
				() => UpdateManager.Instance.GeneratePersonalString(false)));
			services.AddHttpClient();
			// The "configured" client adds the branding user agent header to each request.
			services.AddHttpClient("configured", config => config.DefaultRequestHeaders.UserAgent.Add(BrandingUtils.UserAgentHeader));
			services.AddSingleton<MailClient.Utils.Telemetry>(sp => new MailClient.Utils.Telemetry(sp.GetRequiredService<IHttpClientFactory>().CreateClient("configured")));
			services.AddSingleton<MailClient.Protocols.CloudStorage.CloudStorageManager.ICloudStorageManager, MailClient.Protocols.CloudStorage.CloudStorageManager.CloudStorageManager>();
			services.AddSingleton<MailClient.Protocols.OnlineMeeting.OnlineMeetingManager.IOnlineMeetingManager, MailClient.Protocols.OnlineMeeting.OnlineMeetingManager.OnlineMeetingManager>();
			services.AddSingleton<MailClient.Weather.IWeatherProvider, MailClient.Weather.EMWeatherProviderService>(sp => new MailClient.Weather.EMWeatherProviderService(
				sp.GetRequiredService<IInteractionController>(),
				sp.GetRequiredService<MailClient.Settings.Settings>(),
				UpdateManager.Instance));
			// The remote API client uses anonymous authentication against the fixed base URL and
			// the "configured" HTTP client.
			services.AddSingleton<MailClient.Remote.IRemoteCalls, MailClient.Remote.RemoteCallsAdapter>(sp =>
			{
				string baseUrl = MailClient.Remote.RestApiClient.BASE_URL;
				HttpClient httpClient = sp.GetRequiredService<IHttpClientFactory>().CreateClient("configured");
				var requestAdapter = new HttpClientRequestAdapter(new AnonymousAuthenticationProvider(), httpClient: httpClient) { BaseUrl = baseUrl };
				return new MailClient.Remote.RemoteCallsAdapter(new MailClient.Remote.RestApiClient(new MailClient.Licensing.Client.Generated.GeneratedClient(requestAdapter)));
			});
			services.AddSingleton<EndToEndEncryptionKeyManager>();
			services.AddSingleton<MailClient.Dictionaries.DictionaryService>(sp => new MailClient.Dictionaries.DictionaryService(sp.GetRequiredService<IHttpClientFactory>().CreateClient("configured")));
			// The licensing client registration is added before the container is built.
			SetUpZaltavexDependencies(services);
			ServiceProvider = services.BuildServiceProvider();
		}

		/// <summary>
		/// Registers the licensing client with a default HTTP client and the branding's server key
		/// and URL.
		/// </summary>
		private static void SetUpZaltavexDependencies(IServiceCollection services)
		{
			services.AddHttpClient();
			services.AddSingleton<global::Licensing.Zaltavex.ZaltavexLicensingClient>(sp => new global::Licensing.Zaltavex.ZaltavexLicensingClient(
				sp.GetRequiredService<IHttpClientFactory>().CreateClient(),
				MailClient.Branding.ZaltaVex_Desktop_Client.Branding.ZaltavexServerPublicKey,
				MailClient.Branding.ZaltaVex_Desktop_Client.Branding.ZaltavexLicensingUrl,
				(ICollection<string>?)null));
		}

		/// <summary>
		/// Shows a stored crash report from /report &lt;path&gt;, optionally sends it, and returns
		/// whether the user chose to restart the client; false when the path is missing.
		/// </summary>
		private static bool ErrorReporterMain(List<string> argumentList)
		{
			var reporterUI = new ErrorReporterUI();
			int index = argumentList.IndexOf("/report");
			if (index + 1 >= argumentList.Count)
				return false;

			// A report that cannot be read is announced to the user, and the form then shows empty
			// content.
			string reportPath = argumentList[index + 1];
			CrashReport? report = null;
			try
			{
				report = XmlReportReader.Read(File.OpenRead(reportPath));
			}
			catch (Exception ex)
			{
				reporterUI.ShowCouldNotSendReportMessage(ex.Message, reportPath);
			}

			DateTime reportTime = DateTime.UtcNow;
			try
			{
				// The report time is the file's creation time, or the current time if that cannot
				// be read.
				reportTime = new FileInfo(reportPath).CreationTimeUtc;
			}
			catch (Exception)
			{
			}

			index = argumentList.IndexOf("/email");
			string email = "";
			if (index >= 0 && index + 1 < argumentList.Count)
				email = argumentList[index + 1];

			index = argumentList.IndexOf("/guid");
			string guid = "";
			if (index >= 0 && index + 1 < argumentList.Count)
				guid = argumentList[index + 1];

			index = argumentList.IndexOf("/hwguid");
			string hwGuid = "";
			if (index >= 0 && index + 1 < argumentList.Count)
				hwGuid = argumentList[index + 1];

			var reportStream = new MemoryStream();
			if (report != null)
				XmlReportWriter.Write(report, reportStream);

			// The form shows the report re-serialized as UTF-8 XML and is prefilled with the
			// /email value.
			ErrorFormResult formResult = reporterUI.ShowErrorForm(Encoding.UTF8.GetString(reportStream.ToArray()), true, email);
			if (formResult.SendError)
			{
				try
				{
					if (report == null)
						throw new InvalidOperationException("Report content is not available.");
					// Sending a report that could not be read fails at once and takes the fallback
					// below.
					BugMeSender.SendReport(report, new ReportEnvelope(reportTime, guid, hwGuid, formResult.Email, formResult.Description));
				}
				catch (Exception ex)
				{
					try
					{
						// On failure the report is copied into Documents, and the message names
						// the copy, or the original path if copying fails.
						string copyPath = Path.Join(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), Path.GetFileName(reportPath));
						File.Copy(reportPath, copyPath);
						reportPath = copyPath;
					}
					catch (Exception)
					{
					}
					reporterUI.ShowCouldNotSendReportMessage(ex.Message, reportPath);
				}
			}
			// The restart choice applies whether or not sending succeeded.
			return formResult.Restart;
		}

		/// <summary>
		/// Work that needs the visible main form: reminders, translation services, the jump list,
		/// telemetry, notifications, pending cleanup, online mode, update check and license
		/// validation, then the startup command-line actions.
		/// </summary>
		private static void Context_FirstFormShown(object? sender, EventArgs e)
		{
			ReminderManager = new MailClient.Reminders.DesktopReminderManager(AccountManager, Settings, InteractionController);

			// The default translator is not preferred; a second service is added when a
			// translation URL comes from settings or branding.
			var translatorServices = new List<(MailClient.WebServices.ITranslatorService, bool)>
			{
				(new MailClient.WebServices.Microsoft.CognitiveServices.Translator.AzureTranslatorService(), false)
			};
			string translationUrl = string.IsNullOrEmpty(Settings.TranslationProviderUrl) ? BrandingUtils.TranslationServiceUrl : Settings.TranslationProviderUrl;
			if (!string.IsNullOrEmpty(translationUrl))
			{
				// The second service is preferred only when the TranslationProvider setting names
				// it, in any letter case.
				bool preferred = "zaltaVik".Equals(Settings.TranslationProvider, StringComparison.OrdinalIgnoreCase);
				HttpClient translatorClient = ((IInteractionController)InteractionController).CreateHttpClient((ICredentials?)null, (TextWriter?)null, false, true, false, (WebProxy?)null);
				translatorServices.Add((new MailClient.WebServices.ZaltaVikTranslatorService(translatorClient, translationUrl, () => UpdateManager.Instance.GeneratePersonalString(false)), preferred));
			}
			TranslateHelper = new TranslateHelper(Settings, translatorServices, new TranslateHelperLoader());

			if (Win7TaskbarUtils.IsSupported)
				Win7TaskbarUtils.CreateJumpList();

			Telemetry?.RegisterSettingsChange();
			Telemetry?.SubmitSession();
			MailClient.UI.Notifications.Notifier.Instance.ShowNotifications();
			MailClient.UI.Notifications.MigrationNotificationHandler.CheckPendingMigrationTasks();
			GUIStatus.Instance.Initialize();
			EmptyTrashOnStart();
			EmptySpamOnStart();
			AfterStartup();
			StartupVersionCheck();
			LicensingManager.Validate();

			// Command-line actions are replayed against a local application object now that the
			// main form exists.
			using (var application = new MailClientApplication())
			{
				CmdArgsParser.ProcessCmdArgs(argumentList, application, _ => { }, false);
			}
		}

		/// <summary>
		/// Runs before the first form is shown: notifications and main-form calls are enabled, then
		/// the splash screen is closed.
		/// </summary>
		private static void Context_FirstFormLoaded(object? sender, EventArgs e)
		{
			OnStartup1();
			HideSplashScreen();
		}

		/// <summary>
		/// Checks for updates at startup when the last check is over a day old, or earlier when
		/// /forceupdatecheck is given or the stored version differs from this build.
		/// </summary>
		private static void StartupVersionCheck()
		{
			string updateUrl = BrandingUtils.UpdateUrl;
			// /updateurl followed by a value overrides the branding update URL.
			int index = argumentList.IndexOf("/updateurl");
			if (index != -1 && index + 1 < argumentList.Count)
				updateUrl = argumentList[index + 1];
			UpdateManager.Instance.UpdateUrl = updateUrl;

			try
			{
				Settings.ExecutionCount++;
			}
			catch (Exception)
			{
			}

			bool performUpdate = false;
			DateTime lastUpdateCheck = new DateTime(Settings.GetLastUpdateCheck(0L), DateTimeKind.Utc);
			string lastStoredVersion = Settings.LastStoredVersionNumber;
			// E.g. a check 3 hours ago with the same stored version and no flag skips the check;
			// one 25 hours ago always runs it.
			if (lastUpdateCheck.AddDays(1d) > DateTime.UtcNow)
			{
				if (argumentList.Contains("/forceupdatecheck") || lastStoredVersion != "10.4.5674.0")
					performUpdate = true;
			}
			else
			{
				performUpdate = true;
			}

			Trace.WriteLineIf(MailClient.Utils.Tracing.UpdateTrace.TraceInfo, string.Format("Update - performUpdate:{0}, lastUpdateCheck: {1}", performUpdate, lastUpdateCheck.ToString()));

			if (performUpdate)
			{
				// The check still runs while updates are postponed, with that state passed on.
				DateTime postponedUntil = new DateTime(Settings.UpdatesPostponedUntil, DateTimeKind.Utc);
				bool postponed = DateTime.UtcNow < postponedUntil;
				UpdateManager.Instance.CheckAsync(false, postponed, UpdateReason.Startup);
				Settings.SetLastUpdateCheck(DateTime.UtcNow.Ticks);
				Settings.LastStoredVersionNumber = "10.4.5674.0";
				Settings.ForceSave();
			}
		}

		/// <summary>
		/// Called from FirstFormLoaded before the splash closes; main-form calls are accepted only
		/// after this.
		/// </summary>
		private static void OnStartup1()
		{
			MailClient.Scheduler.Tasks.AutomaticArchivingTask.Reschedule(Scheduler);
			MailClient.UI.Notifications.Notifier.Initialize();
			MailClient.UI.Notifications.Notifier.Instance.InitNotificationHandlers(null);
			MailClientApplication.EnableMainFormCalls();
		}

		/// <summary>
		/// Minutes become a TimeSpan, e.g. 5 gives 300000 ms; null turns the periodic check off.
		/// </summary>
		private static void AfterStartup()
		{
			AccountManager.CheckForNewMessagesFrequency = Settings.CheckForNewMessages
				? TimeSpan.FromMilliseconds(Settings.CheckForNewMessagesFrequency * 60 * 1000)
				: (TimeSpan?)null;
			AccountManager.SendingAndOrReceiving += AccountManager_SendingAndOrReceiving;
			// Sending and receiving at startup wait until the accounts have switched into online
			// mode.
			AccountManager.InitializeOnlineMode().ContinueWith(_ =>
			{
				if (Settings.SendImmediately)
					AccountManager.SendAll(true);
				if (Settings.SendAndReceiveOnStartup)
					AccountManager.ReceiveAll(true, false);
			});
		}

		/// <summary>
		/// Runs trash emptying deferred by a Windows shutdown; the flag is cleared first so the
		/// work is not repeated if it fails.
		/// </summary>
		private static void EmptyTrashOnStart()
		{
			if (Settings.EmptyTrashOnExitPending)
			{
				Settings.EmptyTrashOnExitPending = false;
				FormLongOperation.InitOperation(Resources.UI.Forms.EmptyingTrash, cancellationToken => EmptyTrash(cancellationToken));
			}
		}

		/// <summary>
		/// Empties trash for every account and the fallback mail account; an OperationException is
		/// shown and stops the rest.
		/// </summary>
		private static void EmptyTrash(CancellationToken cancellationToken)
		{
			try
			{
				if (accountManager != null)
				{
					foreach (IAccount account in AccountManager.Accounts)
						EmptyAccountTrash(account, cancellationToken);
					// The fallback mail account is handled separately because it is not part of
					// Accounts.
					EmptyAccountTrash(AccountManager.FallbackMailAccount, cancellationToken);
				}
			}
			catch (OperationException ex)
			{
				MailClient.Common.UI.MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Only mail-typed trash items are cleared; every subfolder is deleted.
		/// </summary>
		private static void EmptyAccountTrash(IAccount account, CancellationToken cancellationToken)
		{
			if (account is IAccountWithFolder accountWithFolder)
			{
				Folder? trash = accountWithFolder.GetSpecialFolder(SpecialFolderType.Trash, false);
				if (trash != null)
				{
					if ((trash.Type & FolderType.Mail) != 0)
						((ItemCollection<MailClient.Storage.Application.Mail.MailItem, MailClient.Storage.Mail.Data.IMailRepositoryItem>)trash.MailItems).Clear(cancellationToken);
					// Iterates over a copy because deleting a subfolder changes the Subfolders
					// collection.
					foreach (Folder subfolder in new List<Folder>(trash.Subfolders))
						subfolder.Delete(cancellationToken);
				}
			}
		}

		/// <summary>
		/// Deferred spam cleanup; the message depends on whether only old spam or all spam is
		/// deleted.
		/// </summary>
		private static void EmptySpamOnStart()
		{
			if (Settings.DeleteSpamOnExitPending)
			{
				Settings.DeleteSpamOnExitPending = false;
				LongOperationService.InitOperation(
					Settings.DeleteSpamOnExitOlderThanDays > 0 ? Resources.UI.Forms.DeletingOldSpam : Resources.UI.Forms.DeletingSpam,
					cancellationToken => DeleteOldSpam(cancellationToken));
			}
		}

		/// <summary>
		/// Deletes spam received before now minus the configured days; e.g. 30 deletes spam older
		/// than 30 days, 0 deletes all, and a negative value deletes nothing.
		/// </summary>
		private static void DeleteOldSpam(CancellationToken cancellationToken)
		{
			void DeleteOldAccountSpam(IAccount account, DateTime targetDate, CancellationToken token)
			{
				if (account is IAccountWithFolder accountWithFolder)
				{
					Folder? spam = accountWithFolder.GetSpecialFolder(SpecialFolderType.Junk, false);
					if (spam != null && (spam.Type & FolderType.Mail) != 0)
					{
						// The filtered folder covers received dates from DateTime.MinValue up to
						// the target date.
						var oldSpam = spam.CreateFilteredFolder(new MailClient.Storage.Mail.Query.ReceivedDateQuery(DateTime.MinValue, targetDate), false);
						((ItemCollection<MailClient.Storage.Application.Mail.MailItem, MailClient.Storage.Mail.Data.IMailRepositoryItem>)oldSpam.MailItems).Clear(token);
					}
				}
			}

			try
			{
				if (accountManager != null)
				{
					int olderThanDays = Settings.DeleteSpamOnExitOlderThanDays;
					if (olderThanDays >= 0)
					{
						// The local cutoff is converted to UTC before the query.
						DateTime targetDate = DateTime.Now.AddDays(-olderThanDays).ToUniversalTime();
						foreach (IAccount account in AccountManager.Accounts)
							DeleteOldAccountSpam(account, targetDate, cancellationToken);
						DeleteOldAccountSpam(AccountManager.FallbackMailAccount, targetDate, cancellationToken);
					}
				}
			}
			catch (OperationException ex)
			{
				MailClient.Common.UI.MessageBox.Show(ex.Message, Resources.UI.Forms.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Runs the shutdown cleanup once the last form has closed, unless Uninitialize has already
		/// run.
		/// </summary>
		internal static void Context_LastFormClosed(object? sender, FormClosedEventArgs e)
		{
			if (ShuttingDown)
				return;

			using (Microsoft.VisualStudio.Threading.SpecializedSyncContext.Apply(Microsoft.VisualStudio.Threading.NoMessagePumpSyncContext.Default, true))
			{
				reminderManager?.Dispose();
				reminderManager = null;
				if (Win7TaskbarUtils.IsSupported)
					Win7TaskbarUtils.DisposeJumpList();
				MailClient.UI.Notifications.Notifier.Instance.HideNotificationWindows();
				GUIStatus.Instance.Deactivate();
				MailClient.UI.UndoManager.UndoManager.Instance.Reset();
				MailClient.Protocols.Imap.ImapAccount.AppWillShutDownSoon = true;
				Telemetry?.AddTimedEntry("UI.MainForm.Closing", false);
				try
				{
					Logger?.WmDebugWriteLine($"FormClosed 0 reason: {e.CloseReason}");
					if (!uninitialized)
					{
						Form? mainForm = Context.MainForm;
						// A zero handle is used when the main form is gone or disposed.
						IntPtr mainFormHandle = mainForm != null && !mainForm.IsDisposed ? mainForm.Handle : IntPtr.Zero;
						try
						{
							// Windows is asked to delay shutdown while cleanup runs;
							// ShutdownBlockDestroy in the finally block releases it.
							ShutdownBlockCreate(mainFormHandle, Resources.Utils.ApplicationIsUninitializing);
							Logger?.WmDebugWriteLine("FormClosed 1");
							// Classification is stopped before trash and spam cleanup and
							// Uninitialize.
							AccountManager.FallbackMailAccount.TerminateClassification();
							AccountManager.ArchiveAccount.TerminateClassification();
							EmptyTrashOnExit(e.CloseReason);
							DeleteOldSpamOnExit(e.CloseReason);
							if (mainForm != null)
							{
								Control? control = null;
								try
								{
									mainForm.SuspendLayout();
									// Controls are disposed from last to first so the remaining
									// indexes stay valid while the collection shrinks.
									for (int i = mainForm.Controls.Count - 1; i >= 0; i--)
									{
										control = mainForm.Controls[i];
										mainForm.Controls[i].Dispose();
									}
								}
								catch (Exception ex)
								{
									ex.Data["FormHandleCreated"] = mainForm.IsHandleCreated;
									ex.Data["FormDisposed"] = mainForm.IsDisposed;
									ex.Data["ControlHandleCreated"] = control?.IsHandleCreated;
									ex.Data["ControlRecreatingHandle"] = control?.RecreatingHandle;
									ErrorReporterFactory!.Create().ReportException(ex, ReporterMode.Silent);
								}
							}
							Logger?.WmDebugWriteLine("FormClosed 2");
							// Uninitialize runs while the shutdown block is still active.
							Uninitialize();
							Logger?.WmDebugWriteLine("FormClosed 3");
						}
						finally
						{
							ShutdownBlockDestroy(mainFormHandle);
							// On a Windows shutdown the main form is disposed here directly.
							if (e.CloseReason == CloseReason.WindowsShutDown)
							{
								Logger?.WmDebugWriteLine("Before mainForm.Dispose()");
								mainForm?.Dispose();
								Logger?.WmDebugWriteLine("After mainForm.Dispose()");
							}
						}
					}
				}
				catch (Exception ex)
				{
					ErrorReporterFactory!.Create().ReportException(ex, ReporterMode.Silent);
					Logger?.WmDebugWriteLine("Exception:" + ex.ToString());
					// Errors are reported silently, then rethrown; the log is terminated in every
					// case.
					throw;
				}
				finally
				{
					MailClient.Logging.Log.Terminate();
				}
			}
		}

		/// <summary>
		/// Decides whether the application may close; e.Cancel keeps it open.
		/// </summary>
		internal static void Context_LastFormClosing(object? sender, FormClosingEventArgs e)
		{
			Logger?.WmDebugWriteLine("AppContext.LastFormClosing " + e.CloseReason.ToString());
			Logger?.StartWatchDog();
			Logger?.WmDebugWriteLine("formMain.LastFormClosing 2");

			DialogResult canClose;
			try
			{
				// ObjectDisposedException gets shutdown state details and is rethrown.
				canClose = FormApplicationClosing.CanCloseApplication(sender as Form, e.CloseReason);
			}
			catch (ObjectDisposedException ex)
			{
				ex.Data["Program.ShuttingDown"] = ShuttingDown;
				ex.Data["MainForm.IsDisposed"] = (sender as Form)?.IsDisposed;
				ex.Data["Close reason"] = e.CloseReason;
				ex.Data["ShowInitialWizard"] = Settings.ShowInitialWizard;
				throw;
			}

			Logger?.WmDebugWriteLine($"formMain.LastFormClosing 3 {canClose}");
			// If closing is refused, the outbox is shown and closing cancelled.
			if (canClose != DialogResult.Yes)
			{
				(sender as formMain)?.ForceShowOutbox();
				e.Cancel = true;
				Logger?.StopWatchDog();
				return;
			}

			// Running scheduler tasks are confirmed with the user, except on Windows shutdown or
			// Application.Exit.
			if (e.CloseReason != CloseReason.WindowsShutDown && e.CloseReason != CloseReason.ApplicationExitCall && !Scheduler.AskUserForCancellation())
			{
				e.Cancel = true;
				Logger?.StopWatchDog();
				return;
			}

			Stopwatch stopwatch = Stopwatch.StartNew();
			Logger?.WmDebugWriteLine("Checkpointing...");
			// Repositories are checkpointed before the window hides; the time taken is logged.
			accountManager?.CheckpointRepositories();
			Logger?.WmDebugWriteLine($"Checkpoint done in {stopwatch.ElapsedMilliseconds} ms");
			Logger?.WmDebugWriteLine("formMain.LastFormClosing 4");
			((Form?)sender)?.Hide();
		}

		/// <summary>
		/// On a Windows shutdown the work is deferred to the next start through the pending flag;
		/// otherwise trash is emptied now.
		/// </summary>
		private static void EmptyTrashOnExit(CloseReason closeReason)
		{
			if (!Settings.EmptyTrashOnExit)
				return;
			if (closeReason != CloseReason.WindowsShutDown)
			{
				EmptyTrash(CancellationToken.None);
				return;
			}
			// EmptyTrashOnStart picks this up on the next launch.
			Settings.EmptyTrashOnExitPending = true;
		}

		/// <summary>
		/// Same deferral as EmptyTrashOnExit; a negative day count disables the cleanup.
		/// </summary>
		private static void DeleteOldSpamOnExit(CloseReason closeReason)
		{
			if (!Settings.DeleteSpamOnExit || Settings.DeleteSpamOnExitOlderThanDays < 0)
				return;
			if (closeReason != CloseReason.WindowsShutDown)
			{
				DeleteOldSpam(CancellationToken.None);
				return;
			}
			Settings.DeleteSpamOnExitPending = true;
		}

		/// <summary>
		/// Windows version 6 and later only; other platforms do nothing.
		/// </summary>
		private static void ShutdownBlockCreate(IntPtr mainFormHandle, string reason)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
			{
				bool blocked = WinApi.Win32.ShutdownBlockReasonCreate(mainFormHandle, reason);
				Logger?.WmDebugWriteLine($"Shutdown blocked: {blocked}");
				if (!blocked)
				{
					int error = Marshal.GetLastWin32Error();
					Logger?.WmDebugWriteLine($"Shutdown block failed: {error}");
				}
			}
		}

		private static void ShutdownBlockDestroy(IntPtr mainFormHandle)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version.Major >= 6)
			{
				bool unblocked = WinApi.Win32.ShutdownBlockReasonDestroy(mainFormHandle);
				Logger?.WmDebugWriteLine($"Shutdown unblocked: {unblocked}");
				if (!unblocked)
				{
					int error = Marshal.GetLastWin32Error();
					Logger?.WmDebugWriteLine($"Shutdown unblock failed: {error}");
				}
			}
		}

		/// <summary>
		/// Removes a prefix regardless of case, e.g. "\??\C:\x" with "\??\" gives "C:\x"; otherwise
		/// returns the input unchanged.
		/// </summary>
		internal static string TrimPrefix(string original, string toTrim)
		{
			if (original.StartsWith(toTrim, StringComparison.InvariantCultureIgnoreCase))
				return original.Substring(toTrim.Length);
			return original;
		}

		/// <summary>
		/// The CEF application object passed to both ExecuteProcess and Initialize, used by the
		/// browser process and its child processes.
		/// </summary>
		internal sealed class DemoApp : Xilium.CefGlue.CefApp
		{
			private Xilium.CefGlue.CefBrowserProcessHandler? browserProcessHandler;
			private Xilium.CefGlue.CefRenderProcessHandler? renderProcessHandler;

			/// <summary>
			/// The first switches are added for every process type; the log-file switch only for
			/// the browser process, whose processType is null.
			/// </summary>
			protected override void OnBeforeCommandLineProcessing(string processType, Xilium.CefGlue.CefCommandLine commandLine)
			{
				commandLine.AppendSwitch("disable-gpu");
				commandLine.AppendSwitch("disable-web-security");
				commandLine.AppendSwitch("disable-renderer-backgrounding");
				commandLine.AppendSwitch("process-per-site-instance");
				commandLine.AppendSwitch("use-touch-action-handler");
				if (processType == null)
				{
					// Log file. This path won't be ok in Windows with unicode username
					commandLine.AppendSwitch("log-file", Program.LogPath);
				}

				// The caret width is given in unscaled units, rounded up: a 2 px caret at scale
				// 1.5 gives 1.33, sent as "2".
				commandLine.AppendSwitch("caret-width", ((int)Math.Ceiling(CommonUIUtils.GetCaretWidth() / ScaleUtils.OSScaleFactor.Width)).ToString());

				// The guitest switch opens remote debugging on port 8085.
				if (commandLine.GetSwitches().ContainsKey("guitest"))
					commandLine.AppendSwitch("remote-debugging-port", "8085");
			}

			/// <summary>
			/// msg and file are registered as standard, local schemes.
			/// </summary>
			protected override void OnRegisterCustomSchemes(Xilium.CefGlue.CefSchemeRegistrar registrar)
			{
				registrar.AddCustomScheme("msg",
					Xilium.CefGlue.CefSchemeOptions.Standard | Xilium.CefGlue.CefSchemeOptions.Local);
				registrar.AddCustomScheme("file",
					Xilium.CefGlue.CefSchemeOptions.Standard | Xilium.CefGlue.CefSchemeOptions.Local);
			}

			/// <summary>
			/// The handlers are created once per DemoApp and reused; the resource bundle handler is
			/// created anew on each call.
			/// </summary>
			protected override Xilium.CefGlue.CefBrowserProcessHandler GetBrowserProcessHandler()
			{
				return this.browserProcessHandler ?? (this.browserProcessHandler = new BrowserProcessHandler());
			}

			protected override Xilium.CefGlue.CefRenderProcessHandler GetRenderProcessHandler()
			{
				return this.renderProcessHandler ?? (this.renderProcessHandler = new CefRenderProcessHandlerEx());
			}

			protected override Xilium.CefGlue.CefResourceBundleHandler GetResourceBundleHandler()
			{
				return new CefResourceBundleHandlerex();
			}
		}

		/// <summary>
		/// Child processes are launched through this program's assembly with the original program
		/// as first argument; InitBrowser then recognizes them by their --type= switch.
		/// </summary>
		private sealed class BrowserProcessHandler : Xilium.CefGlue.CefBrowserProcessHandler
		{
			protected override void OnBeforeChildProcessLaunch(Xilium.CefGlue.CefCommandLine commandLine)
			{
				// This is a reference to the C# executable itself
				var program = commandLine.GetProgram();

				// overwrite the default program to be the CEF helper
				commandLine.SetProgram(typeof(Program).Assembly.Location);

				// prepend the original program as the first arg
				commandLine.PrependArgument(program);

				base.OnBeforeChildProcessLaunch(commandLine);
			}
		}

		/// <summary>
		/// Replaces Chromium's cut, copy and paste menu texts with the client's localized strings.
		/// </summary>
		private sealed class CefResourceBundleHandlerex : Xilium.CefGlue.CefResourceBundleHandler
		{
			private const int IDS_CUT = 27431;
			private const int IDS_COPY = 191;
			private const int IDS_PASTE = 27432;

			/// <summary>
			/// Any other string ID falls back to CEF's own strings.
			/// </summary>
			protected override bool GetLocalizedString(int stringId, out string? value)
			{
				switch (stringId)
				{
					case IDS_CUT:
						{
							value = MailClient.Resources.UI.Controls_base.Cut;
							return true;
						}
					case IDS_COPY:
						{
							value = MailClient.Resources.UI.Controls_base.Copy;
							return true;
						}
					case IDS_PASTE:
						{
							value = MailClient.Resources.UI.Controls_base.Paste;
							return true;
						}
					default:
						{
							return base.GetLocalizedString(stringId, out value);
						}
				}
			}
		}

		/// <summary>
		/// Ask until the user has been asked once during this launch, then Keep or Disable for the
		/// remaining log switches.
		/// </summary>
		private enum DisableLoggingState
		{
			Ask = 0,
			Keep = 1,
			Disable = 2,
		}

		/// <summary>
		/// Result of the instance-lock check; only Running leads to forwarding the arguments.
		/// </summary>
		private enum OtherInstanceState
		{
			Running = 0,
			NotRunning = 1,
			RunningAsOtherUser = 2,
		}

		/// <summary>
		/// Exit codes from Main. They start at -5, so they do not clash with -1 (continue or exit
		/// after init), -2 (renderer child) and 1 to 3 (CEF load failures).
		/// </summary>
		private static class ReturnValues
		{
			public const int PasswordProtectedError = -5;
			public const int DatabaseRepairError = -6;
			public const int CommunicationFailedError = -7;
			public const int UnauthorizedAccessError = -8;
			public const int InvalidPathError = -9;
			public const int SettingImportError = -10;
			public const int DbLocationIOError = -11;
		}
	}
}
