using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Controls.DateTimePicker;
using MailClient.Collections;
using MailClient.ErrorReporter;
using MailClient.Settings;
using MailClient.UI.Controls;
using MailClient.UI.Controls.ControlSidebar;
using MailClient.UI.Controls.TextBox;
using MailClient.UI.Forms;
using MailClient.UI.Mail.Classification;
using MailClient.UI.Wizard;
using ToolStripItem = System.Windows.Forms.ToolStripItem;

namespace MailClient.Utils;

//Helper class to change culture at runtime
sealed class CultureChanger : ICurrentCultureSource
{
	// instance of this class
	public static CultureChanger Instance { get; } = new CultureChanger();

	// holds the current culture
	public CultureInfo CurrentCulture { get; private set; } = CultureInfo.CurrentCulture;

	// holds the ResourceManager objects for the different controls
	readonly Dictionary<Type, ResourceManager> resmanByType = new Dictionary<Type, ResourceManager>();

	public event EventHandler? CultureChanged;

	// holds a list of registered threads
	internal List<Thread>? threadList;

	public CultureChanger()
	{
	}

	/// <summary>
	/// Must run before ChangeCulture, which locks the threadList created here. Only the calling
	/// thread's UI culture is adjusted.
	/// </summary>
	public void Initialize(IErrorReporterFactory errorReporterFactory, ILanguageSettings languageSettings)
	{
		string? cultureNameFromSettings = null;

		try
		{
			//we need to force the current culture here - Thread.CurrentThread.CurrentUICulture fetched from system 
			//might be unsupported!

			cultureNameFromSettings = Thread.CurrentThread.CurrentUICulture.Name;

			// Backward compatibility: Norwegian was changed from Norsk ('no') to Norwegian ('nb')
			if (cultureNameFromSettings == "no")
			{
				// CultureInfo throws CultureNotFoundException, an ArgumentException, for unknown
				// names; the catch below handles it.
				cultureNameFromSettings = "nb";
			}
			CurrentCulture = new CultureInfo(cultureNameFromSettings);
		}
		catch (ArgumentException ae) // Argument exception occurs when the culture name is wrong or unsupported
		{
			// The culture names are attached to the exception data so the report shows which name
			// failed.
			ae.Data["CultureNameFromSettings"] = cultureNameFromSettings;
			ae.Data["CurrentThreadCurrentCulture"] = Thread.CurrentThread.CurrentCulture.Name;
			ae.Data["CurrentThreadCurrentUICulture"] = Thread.CurrentThread.CurrentUICulture.Name;

			// Reported as fatal, yet startup goes on with English as the culture.
			errorReporterFactory?.Create().ReportException(ae, ReporterMode.FatalError);
			//set culture to English as Default!
			CurrentCulture = new CultureInfo("en");
		}

		// initialize the list of threads
		threadList = new List<Thread>();

		// If current UI culture and settings UI culture diffs, change the current culture
		if (Thread.CurrentThread.CurrentUICulture != CurrentCulture)
		{
			Thread.CurrentThread.CurrentUICulture = CurrentCulture;
		}
	}

	/// <summary>
	///     Method performs a culture change and saves the changed value to the registry.
	/// </summary>
	/// <param name="culture">Culture info.</param>
	public void ChangeCulture(CultureInfo culture)
	{
		// The name is stored even when the culture is unchanged, so choosing the same language
		// again still persists it.
		RegistrySettings.SetValue("CurrentCulture", culture.Name);

		// Compared with the calling thread, so forms and threads are only touched when the UI
		// culture actually differs.
		if (Thread.CurrentThread.CurrentUICulture != culture)
		{
			CurrentCulture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;

			// Registered threads get the new UI culture too; null entries are skipped.
			lock (threadList!)
			{
				// loop through all registered threads
				foreach (var thread in threadList)
				{
					if (thread != null) // check if thread is not null
					{
						thread.CurrentUICulture = culture; // change culture
					}
				}
			}

			// Open forms are copied first, so forms opened or closed during localizing do not
			// break the enumeration of Application.OpenForms.
			var forms = new List<Form>();
			foreach (Form form in Application.OpenForms)
			{
				forms.Add(form);
			}
			foreach (var form in forms)
			{
				ApplyCultureToForm(form);
			}

			// Raised only after every open form carries the new texts.
			CultureChanged?.Invoke(this, EventArgs.Empty);
		}

		// Cleared on every call, because cached entries, including null ones, were judged against
		// the previous culture.
		resmanByType.Clear();
	}

