using System.Threading;

namespace MailClient.UI.Controls;

/// <summary>
/// A running Animation: cancelling its token stops the animation, which then reports completion.
/// </summary>
public class AnimationStatus
{
	public AnimationStatus(CancellationTokenSource cancellationToken)
	{
		CancellationToken = cancellationToken;
	}

	public CancellationTokenSource CancellationToken { get; }

	/// <summary>
	/// True when the animation ended because it was cancelled or hidden early.
	/// </summary>
	public bool IsCompletedEarly { get; internal set; }
}
