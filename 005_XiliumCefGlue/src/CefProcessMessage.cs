using System;

namespace Xilium.CefGlue;

/// <summary>
/// A named message with an argument list, passed between the browser and the page side.
/// Arguments is the message's own list, so values set through it travel with the message.
/// </summary>
public sealed class CefProcessMessage : IDisposable
{
	private readonly CefListValue arguments;

	private CefProcessMessage(string name, CefListValue arguments)
	{
		Name = name;
		this.arguments = arguments;
	}

	public static CefProcessMessage Create(string name)
	{
		if (string.IsNullOrEmpty(name))
			throw new ArgumentNullException(nameof(name));
		return new CefProcessMessage(name, new CefListValue());
	}

	public string Name { get; }

	public bool IsValid => true;

	public CefListValue Arguments => arguments;

	/// <summary>
	/// Copies the arguments too, so the copy can cross threads while the original is reused.
	/// </summary>
	public CefProcessMessage Copy() => new CefProcessMessage(Name, arguments.Copy());

	public void Dispose()
	{
	}
}
