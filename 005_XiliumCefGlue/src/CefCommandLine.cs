using System.Collections.Generic;
using System.Linq;

namespace Xilium.CefGlue;

/// <summary>
/// A program path, named switches (with optional values) and plain arguments.
/// </summary>
public sealed class CefCommandLine
{
	private string program = string.Empty;
	private readonly Dictionary<string, string> switches = new Dictionary<string, string>();
	private readonly List<string> arguments = new List<string>();

	public static CefCommandLine Create() => new CefCommandLine();

	/// <summary>
	/// Reads "--name" and "--name=value" as switches and everything else as arguments; the first
	/// entry is the program.
	/// </summary>
	internal static CefCommandLine FromArgs(string program, IEnumerable<string> args)
	{
		var commandLine = new CefCommandLine { program = program ?? string.Empty };
		foreach (var arg in args ?? Enumerable.Empty<string>())
		{
			if (arg.StartsWith("--") && arg.Length > 2)
			{
				int eq = arg.IndexOf('=');
				if (eq > 2)
					commandLine.AppendSwitch(arg.Substring(2, eq - 2), arg.Substring(eq + 1));
				else
					commandLine.AppendSwitch(arg.Substring(2));
			}
			else
			{
				commandLine.AppendArgument(arg);
			}
		}
		return commandLine;
	}

	public string GetProgram() => program;

	public void SetProgram(string value) => program = value ?? string.Empty;

	public bool HasSwitches => switches.Count > 0;

	public bool HasSwitch(string name) => switches.ContainsKey(name);

	public string GetSwitchValue(string name) => switches.TryGetValue(name, out var value) ? value : string.Empty;

	/// <summary>
	/// A copy of the switches; a switch without a value maps to an empty string.
	/// </summary>
	public Dictionary<string, string> GetSwitches() => new Dictionary<string, string>(switches);

	public void AppendSwitch(string name) => switches[name] = string.Empty;

	public void AppendSwitch(string name, string value) => switches[name] = value ?? string.Empty;

	public void AppendArgument(string value) => arguments.Add(value);

	public string[] GetArguments() => arguments.ToArray();

	/// <summary>
	/// Puts a value in front of the whole command line, before the switches and arguments.
	/// </summary>
	public void PrependArgument(string value) => arguments.Insert(0, value);

	/// <summary>
	/// The command line as process arguments: the switches as "--name[=value]", then the
	/// arguments.
	/// </summary>
	public string[] GetArgv() => switches.Select(s => s.Value.Length == 0 ? "--" + s.Key : "--" + s.Key + "=" + s.Value).Concat(arguments).ToArray();

	public override string ToString() => string.Join(" ", new[] { program }.Concat(GetArgv()));
}
