/*
 * Keeps which items of a ControlToolStrip are shown or hidden, and their order, as text under a
 * dynamic settings key. Init or GetDefaults capture the defaults once from the strip as designed,
 * and GettingDefaultConfig handlers may adjust them. Load applies the saved text, or those
 * defaults, by moving and positioning items, and Save writes the current state back. A non-empty
 * AllowedGroups limits the handled items to those groups and overrides IgnoredGroups. The text is
 * an optional first line "style iconsonly" followed by "show name" or "hide name" lines.
 */
using MailClient.Common.UI;
using MailClient.Common.UI.Controls.ControlToolStrip;
using System.ComponentModel;

namespace MailClient.UI;

public class ToolStripItemsLoader : Component
{
    private ControlToolStrip toolStrip = null!;
    private string? settingsKey;
    /// <summary>
    /// Stays null until initDefaults runs and doubles as its done flag, so the defaults reflect the
    /// strip as it was at the first call.
    /// </summary>
    private string? defaultConfig;
    private string? ignoredGroups;
    private string? allowedGroups;

    private List<ToolStripItem> defaultToShow = [];
    private List<ToolStripItem> defaultToHide = [];

    /// <summary>
    /// Split forms of the group strings, rebuilt by the property setters so that Load and
    /// filterItems need not split again.
    /// </summary>
    string[] ignoredGroupsArray = [];
    string[] allowedGroupsArray = [];

    private ToolStripItemPosition hiddenItemPosition = ToolStripItemPosition.Overflow;

    public event EventHandler<DefaultConfigEventArgs>? GettingDefaultConfig;
    public event EventHandler? Loaded;

    public ToolStripItemsLoader()
    {
    }

    public ToolStripItemsLoader(IContainer container)
    {
        // Registers with the designer container so the component is disposed along with it.
        container.Add(this);
    }

    [DefaultValue(null)]
    public ControlToolStrip ToolStrip { get => toolStrip; set => toolStrip = value; }

    [Browsable(false)]
    public IEnumerable<ToolStripItem> Items => toolStrip != null ? filterItems(toolStrip.Items) : Array.Empty<ToolStripItem>();

    [DefaultValue(null)]
    public string? SettingsKey { get => settingsKey; set => settingsKey = value; }

