namespace MailClient.Streams;

public static class StreamHelper
{
	private const int BufferSize = 81920;

	/// <summary>Tells how often a copy reports its progress.</summary>
	public sealed class ProgressReporter
	{
		/// <summary>The least time between two reports.</summary>
		public TimeSpan ReportingPeriod { get; set; }
	}

	/// <summary>Copies the rest of the source to the target.</summary>
	public static long CopyStream(Stream source, Stream target) => CopyStream(source, target, CancellationToken.None, null);

	/// <summary>
	/// Copies the rest of the source to the target; the progress callback gets the number of bytes
	/// copied so far.
	/// </summary>
	public static long CopyStream(Stream source, Stream target, CancellationToken cancellationToken, Action<long>? progress)
	{
		var buffer = new byte[BufferSize];
		long total = 0;
		int read;
		while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
		{
			cancellationToken.ThrowIfCancellationRequested();
			target.Write(buffer, 0, read);
			total += read;
			progress?.Invoke(total);
		}
		return total;
	}

	/// <summary>
	/// Copies the rest of the source to the target; false when the worker was asked to cancel
	/// before the end.
	/// </summary>
	public static bool CopyStream(this Stream source, Stream target, System.ComponentModel.BackgroundWorker? worker = null)
		=> MailClient.Utils.Utils.CopyStream(source, target, worker);
}
