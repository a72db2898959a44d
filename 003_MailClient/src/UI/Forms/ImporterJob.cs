using System.ComponentModel;
using System.Windows.Forms;
using MailClient.Import;

namespace MailClient.UI.Forms;

/// <summary>An import to run in a progress window: its name, the importer and where the data goes.</summary>
public class ImporterJob
{
	private readonly Importer importer;
	private readonly IImportTarget target;

	public ImporterJob(string name, Importer importer, IImportTarget target)
	{
		Name = name;
		this.importer = importer;
		this.target = target;
	}

	public string Name { get; }

	/// <summary>Runs the import on the progress window's worker, reporting its progress there.</summary>
	public void ImportDataWorker(IWin32Window owner, BackgroundWorker worker, DoWorkEventArgs e, CancellationToken cancellationToken)
	{
		importer.Import(cancellationToken, target, new WorkerProgress(owner, worker));
	}

	private sealed class WorkerProgress : IImportProgress
	{
		private readonly BackgroundWorker worker;
		private string status = string.Empty;
		private int percent;

		public WorkerProgress(IWin32Window owner, BackgroundWorker worker)
		{
			DialogOwner = owner;
			this.worker = worker;
		}

		public object DialogOwner { get; }

		public void SetStatus(string status)
		{
			this.status = status;
			worker.ReportProgress(percent, status);
		}

		public void SetProgress(long done, long total)
		{
			percent = total > 0 ? (int)Math.Max(0, Math.Min(100, done * 100 / total)) : 0;
			worker.ReportProgress(percent, status);
		}

		public void Report(int completed, int total) => SetProgress(completed, total);
	}
}