	public void ApplyCultureToForm(Form form)
	{
		form.SuspendLayout();
		Cursor.Current = Cursors.WaitCursor;

		var formType = form.GetType();
		var resources = new ResourceManager(formType);

		// Can't set Text from resources in MainForm, because of i18n problems of Localizer, which
		// localizes as: {title} - {Program directory}, instead of {Program directory} - {title}
		// and also sets title correctly.
		if(form is not formMain)
			form.Text = GetSafeValue(resources, "$this.Text", form.Text);

		// The one ToolTip found on the form is used for all its descendant controls.
		var toolTip = GetToolTip(form);
		RecurAllControls(form, resources, toolTip);
		ScanNonControls(form, form.GetType(), resources);

		form.ResumeLayout();
	}

	/// <summary>
	/// Returns the first instance field of the control's runtime type that holds a ToolTip, or null
	/// when none does.
	/// </summary>
	ToolTip? GetToolTip(Control control)
	{
		foreach (var fi in control.GetType()
			.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		{
			var fo = fi.GetValue(control);
			if (fo is ToolTip toolTip)
			{
				return toolTip;
			}
		}
		return null;
	}

	void RecurAllControls(Control parent, ResourceManager resources, ToolTip? toolTip)
	{
		// User controls get their own resources first; the form pass after it overwrites only keys
		// the form's resources define.
		RecurUserControls(parent);
		RecurControls(parent, resources, toolTip);
	}

	/// <summary>
	/// Every key is "&lt;control.Name&gt;.&lt;Property&gt;"; a missing key leaves the current value
	/// in place.
	/// </summary>
	void RecurControls(Control parent, ResourceManager resources, ToolTip? toolTip)
	{
		foreach (Control control in EnumControls(parent))
		{
			control.SuspendLayout();

			if (toolTip != null)
			{
				var oldToolTip = toolTip.GetToolTip(control);
				var properResourceName = control.Name + ".ToolTip"; // will give the .resx key name
				// Get resource key from the given resource if it exists or empty string if not.
				var newToolTip = GetSafeValue(resources, properResourceName, string.Empty);

				// A tooltip is only set when the control already has one or the resources define
				// one.
				if (!string.IsNullOrEmpty(oldToolTip) || !string.IsNullOrEmpty(newToolTip))
				{
					//Set resource string if not Null, set original value otherwise.
					toolTip.SetToolTip(control, string.IsNullOrEmpty(newToolTip) ? control.Text : newToolTip);
				}
			}

			ReloadTextForSelectedControls(control, resources);
			ReloadListItems(control, resources);

			if (control.Controls.Count > 0) // call this method recursively for controls that contains other controls
			{
				RecurControls(control, resources, toolTip);
			}

			control.ResumeLayout();
		}
	}

	/// <summary>
	/// Also yields controls a container lists as extra localizable, which are not in its Controls
	/// collection.
	/// </summary>
	IEnumerable<Control> EnumControls(Control parent)
	{
		foreach (Control child in parent.Controls)
		{
			yield return child;
		}

		if (parent is ILocalizableControlsContainer localizableControlsContainer)
		{
			foreach (var control in localizableControlsContainer.ExtraLocalizableControls)
			{
				yield return control;
			}
		}
	}

	/// <summary>
	/// Pre-order walk: an outer user control is reloaded before the user controls nested in it.
	/// </summary>
	void RecurUserControls(Control parent)
	{
		foreach (Control control in parent.Controls)
		{
			if (control is UserControl userControl)
			{
				ReloadUserControl(userControl);
			}

			RecurUserControls(control);
		}
	}

	/// <summary>
	/// Applies resources from the base-most type down to the runtime type, so derived resources
	/// override base ones.
	/// </summary>
	public void ReloadUserControl(UserControl userControl)
	{
		var toolTip = GetToolTip(userControl);

		// Create list of this control type together with its parent types, until type UserControl.
		var baseClassesStack = new Stack<Type>();
		var type = userControl.GetType().BaseType;
		// The type named UserControl and its ancestors are never included.
		while (type != null && type.Name != "UserControl")
		{
			baseClassesStack.Push(type);
			type = type.BaseType;
		}

		// Loop the stack for resources of its base classes - the last pushed base class will be
		// first popped, this way the derived classes will correctly override strings of the base classes.
		while (baseClassesStack.Count > 0)
		{
			var baseType = baseClassesStack.Pop();
			// Cached, and null for base types without a resource set; those are skipped.
			var resources = GetResourceManager(baseType);

			if (resources != null)
			{
				RecurControls(userControl, resources, toolTip);
				// The base type is passed so its private fields, which reflection on the derived
				// type does not return, are scanned too.
				ScanNonControls(userControl, baseType, resources);
			}
		}

		// Finally, localize the derived class itself.
		var typeDerived = userControl.GetType();
		// Not cached; if this type has no resources, GetSafeValue keeps the current values.
		var resourcesDerived = new ResourceManager(typeDerived);
		RecurControls(userControl, resourcesDerived, toolTip);
		ScanNonControls(userControl, typeDerived, resourcesDerived);
	}

	/// <summary>
	/// Replacing the items drops the selection, so selected indices are saved and reapplied. In a
	/// sorted list an index may then point to another item, so nothing is restored there.
	/// </summary>
	void ReloadListBoxItems(ListBox listBox, ResourceManager resources)
	{
		if (listBox.Items.Count > 0)
		{
				// Save selected indices
				var selection = new int[listBox.SelectedIndices.Count];
				listBox.SelectedIndices.CopyTo(selection, 0);

				var count = listBox.Items.Count;
				ReloadItems(listBox.Name, listBox.Items, count, resources);

				//Restore selected indices
				if (!listBox.Sorted)
				{
					for (var i = 0; i < selection.Length; i++)
					{
						listBox.SetSelected(selection[i], true);
					}
				}
		}
	}

	void ReloadComboBoxItems(ComboBox comboBox, ResourceManager resources)
	{
		if (comboBox.Items.Count > 0)
		{
			// The selected index is saved because replacing the items resets it.
			var selectedIndex = comboBox.SelectedIndex;
			var count = comboBox.Items.Count;
			ReloadItems(comboBox.Name, comboBox.Items, count, resources);

			if (!comboBox.Sorted)
			{
				comboBox.SelectedIndex = selectedIndex;
			}
		}
	}

	void ReloadComboBoxWithDataGridItems(ComboBoxWithDataGrid comboBox, ResourceManager resources)
	{
		if (comboBox.Items.Count > 0)
		{
			var selectedIndex = comboBox.SelectedIndex;
			var count = comboBox.Items.Count;
			ReloadItems(comboBox.Name, comboBox.Items, count, resources);
			comboBox.SelectedIndex = selectedIndex;
		}
	}

	void ReloadToolStripComboBoxItems(ToolStripComboBox comboBox, ResourceManager resources)
	{
		if (comboBox.Items.Count > 0)
		{
			var selectedIndex = comboBox.SelectedIndex;
			var count = comboBox.Items.Count;
			ReloadItems(comboBox.Name.EnsureNotNull(), comboBox.Items, count, resources);

			if (!comboBox.Sorted)
			{
				comboBox.SelectedIndex = selectedIndex;
			}
		}
	}

	void ReloadUpDownItems(DomainUpDown domainUpDown, ResourceManager resources)
	{
		if (domainUpDown.Items.Count > 0)
		{
			var selectedIndex = domainUpDown.SelectedIndex;
			var count = domainUpDown.Items.Count;
			ReloadItems(domainUpDown.Name, domainUpDown.Items, count, resources);

			if (!domainUpDown.Sorted)
			{
				domainUpDown.SelectedIndex = selectedIndex;
			}
		}
	}

	/// <summary>
	/// Item 0 is read from "&lt;name&gt;.Items", the rest from "&lt;name&gt;.Items1",
	/// "&lt;name&gt;.Items2" and so on. For example, three items in "cbo" use cbo.Items, cbo.Items1
	/// and cbo.Items2. The item count stays as before.
	/// </summary>
	void ReloadItems(string controlName, IList list, int itemsNumber, ResourceManager resources)
	{
		var resourceKey = controlName + ".Items"; //resource key name

		object obj;

		// A snapshot, so the original items can be put back when the lookup throws.
		var items = new List<object>();
		foreach (var item in list)
		{
			items.Add(item);
		}

		//Get the resource from the resource key; if the serched key don't exists set the original ones.
		try
		{
			obj = resources.GetString(resourceKey, CurrentCulture)!;

			if (obj == null) // Searched key di Not exists in resource
			{
				resourceKey += ".Items";
				obj = resources.GetString(resourceKey, CurrentCulture)!;
			}

			// Without a first item in the resources, the list is left as it is.
			if (obj != null)
			{
				list.Clear();
				list.Add(obj);
				for (var i = 1; i < itemsNumber; i++)
				{
					list.Add(resources.GetString(resourceKey + i, CurrentCulture));
				}
			}
		}
			//If the resource manager can't load the resource set the original values.
		catch (MissingManifestResourceException)
		{
			list.Clear();

			foreach (var item in items)
			{
				list.Add(item);
			}
		}
		catch (ArgumentNullException)
		{
			list.Clear();
			foreach (var item in items)
			{
				list.Add(item);
			}
		}
	}

	/// <summary>
	/// Two independent chains: one control can get a text from the first chain and another property
	/// from the second.
	/// </summary>
	void ReloadTextForSelectedControls(Control control, ResourceManager resources)
	{
		// ControlPlaceholderTextBox, ControlNotepad
		if (control is IInputControl inputControl)
		{
			inputControl.PlaceholderText = GetSafeValue(resources, control.Name + ".PlaceholderText", inputControl.PlaceholderText);
		}

		// ControlToolStripButton
		if (control is ControlToolStripButton button)
		{
			if (control is ControlToolStripUnderlinedClassificationButton classificationControl)
			{
				classificationControl.Title = GetSafeValue(resources,
					control.Name + ".Title",
					classificationControl.Title);
			}
			else
			{
				button.Text = GetSafeValue(resources, control.Name + ".Text", button.Text);
				button.ToolTipText = GetSafeValue(resources, control.Name + ".ToolTipText", button.ToolTipText);
			}
		}
		// ControlHeader
		else if (control is Header wizardHeader)
		{
			wizardHeader.Title = GetSafeValue(resources, control.Name + ".Title", wizardHeader.Title);
			wizardHeader.Description = GetSafeValue(resources, control.Name + ".Description", wizardHeader.Description);
		}
		// ControlSearchHeader
		else if (control is ControlSearchHeader searchHeader)
		{
			searchHeader.PlaceholderText = GetSafeValue(resources, control.Name + ".PlaceholderText", searchHeader.PlaceholderText);
		}
		// DateTimePicker
		else if (control is MailClient.Common.UI.Controls.DateTimePicker.DateTimePicker) { /* The text will be set internally */}
		// AxHost, ButtonBase, ControlButtonBase, GroupBox, Label, ScrollableControl, TabControl, ToolStrip
		else if (control is AxHost || control is ButtonBase || control is ControlButtonBase || control is GroupBox || control is Label
			|| control is ScrollableControl || control is TabControl || control is ToolStrip
		)
		{
			// ScrollableControl also covers panels, user controls and forms, so they get
			// "<name>.Text" here.
			control.Text = GetSafeValue(resources, control.Name + ".Text", control.Text);
		}

		// ToolStripItem (ToolStripLabel, ToolStripControlHost, ToolStripDropDownButton, ToolStripStatusLabel)
		if (control is MailClient.Common.UI.Controls.ControlToolStrip.ToolStripItem toolStripItem)
		{
			// This ToolStripItem is the control type from
			// MailClient.Common.UI.Controls.ControlToolStrip, not the WinForms type the file alias
			// names.
			toolStripItem.DisplayText = GetSafeValue(resources, control.Name + ".DisplayText", toolStripItem.DisplayText);
		}
		// ControlDataGrid
		else if (control is ControlDataGrid dataGridControl)
		{
			dataGridControl.NoItemsText = GetSafeValue(resources, control.Name + ".NoItemsText", dataGridControl.NoItemsText);

			dataGridControl.OnCultureChanged();
		}
		// ControlContactTextBoxWithLinkLabel
		else if (control is ControlContactTextBoxWithLinkLabel contactTextBox)
		{
			contactTextBox.LinkLabelText = GetSafeValue(resources, control.Name + ".LinkLabelText", contactTextBox.LinkLabelText);
		}

		// It will also redraw the controls if necessary.
		if (control is ControlToolStrip toolStrip)
		{
			toolStrip.RefreshMoreButton();
		}
	}

	/// scans for non-control items in the form
	public void ScanNonControls(object container, Type type, ResourceManager resources)
	{
		// Keys use the component's Name when it is a non-null string, else the field name. For
		// example, a field mnuFile with Name "fileMenu" reads "fileMenu.Text".
		foreach (var fi in type.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
		{
			var fo = fi.GetValue(container);
			var fieldName = fi.Name;
			var nameProperty = fo?.GetType().GetProperty("Name");
			if (nameProperty != null)
			{
				var name = nameProperty.GetValue(fo, null) as string;

				if (name != null)
				{
					fieldName = name;
				}
			}

			if (fo is ToolStripButton or ToolStripSplitButton or ToolStripControlHost)
			{
				var item = (ToolStripItem)fo;
				item.Text = GetSafeValue(resources, fieldName + ".Text", item.Text);
				item.ToolTipText = GetSafeValue(resources, fieldName + ".ToolTipText", item.ToolTipText);
			}
			else if (fo is ToolStripMenuItem menu)
			{
				menu.Text = GetSafeValue(resources, fieldName + ".Text", menu.Text);
				menu.ShortcutKeyDisplayString = GetSafeValue(resources, fieldName + ".ShortcutKeyDisplayString", menu.ShortcutKeyDisplayString);
				menu.ShowShortcutKeys = GetSafeValue(resources, fieldName + ".ShowShortcutKeys", menu.ShowShortcutKeys);
				menu.ToolTipText = GetSafeValue(resources, fieldName + ".ToolTipText", menu.ToolTipText);
			}
			else if (fo is ColumnHeader header)
			{
				header.Text = GetSafeValue(resources, fieldName + ".Text", header.Text);
				header.TextAlign = GetSafeValue(resources, fieldName + ".TextAlign", header.TextAlign);
				header.Width = GetSafeValue(resources, fieldName + ".Width", header.Width);
			}
			else if (fo is ToolStripComboBox comboBox)
			{
				comboBox.Enabled = GetSafeValue(resources, fieldName + ".Enabled", comboBox.Enabled);
				comboBox.Text = GetSafeValue(resources, fieldName + ".Text", comboBox.Text);
				comboBox.ToolTipText = GetSafeValue(resources, fieldName + ".ToolTipText", comboBox.ToolTipText);
				comboBox.Visible = GetSafeValue(resources, fieldName + ".Visible", comboBox.Visible);

				ReloadToolStripComboBoxItems(comboBox, resources);
			}
			else if (fo is ToolStripStatusLabel statusLabel)
			{
				statusLabel.Text = GetSafeValue(resources, fieldName + ".Text", statusLabel.Text);
			}
			else if (fo is StatusStrip statusStrip)
			{
				foreach (ToolStripItem item in statusStrip.Items)
				{
					if (item is ToolStripDropDownButton button)
					{
						// Drop-down buttons in a status strip read from the StatusStrip type's own
						// resources, not the container's.
						var statusResources = new ResourceManager(statusStrip.GetType());
						button.Enabled = GetSafeValue(statusResources, item.Name + ".Enabled", button.Enabled);
						button.Text = GetSafeValue(statusResources, item.Name + ".Text", button.Text);
						button.Visible = GetSafeValue(statusResources, item.Name + ".Visible", button.Visible);

						foreach (ToolStripItem subItem in button.DropDownItems)
						{
							subItem.Text = GetSafeValue(statusResources, subItem.Name + ".Text", subItem.Text);
						}
					}
				}
			}
			else if (fo is ToolStripButton strip)
			{
				strip.Text = GetSafeValue(resources, fieldName + ".Text", strip.Text);
				strip.ToolTipText = GetSafeValue(resources, fieldName + ".ToolTipText", strip.ToolTipText);
			}
			else if (fo is SidebarBoxInfo header2)
			{
				header2.Text = GetSafeValue(resources, fieldName + ".Text", header2.Text);
			}
		}
	}

	/// <summary>
	///     Method gets value from the given resources by the name.
	///     It checks first whatever the value type is equals to the given
	///     If the type is the same, the method returns the value, otherwise the given current value. the same applies if resource
	///     is missing
	/// </summary>
	/// <param name="resources"></param>
	/// <param name="name"></param>
	/// <param name="currentValue"></param>
	/// <typeparam name="T"></typeparam>
	/// <returns></returns>
	T GetSafeValue<T>(ResourceManager resources, string name, T currentValue)
	{
		// A missing key yields null, which is not T, so the current value stays. A stored value of
		// another type, such as a string for the int Width, is ignored the same way.
		try
		{
			var obj = resources.GetObject(name, CurrentCulture);
			if (obj is T)
			{
				return (T)obj;
			}

			return currentValue;
		}
		catch (MissingManifestResourceException)
		{
			return currentValue;
		}
	}

	/// <summary>
	///     Method reloads the items of ComboBox, ListBox, DomainUpDown and ComboBoxWithDataGrid
	/// </summary>
	/// <param name="control">Control that contains such</param>
	/// <param name="resources">Resource manager</param>
	void ReloadListItems(Control control, ResourceManager resources)
	{
		/* ComboBox*/
		if (control is ComboBox comboBox)
		{
			ReloadComboBoxItems(comboBox, resources);
			return;
		}
	
		/* ListBox */
		if (control is ListBox listBox)
		{
			ReloadListBoxItems(listBox, resources);
			return;
		}
	
		/* DomainUpDown */
		if (control is DomainUpDown domainUpDown)
		{
			ReloadUpDownItems(domainUpDown, resources);
			return;
		}
	
		/* ComboBoxWithDataGrid */
		if (control is ComboBoxWithDataGrid comboBoxwithDataGrid)
		{
			ReloadComboBoxWithDataGridItems(comboBoxwithDataGrid, resources);
		}
	}

	/// <summary>
	/// zh-CHS and zh-CHT are neutral names; they map to the specific cultures zh-CN and zh-HK. Any
	/// other name goes straight to CreateSpecificCulture.
	/// </summary>
	public static CultureInfo CreateSpecificCultureSafe(string cultureName)
	{
		/* Webclient sometimes does not support Chinese culture.*/
		if (cultureName == "zh-CHS")
		{
			return CultureInfo.CreateSpecificCulture("zh-CN");
		}
	
		if (cultureName == "zh-CHT")
		{
			return CultureInfo.CreateSpecificCulture("zh-HK");
		}

		return CultureInfo.CreateSpecificCulture(cultureName);
	}

	bool IsValidResource(ResourceManager resource)
	{
		try
		{
			// With tryParents, parent and neutral resources count too; only having none at all
			// makes the manager invalid.
			var resourceSet = resource.GetResourceSet(CurrentCulture, true, true);
			return resourceSet != null;
		}
		catch (MissingManifestResourceException)
		{
			return false;
		}
	}

	ResourceManager? GetResourceManager(Type type)
	{
		// A cached null means the type has no resources, so it is not probed again until
		// ChangeCulture clears the cache.
		if(resmanByType.TryGetValue(type, out var resourceManager))
		{
			return resourceManager;
		}

		resourceManager = new ResourceManager(type);
		if (!IsValidResource(resourceManager))
		{
			resourceManager = null;
		}
		resmanByType[type] = resourceManager;
		return resourceManager;
	}
}
