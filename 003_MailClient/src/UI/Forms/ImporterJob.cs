using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using MailClient.Import;

namespace MailClient.UI.Forms;

/// <summary>
/// Importers to run one after the other, each into its target, as the work of a
/// <see cref="formProgress"/> dialog.
/// </summary>
public class ImporterJob : IDisposable
{
	private readonly List<(Importer Importer, object Target)> steps = new();

	/// <summary>An empty job; importers are added with <see cref="Add"/>.</summary>
	public ImporterJob(string name)
	{
		Name = name;
	}

	public ImporterJob(string name, Importer importer, object target)
		: this(name)
	{
		Add(importer, target);
	}

	/// <summary>The title of the progress dialog.</summary>
	public string Name { get; }

	/// <summary>The first importer, or null for an empty job.</summary>
	public Importer Importer => steps.Count > 0 ? steps[0].Importer : null;

	/// <summary>The importers of the job, in the order they run.</summary>
	public IEnumerable<Importer> Importers => steps.Select(s => s.Importer);

	/// <summary>Releases the importers that hold files or connections open.</summary>
	public void Dispose()
	{
		foreach (var importer in steps.Select(s => s.Importer).Distinct())
			(importer as IDisposable)?.Dispose();
		steps.Clear();
	}

	/// <summary>True when something was imported into local folders.</summary>
	public bool ImportedToLocalFolders { get; private set; }

	/// <summary>
	/// Adds an importer with its target (an <see cref="IImportTarget"/> or a <see cref="DesktopUIImportTarget"/>).
	/// </summary>
	public void Add(Importer importer, object target)
	{
		if (importer != null)
			steps.Add((importer, target));
	}

	/// <summary>
	/// The work: runs the importers in turn, reporting which one runs and how far the job is.
	/// </summary>
	public formProgress.DoWorkHandler ImportDataWorker => (owner, worker, args, cancellationToken) =>
	{
		for (int i = 0; i < steps.Count; i++)
		{
			cancellationToken.ThrowIfCancellationRequested();
			var (importer, target) = steps[i];
			worker.ReportProgress(i * 100 / steps.Count, importer.ToString());

			var importTarget = target is DesktopUIImportTarget desktop ? desktop.Target : target as IImportTarget;
			if (target is DesktopUIImportTarget { IsLocalFolders: true })
				ImportedToLocalFolders = true;

			var progress = new WorkerImportProgress(owner, worker, i, steps.Count);
			importer.Import(cancellationToken, importTarget ?? ImportTarget.Null, progress);
		}
		worker.ReportProgress(100);
	};

	/// <summary>
	/// Passes an importer's progress on to the worker, as part of the whole job.
	/// </summary>
	private sealed class WorkerImportProgress : IImportProgress
	{
		private readonly object owner;
		private readonly BackgroundWorker worker;
		private readonly int step;
		private readonly int steps;
		private string? status;
		private int percent;

		public WorkerImportProgress(object owner, BackgroundWorker worker, int step, int steps)
		{
			this.owner = owner;
			this.worker = worker;
			this.step = step;
			this.steps = steps;
		}

		public object DialogOwner => owner;

		public void ReportProgress(int percent, string? text)
		{
			worker.ReportProgress((step * 100 + Math.Max(0, Math.Min(100, percent))) / steps, text);
		}

		public void SetStatus(string status)
		{
			this.status = status;
			ReportProgress(percent, status);
		}

		public void SetProgress(long done, long total)
		{
			percent = total <= 0 ? 0 : (int)(done * 100 / total);
			ReportProgress(percent, status);
		}

		public void Report(int completed, int total)
		{
			SetProgress(completed, total);
		}
	}
}
