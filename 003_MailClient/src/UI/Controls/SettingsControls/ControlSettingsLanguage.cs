/*
 * Builds a list of interface languages (built-in English plus each satellite resource assembly
 * found in a culture-named subdirectory of the program directory), shows it in a grid and saves
 * the chosen culture. LoadSettings calls refreshLanguages, which fills uiLanguages from
 * GetLanguages and binds it to the grid. SelectedCulture reads the grid selection.
 * SaveSettingsInternal writes that culture to Program.Settings and then moves it to the front of
 * the platform's preferred-language list. A selection change marks the control dirty, but only
 * while HandleSettingsChanged has attached the handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Foundation;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Resources;
using MailClient.UI.Forms;
using MailClient.Utils;

#nullable enable

namespace MailClient.UI.Controls.SettingsControls;

public class ControlSettingsLanguage : ControlSettingsBase
{
	private class UILanguage
	{
		private readonly string name;

		private readonly string copyright;

		private readonly string version;

		private CultureInfo culture;

		public string Name => name;

		public string Copyright => copyright;

		public string Version => version;

		public CultureInfo Culture
		{
			get
			{
				return culture;
			}
			set
			{
				culture = value;
			}
		}

		public UILanguage(string name, CultureInfo culture, string copyright, string version)
		{
			this.name = name;
			this.copyright = copyright;
			this.version = version;
			this.culture = culture;
		}
	}

	public new class SearchProvider : ISettingsControlSearchProvider
	{
		/// <summary>
		/// GetLanguages builds its whole list before any name is added here, so if it throws a
		/// SystemException the result is an empty list.
		/// </summary>
		public IEnumerable<string> GetKeywords()
		{
			List<string> list = new List<string>();
			try
			{
				foreach (UILanguage language in GetLanguages())
				{
					list.Add(language.Name.ToLower());
				}
				return list;
			}
			catch (SystemException)
			{
				return list;
			}
		}
	}

	private System.ComponentModel.IContainer? components = null;

	private SeparatorBox group_Language_Languages;

	private ControlDataGrid dataGrid_Language_InstalledLanguages;

	private FlowLayoutPanelEx flowLayoutPanel33;

	private LabelEx label_Language_CurrentLanguage;

	private LabelEx label_Language_CurrentLanguageBox;

	private LabelEx label_Language_ListOfLanguages;

	private TableLayoutPanelEx tableLayoutPanel1;

	/// <summary>
	/// Data source of the grid, cleared and refilled by refreshLanguages.
	/// </summary>
	private readonly BindableList<UILanguage> uiLanguages = new BindableList<UILanguage>();

	/// <summary>
	/// Returns the culture of the first selected row, because the loop returns on its first item.
	/// With no selection it falls back to the thread's current UI culture, so a save without a
	/// selection re-stores the current language.
	/// </summary>
	public CultureInfo? SelectedCulture
	{
		get
		{
			if (dataGrid_Language_InstalledLanguages.SelectedItemsCount > 0)
			{
				foreach (object selectedItem in (IEnumerable<object>)dataGrid_Language_InstalledLanguages.SelectedItems)
				{
					UILanguage language = (UILanguage)selectedItem;
					return language.Culture;
				}
			}
			return Thread.CurrentThread.CurrentUICulture;
		}
	}

	public ControlSettingsLanguage()
	{
		InitializeComponent();
		if (!UIUtils.DesignMode)
		{
			// Columns are built only at runtime here, and again by Reload.
			defineLanguageDatagridColumns();
		}
	}

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		if (!UIUtils.DesignMode)
		{
			label_Language_CurrentLanguageBox.Font = FontCache.CreateFont(Font, FontStyle.Bold);
		}
	}

	public override void LoadSettings()
	{
		refreshLanguages();
	}

	public override void SaveSettingsInternal()
	{
		// Stores the culture name, such as "de", then updates the platform language list with the
		// same culture.
		Program.Settings.SetCulture(SelectedCulture.ToString());
		SetPreferredAppLanguage(SelectedCulture);
	}

	/// <summary>
	/// Removes every entry for the same two-letter language, bare or with a region, then inserts
	/// the language plus the current locale's country at the front. Example: culture de, country
	/// CH, list [en-US, de, de-AT, fr] becomes [en-US, fr] and then [de-CH, en-US, fr]. The loop
	/// runs backward so that RemoveAt does not shift entries that have not been visited yet.
	/// </summary>
	private void SetPreferredAppLanguage(CultureInfo culture)
	{
		string twoLetterISOLanguageName = culture.TwoLetterISOLanguageName;
		string countryCode = NSLocale.CurrentLocale.CountryCode;
		List<string> list = NSLocale.PreferredLanguages?.ToList() ?? new List<string>();
		for (int index = list.Count - 1; index >= 0; index--)
		{
			if (list[index] == twoLetterISOLanguageName || list[index].StartsWith(twoLetterISOLanguageName + "-"))
			{
				list.RemoveAt(index);
			}
		}
		// A null country code gives the bare two-letter code.
		string value = twoLetterISOLanguageName + ((countryCode != null) ? ("-" + countryCode) : "");
		list.Insert(0, value);
		RegistrySettings.SetValue("AppleLanguages", list.ToArray());
		AddToAppLanguageSelection(NSBundle.MainBundle.BundleIdentifier);
	}

	private const string PerAppLanguagesKey = "ApplePerAppLanguageSelectionBundleIdentifiers";

	/// <summary>
	/// Removes the first matching identifier. If the identifier is absent, it returns false and
	/// writes nothing.
	/// </summary>
	private static bool RemoveFromAppLanguageSelection(string identifier)
	{
		List<string> list = RegistrySettings.GetValue("ApplePerAppLanguageSelectionBundleIdentifiers", new string[0]).ToList();
		int index = list.IndexOf(identifier);
		if (index == -1)
		{
			return false;
		}
		list.RemoveAt(index);
		RegistrySettings.SetValue("ApplePerAppLanguageSelectionBundleIdentifiers", list.ToArray());
		return true;
	}

	/// <summary>
	/// Keeps the list free of duplicates: an identifier that is already present returns false
	/// without a write.
	/// </summary>
	private static bool AddToAppLanguageSelection(string identifier)
	{
		List<string> list = RegistrySettings.GetValue("ApplePerAppLanguageSelectionBundleIdentifiers", new string[0]).ToList();
		if (list.IndexOf(identifier) != -1)
		{
			return false;
		}
		list.Add(identifier);
		RegistrySettings.SetValue("ApplePerAppLanguageSelectionBundleIdentifiers", list.ToArray());
		return true;
	}

	/// <summary>
	/// Rebuilding the columns re-reads their header texts from the resource strings.
	/// </summary>
	public override void Reload()
	{
		setLanguageName();
		defineLanguageDatagridColumns();
	}

	protected override Dictionary<string, Control[]> GetAllowedControls()
	{
		return new Dictionary<string, Control[]>
		{
			{
				"Culture",
				new Control[1] { dataGrid_Language_InstalledLanguages }
			}
		};
	}

	protected override void HandleSettingsChanged(Control.ControlCollection controls)
	{
		base.HandleSettingsChanged(controls);
		// Paired with the detach in ReleaseSettingsChanged, so selection changes set IsDirty only
		// between these two calls.
		dataGrid_Language_InstalledLanguages.SelectedIndicesChanged += DataGrid_Language_InstalledLanguages_SelectedIndicesChanged;
	}

	protected override void ReleaseSettingsChanged(Control.ControlCollection controls)
	{
		base.ReleaseSettingsChanged(controls);
		dataGrid_Language_InstalledLanguages.SelectedIndicesChanged -= DataGrid_Language_InstalledLanguages_SelectedIndicesChanged;
	}

	private void DataGrid_Language_InstalledLanguages_SelectedIndicesChanged(object sender, EventArgs e)
	{
		IsDirty = true;
	}

	/// <summary>
	/// English always comes first, with the brand name and a fixed version string. For each
	/// subdirectory holding the main module's resource assembly (module X.exe gives
	/// X.resources.dll), the directory name must parse as a culture. Any failure skips that file
	/// silently. Translations are sorted by display name and appended after English.
	/// </summary>
	private static List<UILanguage> GetLanguages()
	{
		List<UILanguage> list = new List<UILanguage>();
		list.Add(new UILanguage("English", new CultureInfo("en"), BrandingUtils.BrandName, "10.4.5674.0"));
		List<UILanguage> translations = new List<UILanguage>();
		string searchPattern = Path.GetFileNameWithoutExtension(typeof(Program).Module.Name) + ".resources.dll";
		string[] directories = Directory.GetDirectories(Program.Directory);
		foreach (string path in directories)
		{
			string[] files = Directory.GetFiles(path, searchPattern);
			foreach (string fileName in files)
			{
				// The directory name, not the file name, gives the culture.
				string? name = Path.GetFileName(path);
				try
				{
					CultureInfo cultureInfo = CultureInfo.GetCultureInfo(name);
					FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(fileName);
					string copyright = ((!string.IsNullOrEmpty(versionInfo.LegalCopyright?.Trim()) && !(versionInfo.LegalCopyright == "Sample Mail Suite")) ? versionInfo.LegalCopyright : BrandingUtils.BrandName);
					// Uses FileVersion, else ProductVersion, else an empty string.
					string fileVersion = ((!string.IsNullOrEmpty(versionInfo.FileVersion)) ? versionInfo.FileVersion : ((!string.IsNullOrEmpty(versionInfo.ProductVersion)) ? versionInfo.ProductVersion : string.Empty));
					// Uppercases the first letter of the native name, so "français" shows as
					// "Français".
					translations.Add(new UILanguage(cultureInfo.NativeName[0].ToString().ToUpper() + cultureInfo.NativeName.Substring(1), cultureInfo, copyright, fileVersion));
				}
				catch
				{
				}
			}
		}
		list.AddRange(translations.OrderBy((UILanguage u) => u.Name).ToList());
		return list;
	}

	private void setLanguageName()
	{
		label_Language_CurrentLanguageBox.Text = Thread.CurrentThread.CurrentUICulture.EnglishName;
	}

	private void refreshLanguages()
	{
		// If GetLanguages throws, nothing is added, and the grid is bound to an empty list instead
		// of the load failing.
		dataGrid_Language_InstalledLanguages.BeginUpdate();
		setLanguageName();
		uiLanguages.Clear();
		try
		{
			uiLanguages.AddRange(GetLanguages());
		}
		catch (SystemException)
		{
		}
		dataGrid_Language_InstalledLanguages.SetDataSource(uiLanguages);
		dataGrid_Language_InstalledLanguages.EndUpdate();
	}

	/// <summary>
	/// Clearing first means the repeated calls from the constructor and Reload do not stack
	/// duplicate columns. Widths are 150, 80 and 70.
	/// </summary>
	private void defineLanguageDatagridColumns()
	{
		dataGrid_Language_InstalledLanguages.BeginUpdate();
		dataGrid_Language_InstalledLanguages.Columns.Clear();
		DataGridColumn dataGridColumn = new DataGridColumn(MailClient.Resources.UI.Forms.Language, 150);
		dataGridColumn.Binding = "Name";
		dataGrid_Language_InstalledLanguages.Columns.Add(dataGridColumn);
		dataGridColumn = new DataGridColumn(MailClient.Resources.UI.Forms.CreatedBy, 80);
		dataGridColumn.Binding = "Copyright";
		dataGrid_Language_InstalledLanguages.Columns.Add(dataGridColumn);
		dataGridColumn = new DataGridColumn(MailClient.Resources.UI.Forms.Version, 70);
		dataGridColumn.Binding = "Version";
		dataGrid_Language_InstalledLanguages.Columns.Add(dataGridColumn);
		dataGrid_Language_InstalledLanguages.EndUpdate();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
			System.ComponentModel.ComponentResourceManager componentResourceManager = new System.ComponentModel.ComponentResourceManager(typeof(MailClient.UI.Controls.SettingsControls.ControlSettingsLanguage));
			this.group_Language_Languages = new MailClient.Common.UI.Controls.SeparatorBox();
			this.tableLayoutPanel1 = new MailClient.Common.UI.Controls.TableLayoutPanelEx();
			this.flowLayoutPanel33 = new MailClient.Common.UI.Controls.FlowLayoutPanelEx();
			this.label_Language_CurrentLanguage = new MailClient.Common.UI.Controls.LabelEx();
			this.label_Language_CurrentLanguageBox = new MailClient.Common.UI.Controls.LabelEx();
			this.label_Language_ListOfLanguages = new MailClient.Common.UI.Controls.LabelEx();
			this.dataGrid_Language_InstalledLanguages = new MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid();
			this.group_Language_Languages.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.flowLayoutPanel33.SuspendLayout();
			this.SuspendLayout();
			// group_Language_Languages
			this.group_Language_Languages.BoxStyle = MailClient.Common.UI.Controls.SeparatorBox.Style.TitledSeparator;
			this.group_Language_Languages.Controls.Add(this.tableLayoutPanel1);
			componentResourceManager.ApplyResources(this.group_Language_Languages, "group_Language_Languages");
			this.group_Language_Languages.Name = "group_Language_Languages";
			// tableLayoutPanel1
			componentResourceManager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel33, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.label_Language_ListOfLanguages, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.dataGrid_Language_InstalledLanguages, 0, 2);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// flowLayoutPanel33
			componentResourceManager.ApplyResources(this.flowLayoutPanel33, "flowLayoutPanel33");
			this.flowLayoutPanel33.Controls.Add(this.label_Language_CurrentLanguage);
			this.flowLayoutPanel33.Controls.Add(this.label_Language_CurrentLanguageBox);
			this.flowLayoutPanel33.Name = "flowLayoutPanel33";
			// label_Language_CurrentLanguage
			componentResourceManager.ApplyResources(this.label_Language_CurrentLanguage, "label_Language_CurrentLanguage");
			this.label_Language_CurrentLanguage.Name = "label_Language_CurrentLanguage";
			// label_Language_CurrentLanguageBox
			componentResourceManager.ApplyResources(this.label_Language_CurrentLanguageBox, "label_Language_CurrentLanguageBox");
			this.label_Language_CurrentLanguageBox.Name = "label_Language_CurrentLanguageBox";
			// label_Language_ListOfLanguages
			componentResourceManager.ApplyResources(this.label_Language_ListOfLanguages, "label_Language_ListOfLanguages");
			this.label_Language_ListOfLanguages.Name = "label_Language_ListOfLanguages";
			// dataGrid_Language_InstalledLanguages
			this.dataGrid_Language_InstalledLanguages.AllowGroupHeaderSelection = false;
			this.dataGrid_Language_InstalledLanguages.AutomaticallyResizeColumnsToFit = true;
			this.dataGrid_Language_InstalledLanguages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			componentResourceManager.ApplyResources(this.dataGrid_Language_InstalledLanguages, "dataGrid_Language_InstalledLanguages");
			this.dataGrid_Language_InstalledLanguages.FullRowSelect = true;
			this.dataGrid_Language_InstalledLanguages.GridStyle = MailClient.Common.UI.Controls.ControlDataGrid.ControlDataGrid.GridStyleFormat.Default;
			this.dataGrid_Language_InstalledLanguages.GroupHeaderSpacing = new System.Windows.Forms.Padding(4, 8, 4, 2);
			this.dataGrid_Language_InstalledLanguages.Name = "dataGrid_Language_InstalledLanguages";
			this.dataGrid_Language_InstalledLanguages.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// ControlSettingsLanguage
			this.Controls.Add(this.group_Language_Languages);
			this.Name = "ControlSettingsLanguage";
			componentResourceManager.ApplyResources(this, "$this");
			this.group_Language_Languages.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.flowLayoutPanel33.ResumeLayout(false);
			this.flowLayoutPanel33.PerformLayout();
			this.ResumeLayout(false);

	}
}
