namespace MailClient.Resources;

/// <summary>
/// A strongly-typed resource class, for looking up localized strings, etc.
/// </summary>
internal class Scheduler_base
{
	private static global::System.Resources.ResourceManager resourceMan;

	private static global::System.Globalization.CultureInfo resourceCulture;

	internal Scheduler_base()
	{
	}

	/// <summary>
	/// Returns the cached ResourceManager instance used by this class.
	/// </summary>
	internal static global::System.Resources.ResourceManager ResourceManager
	{
		get
		{
			if (object.ReferenceEquals(resourceMan, null))
			{
				resourceMan = new global::System.Resources.ResourceManager("MailClient.Resources.Scheduler_base", typeof(Scheduler_base).Assembly);
			}
			return resourceMan;
		}
	}

	/// <summary>
	/// Overrides the current thread's CurrentUICulture property for all resource lookups using this strongly typed resource class.
	/// </summary>
	internal static global::System.Globalization.CultureInfo Culture
	{
		get => resourceCulture;
		set => resourceCulture = value;
	}

	internal static string BackupTask => ResourceManager.GetString("BackupTask", resourceCulture);
	internal static string AskBeforeArchiving => ResourceManager.GetString("AskBeforeArchiving", resourceCulture);
	internal static string AutomaticArchivingTask => ResourceManager.GetString("AutomaticArchivingTask", resourceCulture);
	internal static string CancelRunningTasks => ResourceManager.GetString("CancelRunningTasks", resourceCulture);
}
