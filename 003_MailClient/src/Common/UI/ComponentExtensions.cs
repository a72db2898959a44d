using System.ComponentModel;
using System.Reflection;

namespace MailClient.Common.UI;

public static class ComponentExtensions
{
	/// <summary>
	/// Raises the named event of the component as the component itself would: through its
	/// On&lt;event&gt; method (e.g. "DropDownOpening" calls OnDropDownOpening).
	/// </summary>
	public static void Raise(this Component component, string eventName, EventArgs e)
	{
		MethodInfo method = component.GetType()
			.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault(m => m.Name == "On" + eventName && m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(e))
			?? throw new ArgumentException("The component has no event " + eventName + ".", nameof(eventName));
		method.Invoke(component, new object[] { e });
	}
}
