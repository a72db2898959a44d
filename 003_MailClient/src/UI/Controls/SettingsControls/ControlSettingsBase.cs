/*
 * Base for settings pages. On load it disables controls locked by server settings and lets the
 * subclass load its values. It then hooks change events on every text box, check box, combo box
 * and radio button in the control tree, so that any later edit sets IsDirty unless IsReloading is
 * set. SaveSettings clears IsDirty after delegating to SaveSettingsInternal, and it does nothing
 * before OnLoad has run.
 */
using MailClient.Common.UI.Controls;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.ErrorReporter;
using MailClient.Common.UI.Controls.ControlButtons;
using MailClient.Common.UI.Controls.ControlTextBox;

namespace MailClient.UI.Controls.SettingsControls
{
	/// <summary>
	/// Base class for user controls that manage settings
	/// </summary>
	public class ControlSettingsBase : AutomationViewUserControl, ISettingsControl
    {
		/// <summary>
		/// Controls whose events were hooked, kept so Dispose can unhook exactly those.
		/// </summary>
		List<Control> settingControls = new List<Control>();

		#region Constructors

		public ControlSettingsBase()
		{
			ShowInAutomationControlView = false;
		}

		#endregion

		#region Properties

		public bool IsDirty
		{
			get;
			protected set;
		}

		public bool IsLoaded
		{
			get;
			private set; 
		}

		public bool IsReloading
		{
			get;
			set;
		}

		public bool ApplySettings
		{
			get;
			protected set;
		}

		#endregion

		#region Public Methods

		public virtual void LoadSettings()
		{	
		}

		public virtual void SaveSettings()
		{
			// Before load the controls hold no loaded values, so the save is skipped.
			if (IsLoaded)
			{
				SaveSettingsInternal();
				IsDirty = false;
			}
		}

		public virtual bool CheckSettings()
		{
			return true;
		}

		public virtual void SaveSettingsInternal()
		{			
		}

		public virtual void Reload()
		{			
		} 
		#endregion

		#region Protected Methods

		/// <summary>
		/// Maps a server setting key to the controls it governs. The empty default locks nothing.
		/// </summary>
		protected virtual Dictionary<string, Control[]> GetAllowedControls()
		{
			return new Dictionary<string, Control[]>();
		}

		protected override void OnLoad(EventArgs e)
		{
			IsLoaded = true;
			base.OnLoad(e);

			if (!UIUtils.DesignMode)
			{
				var allowedControls = GetAllowedControls();
				foreach (var controls in allowedControls)
				{
					foreach (var control in controls.Value)
					{
						// ANDing with the current Enabled keeps a control that is already disabled
						// disabled.
						control.Enabled = ServerSettings.Instance.IsSettingAllowedToEdit(controls.Key) && control.Enabled;
					}
				}

				// Values are loaded before any handlers are hooked, so the assignments
				// LoadSettings makes do not mark the page dirty.
				LoadSettings();
				HandleSettingsChanged(Controls);
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			if (disposing)
			{
				ReleaseSettingsChanged(Controls);
			}
		}

		/// <summary>
		/// Recurses into every child collection, so controls nested in panels or groups are found.
		/// A matched control's own children are visited too.
		/// </summary>
		protected virtual void HandleSettingsChanged(ControlCollection controls)
		{
			foreach (Control control in controls)
			{
				if (HandleValueChanged(control))
				{
					settingControls.Add(control);
				}
				HandleSettingsChanged(control.Controls);
			}
		}

		/// <summary>
		/// Returns true only when a handler was attached, which decides whether the control is
		/// recorded for release.
		/// </summary>
		protected virtual bool HandleValueChanged(Control control)
		{
			switch (control)
			{
				case ControlTextBox textbox:
					textbox.TextChanged += OnControlValueChanged;
					return true;

				case ControlCheckBox checkbox:
					checkbox.CheckedChanged += OnControlValueChanged;
					return true;

				case ComboBoxWithDataGrid combobox:
					combobox.SelectedIndexChanged += OnControlValueChanged;
					return true;

				case ControlRadioButton radioButton:
					radioButton.CheckedChanged += OnControlValueChanged;
					return true;
			}

			return false;
		}

		protected virtual void ReleaseSettingsChanged(ControlCollection controls)
		{
			// Walks the recorded list rather than the tree, unhooking each control hooked during
			// load.
			foreach (Control control in settingControls)
			{
				ReleaseValueChanged(control);
			}
		}

		protected virtual void ReleaseValueChanged(Control control)
		{
			switch (control)
			{
				case ControlTextBox textbox:
					textbox.TextChanged -= OnControlValueChanged;
					return;

				case ControlCheckBox checkbox:
					checkbox.CheckedChanged -= OnControlValueChanged;
					return;

				case ComboBoxWithDataGrid combobox:
					combobox.SelectedIndexChanged -= OnControlValueChanged;
					return;

				case ControlRadioButton radioButton:
					radioButton.CheckedChanged -= OnControlValueChanged;
					return;
			}
		}

		#endregion

		#region Private Methods

		private void OnControlValueChanged(object sender, EventArgs e)
		{
			// Programmatic changes made while IsReloading is true leave IsDirty untouched.
			if (!IsReloading)
			{
				IsDirty = true;
			}
		}

		#endregion
	}
}
