// Stand-in for the VisualEffects animation library (outside code that these machines lack).
namespace VisualEffects.Easing;

public enum EasingFunctions
{
	Linear,
}
