/*
 * Keeps the user's quick actions in memory and mirrors them to a JSON file in the data store's
 * folder. Load reads the file once into a cached list and subscribes to each quick action's
 * Changed event, so that any later edit rewrites the whole file through Save. The public methods
 * and the change handler all hold the one sync lock while they read or change the list. Dispose
 * unsubscribes and drops the cache, so a later call loads the file again.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using MailClient.QuickActions.Classification;
using MailClient.Storage.Data;

namespace MailClient.QuickActions;

/// <summary>
/// The user's quick actions, kept in quickactions.json of the data store; a quick action is saved
/// again whenever its name, shortcut or steps change.
/// </summary>
public class QuickActionsManager : IDisposable
{
	private const string FileName = "quickactions.json";

	/// <summary>The kinds of step data that are kept (and read back).</summary>
	private static readonly Type[] DataTypes =
	{
		typeof(string), typeof(string[]), typeof(int), typeof(long), typeof(bool), typeof(double), typeof(DateTime), typeof(TimeSpan), typeof(Guid),
		typeof(ActionAttachment), typeof(ClassificationQuickActionData),
	};

	private readonly string path;
	private readonly object sync = new object();
	/// <summary>
	/// Null until the first Load, and again after Dispose; Save always writes exactly this list.
	/// </summary>
	private List<QuickAction>? quickActions;

	public QuickActionsManager(DataStore dataStore)
	{
		path = Path.Combine(dataStore.Location, FileName);
	}

	/// <summary>The quick actions, in the order they were made.</summary>
	public IReadOnlyList<IQuickAction> GetQuickActions()
	{
		// Returns a copy of the list, so later creates and deletes don't change what the caller
		// holds, though the quick actions themselves are shared.
		lock (sync)
			return Load().ToList();
	}

	public IQuickAction CreateQuickAction(string name, int shortcut, List<Action> actions)
	{
		lock (sync)
		{
			var quickAction = new QuickAction(Guid.NewGuid(), name, shortcut, actions);
			// Subscribes before the first save, so every later change to the new quick action is
			// written too.
			quickAction.Changed += QuickAction_Changed;
			Load().Add(quickAction);
			Save();
			return quickAction;
		}
	}

	private void QuickAction_Changed(object? sender, EventArgs e)
	{
		lock (sync)
			Save();
	}

	private List<QuickAction> Load()
	{
		if (quickActions != null)
			return quickActions;
		// The cache is set before the file is read, so a missing or unreadable file leaves an
		// empty list rather than a retry on every call.
		quickActions = new List<QuickAction>();
		if (!File.Exists(path))
			return quickActions;
		JsonArray? array;
		try
		{
			// A file whose root is not a JSON array reads as null and then as no quick actions.
			array = JsonNode.Parse(File.ReadAllText(path)) as JsonArray;
		}
		catch (JsonException)
		{
			return quickActions;
		}
		foreach (var node in array ?? new JsonArray())
		{
			if (node is not JsonObject o)
				continue;
			var actions = new List<Action>();
			foreach (var a in o["actions"] as JsonArray ?? new JsonArray())
			{
				// Steps without an object form or with a type name that ActionType doesn't have
				// are skipped, and the rest of the quick action is kept.
				if (a is not JsonObject ao || !Enum.TryParse((string?)ao["type"], out ActionType type))
					continue;
				actions.Add(new Action { ActionType = type, ActionData = ReadData(ao) });
			}
			// A missing or unparsable id gets a fresh Guid, a missing name becomes empty and a
			// missing shortcut becomes 0.
			var quickAction = new QuickAction(Guid.TryParse((string?)o["id"], out Guid id) ? id : Guid.NewGuid(), (string?)o["name"] ?? string.Empty, (int?)o["shortcut"] ?? 0, actions);
			quickAction.Changed += QuickAction_Changed;
			quickActions.Add(quickAction);
		}
		return quickActions;
	}

	private static object? ReadData(JsonObject action)
	{
		string? typeName = (string?)action["dataType"];
		var data = action["data"];
		if (typeName == null || data == null)
			return null;
		// The stored type name must equal a full name in DataTypes (for example "System.Guid");
		// any other name yields null data.
		var type = DataTypes.FirstOrDefault(t => t.FullName == typeName);
		return type == null ? null : data.Deserialize(type);
	}

	private void Save()
	{
		var array = new JsonArray();
		foreach (var quickAction in Load())
		{
			var actions = new JsonArray();
			foreach (var action in quickAction.Actions)
			{
				var ao = new JsonObject { ["type"] = action.ActionType.ToString() };
				var data = action.ActionData;
				// The exact runtime type must be listed, so a subclass or any other type is saved
				// without its data.
				if (data != null && DataTypes.Contains(data.GetType()))
				{
					ao["dataType"] = data.GetType().FullName;
					ao["data"] = JsonSerializer.SerializeToNode(data, data.GetType());
				}
				actions.Add(ao);
			}
			array.Add(new JsonObject
			{
				["id"] = quickAction.Id.ToString(),
				["name"] = quickAction.Name,
				["shortcut"] = quickAction.Shortcut,
				["actions"] = actions,
			});
		}
		Directory.CreateDirectory(Path.GetDirectoryName(path)!);
		// The new content is written to a side file first and then moved over the old file.
		string temp = path + ".tmp";
		File.WriteAllText(temp, array.ToJsonString(new JsonSerializerOptions { WriteIndented = true }));
		if (File.Exists(path))
			File.Delete(path);
		File.Move(temp, path);
	}

	/// <summary>Stops saving the quick actions on their changes and forgets them (they stay in the file).</summary>
	public void Dispose()
	{
		lock (sync)
		{
			foreach (var quickAction in quickActions ?? new List<QuickAction>())
				quickAction.Changed -= QuickAction_Changed;
			quickActions = null;
		}
	}

	/// <summary>Removes the quick action (and saves the rest).</summary>
	public void DeleteQuickAction(IQuickAction quickAction)
	{
		lock (sync)
		{
			var list = Load();
			// The quick action is matched by Id, so a different instance with the same Id removes
			// the stored one.
			var stored = list.FirstOrDefault(q => q.Id == quickAction.Id);
			if (stored == null)
				return;
			stored.Changed -= QuickAction_Changed;
			list.Remove(stored);
			Save();
		}
	}
}
