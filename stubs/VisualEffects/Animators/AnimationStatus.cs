// Stand-in for the VisualEffects animation library's AnimationStatus: a running animation, which its token cancels.
namespace VisualEffects.Animators;

public class AnimationStatus : EventArgs
{
	internal AnimationStatus(CancellationTokenSource cancellationToken)
	{
		CancellationToken = cancellationToken;
	}

	public CancellationTokenSource CancellationToken { get; }
}