    [DefaultValue(null)]
    public string? IgnoredGroups
    {
        get => ignoredGroups;
        set
        {
            ignoredGroups = value;
            if (ignoredGroups is not null)
            {
                // Splits on ';' and drops empty entries: "a;;b;" gives ["a", "b"].
                ignoredGroupsArray = ignoredGroups.Split(';', StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                ignoredGroupsArray = [];
            }
        }
    }

    [DefaultValue(null)]
    public string? AllowedGroups
    {
        get => allowedGroups;
        set
        {
            allowedGroups = value;
            if (allowedGroups is not null)
            {
                allowedGroupsArray = allowedGroups.Split(';', StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                allowedGroupsArray = [];
            }
        }
    }

    /// <summary>
    /// The position for items which does not resides in any <see cref="ControlToolStrip"/> items container.
    /// </summary>
    [DefaultValue(ToolStripItemPosition.Overflow)]
    public ToolStripItemPosition HiddenItemPosition { get => hiddenItemPosition; set => hiddenItemPosition = value; }

    [DefaultValue(null)]
    public bool? ShowIconsOnly { get; set; }

    /// <summary>
    /// Should be called when components are initializing.
    /// - Gets default configuration for the ToolStripItems.
    /// Should not be called in Load event if it's called manually.
    /// </summary>
    public void Init()
    {
        initDefaults();
    }

    public void Load()
    {
        // Without both a strip and a key, Load does nothing and Loaded is not raised.
        if (toolStrip == null || settingsKey == null)
            return;

        initDefaults();

        string defaultCfg = defaultConfig ?? string.Empty;
        // In design mode the stored settings are ignored and the defaults apply.
        string config = UIUtils.DesignMode ? defaultCfg : Program.Settings.GetDynamicKeyStringValue(settingsKey, defaultCfg);

        Dictionary<string, ToolStripItem> localItems = [];

        foreach (ToolStripItem item in toolStrip.Items)
        {
            // The test is on the raw string, so a value like ";" counts as set but splits to
            // nothing, and then no item is handled.
            if (!string.IsNullOrEmpty(allowedGroups))
            {
                if (allowedGroupsArray.Contains(item.GroupKey))
                {
                    // Items are keyed by Name, so a later item with a duplicate name replaces the
                    // earlier one.
                    localItems[item.Name] = item;
                }
            }
            else
            {
                if (ignoredGroupsArray.Contains(item.GroupKey))
                    continue;

                localItems[item.Name] = item;
            }
        }

        toolStrip.SuspendLayout();

        ShowIconsOnly = null;
        int currIndex = 0;
        // Splitting on Environment.NewLine matches the AppendLine calls in serializeItems. The
        // trailing newline leaves an empty last line that matches no item.
        string[] lines = config.Split([Environment.NewLine], StringSplitOptions.None);
        for (int i = 0; i < lines.Length; i++)
        {
            string itemLine = lines[i];

            // The style line is only recognized as the first line, and any style other than
            // "iconsonly" sets the flag to false.
            if (i == 0 && itemLine.StartsWith("style "))
            {
                string style = itemLine.Substring(6);
                ShowIconsOnly = style == "iconsonly";
                continue;
            }

            // A line without a prefix is matched whole, with shown false, so a known name on its
            // own gets the hidden position. Despite the variable name, the value is matched
            // against item names: "hide Reply" looks up "Reply".
            string groupKey = itemLine;
            bool shown = itemLine.StartsWith("show ");
            if (shown || itemLine.StartsWith("hide "))
                groupKey = itemLine.Substring(5);

            if (localItems.TryGetValue(groupKey, out ToolStripItem? item))
            {
                // Listed items are moved to consecutive indices in config order. Items not named
                // in the config are neither moved nor repositioned.
                item.Position = shown ? ToolStripItemPosition.Standard : hiddenItemPosition;
                toolStrip.Items.MoveItem(item, currIndex);
                currIndex++;
            }
        }

        // Renumbers every strip item, including filtered-out ones, so the tab order follows the
        // new order.
        for (int i = 0; i < toolStrip.Items.Count; i++)
        {
            toolStrip.Items[i].TabIndex = i;
        }

        ToolStrip.ForcedIconsOnly = ShowIconsOnly ?? false;
        ToolStrip.RefreshGroups();

        toolStrip.ResumeLayout();
        toolStrip.PerformLayout();

        // Raised only after a full load.
        Loaded?.Invoke(this, EventArgs.Empty);
    }

    public void Save()
    {
        if (toolStrip == null)
            return;

        // Writes only filtered items whose Position is Standard or equals HiddenItemPosition, and
        // assumes SettingsKey is set.
        Program.Settings.SetDynamicKeyStringValue(settingsKey!, serializeItems(Items));
    }

    public void Save(IEnumerable<ToolStripItem> toShow, IEnumerable<ToolStripItem> toHide)
    {
        if (toolStrip == null)
            return;

        // Both lists pass through the same group filter before being written.
        Program.Settings.SetDynamicKeyStringValue(settingsKey!, serializeItems(filterItems(toShow), filterItems(toHide)));
    }

    public void GetDefaults(out IEnumerable<ToolStripItem> toShow, out IEnumerable<ToolStripItem> toHide)
    {
        initDefaults();
        toShow = defaultToShow;
        toHide = defaultToHide;
    }

    private void initDefaults()
    {
        if (defaultConfig != null)
            return;

        _ = Items;

        // A baseline from the strip's own positions, used as is when no handler is attached.
        defaultConfig = serializeItems(Items);
        defaultToShow = new List<ToolStripItem>(Items.Where(item => item.Position == ToolStripItemPosition.Standard));
        defaultToHide = new List<ToolStripItem>(Items.Where(item => item.Position != ToolStripItemPosition.Standard));
        if (GettingDefaultConfig != null)
        {
            // Handlers get the default lists themselves and may edit them in place. Those lists
            // are then copied and serialized.
            DefaultConfigEventArgs args = new DefaultConfigEventArgs(Items, defaultToShow, defaultToHide);
            GettingDefaultConfig(this, args);
            defaultToShow = new List<ToolStripItem>(args.DefaultItemsToShow);
            defaultToHide = new List<ToolStripItem>(args.DefaultItemsToHide);
            // Rebuilt with all show lines before all hide lines, plus the style line if
            // ShowIconsOnly is true at that moment.
            defaultConfig = serializeItems(args.DefaultItemsToShow, args.DefaultItemsToHide);
        }
    }

    private string serializeItems(IEnumerable<ToolStripItem> items)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();

        if (ShowIconsOnly ?? false)
        {
            // Written first because Load only accepts a style line at index 0.
            result.AppendLine("style iconsonly");
        }

        foreach (ToolStripItem item in items)
        {
            // Items whose Position is neither Standard nor HiddenItemPosition are left out of the
            // text.
            if (item.Position == ToolStripItemPosition.Standard)
            {
                result.AppendLine("show " + item.Name);
            }
            else if (item.Position == hiddenItemPosition)
            {
                result.AppendLine("hide " + item.Name);
            }
        }
        return result.ToString();
    }

    private string serializeItems(IEnumerable<ToolStripItem> itemsShow, IEnumerable<ToolStripItem> itemsHide)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();

        if (ShowIconsOnly ?? false)
        {
            result.AppendLine("style iconsonly");
        }

        foreach (ToolStripItem item in itemsShow)
        {
            result.AppendLine("show " + item.Name);
        }
        foreach (ToolStripItem item in itemsHide)
        {
            result.AppendLine("hide " + item.Name);
        }
        return result.ToString();
    }

