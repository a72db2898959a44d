// Stand-in for the VisualEffects animation library's EasingFunctions: the easing curves.
namespace VisualEffects.Easing;

public static class EasingFunctions
{
	/// <summary>
	/// Constant speed.
	/// </summary>
	public static double Linear(double currentTime, double startValue, double changeInValue, double duration) =>
		duration <= 0 ? startValue + changeInValue : changeInValue * currentTime / duration + startValue;
}
