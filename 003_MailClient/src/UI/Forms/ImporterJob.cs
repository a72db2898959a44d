using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Import;

namespace MailClient.UI.Forms;

/// <summary>
/// Importers to run one after the other, each into its target, as the work of a
/// <see cref="formProgress"/> dialog.
/// </summary>
public class ImporterJob
{
	private readonly List<(Importer Importer, object Target)> steps = new();

	public ImporterJob(string name, Importer importer, object target)
	{
		Name = name;
		Add(importer, target);
	}

	/// <summary>The title of the progress dialog.</summary>
	public string Name { get; }

	/// <summary>The first importer.</summary>
	public Importer Importer => steps[0].Importer;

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

			var progress = new WorkerImportProgress(worker, i, steps.Count);
			importer.Import(importTarget ?? ImportTarget.Null, progress, cancellationToken);
		}
		worker.ReportProgress(100);
	};

	/// <summary>
	/// Passes an importer's progress on to the worker, as part of the whole job.
	/// </summary>
	private sealed class WorkerImportProgress : IImportProgress
	{
		private readonly BackgroundWorker worker;
		private readonly int step;
		private readonly int steps;

		public WorkerImportProgress(BackgroundWorker worker, int step, int steps)
		{
			this.worker = worker;
			this.step = step;
			this.steps = steps;
		}

		public void ReportProgress(int percent, string? text)
		{
			worker.ReportProgress((step * 100 + Math.Max(0, Math.Min(100, percent))) / steps, text);
		}
	}
}