    /// <summary>
    /// Return only items with allowed/ignoring groups.
    /// </summary>
    private IEnumerable<ToolStripItem> filterItems(IEnumerable<ToolStripItem> items)
    {
        return items.Where(item =>
        {
            // The same precedence as in Load: a non-empty AllowedGroups string wins over
            // IgnoredGroups.
            if (!string.IsNullOrEmpty(allowedGroups))
                return allowedGroupsArray.Contains(item.GroupKey);

            return !ignoredGroupsArray.Contains(item.GroupKey);
        });
    }

    /// <summary>
    /// Adjust <see cref="DefaultItemsToShow"/> and <see cref="DefaultItemsToHide"/> to change the default items and total <see cref="AllItems"/>.
    /// </summary>
    public class DefaultConfigEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the caller's list references, so changes made by a handler go straight into the
        /// lists initDefaults reads back.
        /// </summary>
        private IEnumerable<ToolStripItem> allItems;
        private IList<ToolStripItem> defaultItemsToShow;
        private IList<ToolStripItem> defaultItemsToHide;

        public IEnumerable<ToolStripItem> AllItems { get => allItems; }
        public IList<ToolStripItem> DefaultItemsToShow { get => defaultItemsToShow; }
        public IList<ToolStripItem> DefaultItemsToHide { get => defaultItemsToHide; }
        public DefaultConfigEventArgs(IEnumerable<ToolStripItem> allItems, IList<ToolStripItem> defaultItemsToShow, IList<ToolStripItem> defaultItemsToHide)
        {
            this.allItems = allItems;
            this.defaultItemsToShow = defaultItemsToShow;
            this.defaultItemsToHide = defaultItemsToHide;
        }
    }
}
