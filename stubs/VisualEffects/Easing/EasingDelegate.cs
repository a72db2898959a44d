// Stand-in for the VisualEffects animation library's EasingDelegate: the value of an animated property at a time.
namespace VisualEffects.Easing;

public delegate double EasingDelegate(double currentTime, double startValue, double changeInValue, double duration);
