using System.Collections.Concurrent;

namespace MailClient.Utils;

/// <summary>The last lines written to a log, kept in memory to put into hang and error reports.</summary>
public class Tail
{
	private readonly ConcurrentQueue<string> lines = new();
	private readonly int capacity;

	public Tail(string name, int capacity)
	{
		Name = name;
		this.capacity = capacity;
	}

	public string Name { get; }

	/// <summary>Whether lines are kept; switching it off forgets the lines kept so far.</summary>
	public bool Enabled
	{
		get => enabled;
		set
		{
			enabled = value;
			if (!value)
				while (lines.TryDequeue(out _))
				{
				}
		}
	}

	private bool enabled = true;

	public void Add(string line)
	{
		if (!enabled)
			return;
		lines.Enqueue(line);
		while (lines.Count > capacity && lines.TryDequeue(out _))
		{
		}
	}

	public IReadOnlyList<string> Lines => lines.ToArray();
}
