/*
 * Shows a modal dialog for choosing the source and destination languages of a translation, and
 * offers two static entry points that drive it. Each entry point first loads language code/name
 * pairs as a long operation, naming them in the current UI language if the translate service
 * supports it and in English otherwise. It then builds the form from that list, shows it, and
 * checks the licensing manager. Finally it reads the chosen codes back from the two combo boxes.
 * TryTranslateAsLongOperation then translates the text as a second long operation and saves the
 * chosen codes to settings, while SelectTranslateLanguage only returns them.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Windows.Forms;
using MessageBox = MailClient.Common.UI.MessageBox;
using MailClient.Collections;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Licensing.Restrictions;
using MailClient.Resources;
using MailClient.Utils.Text;

namespace MailClient.UI.Forms;

using Forms = global::MailClient.Resources.UI.Forms;

public class FormTranslate : BorderlessBaseForm
{
	#region Nested types

	/// <summary>
	/// Items are ordered by display name, so Sort lists languages alphabetically by name, not by
	/// code; a null argument sorts first, and any non-BingLanguage argument throws
	/// InvalidCastException at the cast.
	/// </summary>
	private class BingLanguage : IComparable
	{
		public string LanguageName { get; init; } = string.Empty;

		public string LanguageCode { get; init; } = string.Empty;

		public int CompareTo(object obj)
		{
			if (obj == null) return 1;
			BingLanguage other = (BingLanguage)obj;
			return this.LanguageName.CompareTo(other.LanguageName);
		}

		public override string ToString() =>
			this.LanguageName;
	}

	private class BingLanguageCollection : List<BingLanguage>
	{
		/// <summary>
		/// Sorts the current entries, then puts the Auto entry (empty code) at the front, so
		/// [German, French] becomes [Auto, French, German]; a second call would sort the first Auto
		/// entry among the others and add another one at the front.
		/// </summary>
		public void AddAuto()
		{
			var temp = new BingLanguageCollection();

			foreach (var item in this)
				temp.Add(item);

			temp.Sort();
			this.Clear();

			this.Add(new BingLanguage { LanguageCode = string.Empty, LanguageName = Forms.TranslationAuto });
			this.AddRange(temp);
		}

		/// <summary>
		/// Builds new BingLanguage objects with the same code and name, so the result shares no
		/// items with this collection.
		/// </summary>
		public BingLanguageCollection Copy()
		{
			var result = new BingLanguageCollection();

			foreach (var item in this)
				result.Add(new BingLanguage { LanguageCode = item.LanguageCode, LanguageName = item.LanguageName });

			return result;
		}
	}

	#endregion

	#region Designer fields

	private System.ComponentModel.IContainer components;
	private LabelEx label_SourceLanguage;
	private ComboBoxWithDataGrid combo_SourceLanguage;
	private ComboBoxWithDataGrid combo_DestinationLanguage;
	private LabelEx label_DestinationLanguage;
	private ControlButton button_Cancel;
	private ControlButton button_Translate;
	private OkSaveCancelFlowLayoutPanel flowLayoutPanel1;
	private TableLayoutPanelEx tableLayoutPanel1;

	#endregion

	#region Public methods

	public static bool TryTranslateAsLongOperation(
		IWin32Window owner,
		string toTranslate,
		[NotNullWhen(true)] out string? result)
	{
		// Every early false return leaves result null.
		result = null;

		// A two-letter code such as "de"; it picks the name language and the default destination.
		string twoLetterCodeCurrentCulture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

		bool containsCurrentCulture = false;
		// containsCurrentCulture is set inside the lambda and read below, after
		// AwaitTaskAsLongOperation has returned the language list.
		var languages = Program.LongOperationService.AwaitTaskAsLongOperation(
			Forms.LoadingLanguagesOperationCaption,
			async (cancellationToken) =>
			{
				containsCurrentCulture = Program.TranslateHelper.GetSupportedTranslateLanguages()
					.Contains(twoLetterCodeCurrentCulture);

				return await GetLanguagesAsync(
						twoLetterCodeCurrentCulture,
						containsCurrentCulture,
						cancellationToken)
					.ConfigureAwait(false);
			});

		// On a failed load, GetLanguagesAsync has already shown its error box and returned null.
		if (languages == null) return false;

		string source, dest;
		TranslationServiceRestriction? usableRestriction;
		using (var inst = new FormTranslate(languages, null, twoLetterCodeCurrentCulture, containsCurrentCulture))
		{
			// The licensing check runs only after OK, and the codes are read before the using
			// block disposes the form; the Auto entry yields an empty source code.
			if (inst.ShowDialog(owner) != DialogResult.OK) return false;
			if (!Program.LicensingManager.CanTranslate(owner, out usableRestriction)) return false;
			source = (inst.combo_SourceLanguage.SelectedItem as BingLanguage)?.LanguageCode;
			dest = (inst.combo_DestinationLanguage.SelectedItem as BingLanguage)?.LanguageCode;
		}

		result = Program.LongOperationService.AwaitTaskAsLongOperation(
			Forms.TranslatingOperationCaption,
			async (cancellationToken) =>
			{
				try
				{
					var jsonString = await Program.TranslateHelper
						.TranslateAsync(toTranslate, source, dest, cancellationToken)
						.ConfigureAwait(false);
					// Usage is logged once the service call returns without throwing, even when
					// its result is null.
					usableRestriction?.LogTranslationUsage();
					// GetStringAndRelease turns the builder into the result string and hands the
					// builder back to StringBuilderCache.
					if (jsonString != null) return StringBuilderCache.GetStringAndRelease(jsonString);
					MessageBox.Show(Forms.TranslationException, Forms.TranslationErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (WebException)
				{
					MessageBox.Show(Forms.TranslationWebException, Forms.TranslationErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				catch (Exception)
				{
					MessageBox.Show(Forms.TranslationException, Forms.TranslationErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}

				// Reached only after one of the error boxes above, so the method returns false.
				return null;
			});

		// The chosen languages are saved even when the translation failed, as long as the dialog
		// was confirmed and licensing allowed it.
		Program.Settings.TranslateFromLanguage = source;
		Program.Settings.SetTranslateToLanguage(dest);

		return result != null;
	}

	public static (string? sourceLanguageCode, string? destinationLanguageCode)
		SelectTranslateLanguage(IWin32Window owner, string? sourceLanguage)
	{
		string twoLetterCodeCurrentCulture = Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName;

		bool containsCurrentCulture = false;
		var languages = Program.LongOperationService.AwaitTaskAsLongOperation(
			Forms.LoadingLanguagesOperationCaption,
			async (cancellationToken) =>
			{
				containsCurrentCulture = Program.TranslateHelper.GetSupportedTranslateLanguages()
					.Contains(twoLetterCodeCurrentCulture);

				return await GetLanguagesAsync(
						twoLetterCodeCurrentCulture,
						containsCurrentCulture,
						cancellationToken)
					.ConfigureAwait(false);
			});

		if (languages == null) return (null, null);

		using var inst = new FormTranslate(languages, sourceLanguage, twoLetterCodeCurrentCulture, containsCurrentCulture);

		if (inst.ShowDialog(owner) != DialogResult.OK) return (null, null);

		// The restriction is discarded because nothing is translated here, so no usage is logged.
		if (!Program.LicensingManager.CanTranslate(owner, out _)) return (null, null);

		var source = (inst.combo_SourceLanguage.SelectedItem as BingLanguage)?.LanguageCode;
		var dest = (inst.combo_DestinationLanguage.SelectedItem as BingLanguage)?.LanguageCode;

		return (source, dest);
	}

	#endregion

	#region Private constructors and destructors

	private FormTranslate()
	{
		this.InitializeComponent();
	}

	private FormTranslate(
		BingLanguageCollection languages,
		string? sourceLanguage,
		string twoLetterCodeCurrentCulture,
		bool containsCurrentCulture)
	{
		this.InitializeComponent();
		// With a null list the form closes itself as cancelled before filling any combo box.
		if (languages == null)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
			return;
		}

		// The destination combo is filled before AddAuto changes the list, so only the source
		// combo offers Auto.
		this.combo_DestinationLanguage.Items.AddRange(languages.Cast<object>().ToArray());

		languages.AddAuto();
		this.combo_SourceLanguage.Items.AddRange(languages.Cast<object>().ToArray());

		// An explicit sourceLanguage wins over the saved setting; passing an empty string selects
		// Auto.
		string selFromLang = sourceLanguage ?? Program.Settings.TranslateFromLanguage;
		// "en" matches the English names loaded when the UI culture is not supported.
		string selToLang = containsCurrentCulture
			? Program.Settings.GetTranslateToLanguage(twoLetterCodeCurrentCulture)
			: "en";

		// When no item has the wanted code, FirstOrDefault yields null, and the matching selection
		// is set to null.
		this.combo_SourceLanguage.SelectedItem = this.combo_SourceLanguage.Items.FirstOrDefault(
			(i) => ((i as BingLanguage)?.LanguageCode == selFromLang));

		this.combo_DestinationLanguage.SelectedItem = this.combo_DestinationLanguage.Items.FirstOrDefault(
			(i) => ((i as BingLanguage)?.LanguageCode == selToLang));
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
			this.components.Dispose();

		base.Dispose(disposing);
	}

	private static async Task<BingLanguageCollection?> GetLanguagesAsync(
		string twoLetterCodeCurrentCulture,
		bool containsCurrentCulture,
		CancellationToken cancellationToken)
	{
		var coll = new BingLanguageCollection();

		try
		{
			// Names come back in the UI language when it is supported, otherwise in English, and
			// each pair is then stored as code (key) and display name (value).
			var names = containsCurrentCulture
				? await Program.TranslateHelper
					.GetLanguageNamesAsync(twoLetterCodeCurrentCulture, cancellationToken)
					.ConfigureAwait(false)
				: await Program.TranslateHelper
					.GetLanguageNamesAsync("en", cancellationToken)
					.ConfigureAwait(false);
			foreach (var keyPair in names)
				coll.Add(new BingLanguage { LanguageCode = keyPair.Key, LanguageName = keyPair.Value });

			// Sorted by display name through BingLanguage.CompareTo.
			coll.Sort();

			return coll;
		}
		catch (WebException)
		{
			MessageBox.Show(Forms.TranslationWebException, Forms.TranslationErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return null;
		}
		catch (Exception)
		{
			MessageBox.Show(Forms.TranslationException, Forms.TranslationErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return null;
		}
	}

	#endregion

	#region Private methods

	private void button_Translate_Click(object sender, EventArgs e)
	{
		// Sets OK so the ShowDialog check in the entry points accepts the selection.
		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	private void button_Cancel_Click(object sender, EventArgs e)
	{
		this.DialogResult = DialogResult.Cancel;
		this.Close();
	}

	#endregion

	#region Designer generated code

	/// <summary>
	/// AcceptButton and CancelButton make Enter and Escape act like Translate and Cancel.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTranslate));
		this.label_SourceLanguage = new LabelEx();
		this.combo_SourceLanguage = new ComboBoxWithDataGrid();
		this.combo_DestinationLanguage = new ComboBoxWithDataGrid();
		this.label_DestinationLanguage = new LabelEx();
		this.button_Cancel = new ControlButton();
		this.button_Translate = new ControlButton();
		this.flowLayoutPanel1 = new OkSaveCancelFlowLayoutPanel();
		this.tableLayoutPanel1 = new TableLayoutPanelEx();
		this.flowLayoutPanel1.SuspendLayout();
		this.tableLayoutPanel1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this).BeginInit();
		this.SuspendLayout();
		// 
		// label_SourceLanguage
		// 
		resources.ApplyResources(this.label_SourceLanguage, "label_SourceLanguage");
		this.label_SourceLanguage.Name = "label_SourceLanguage";
		// 
		// combo_SourceLanguage
		// 
		this.combo_SourceLanguage.UseLetterLookup = true;
		resources.ApplyResources(this.combo_SourceLanguage, "combo_SourceLanguage");
		this.combo_SourceLanguage.Name = "combo_SourceLanguage";
		// 
		// combo_DestinationLanguage
		// 
		this.combo_DestinationLanguage.UseLetterLookup = true;
		resources.ApplyResources(this.combo_DestinationLanguage, "combo_DestinationLanguage");
		this.combo_DestinationLanguage.Name = "combo_DestinationLanguage";
		// 
		// label_DestinationLanguage
		// 
		resources.ApplyResources(this.label_DestinationLanguage, "label_DestinationLanguage");
		this.label_DestinationLanguage.Name = "label_DestinationLanguage";
		// 
		// button_Cancel
		// 
		this.button_Cancel.DialogResult = DialogResult.Cancel;
		resources.ApplyResources(this.button_Cancel, "button_Cancel");
		this.button_Cancel.Name = "button_Cancel";
		this.button_Cancel.Click += new EventHandler(this.button_Cancel_Click);
		// 
		// button_Translate
		// 
		resources.ApplyResources(this.button_Translate, "button_Translate");
		this.button_Translate.Name = "button_Translate";
		this.button_Translate.Click += new EventHandler(this.button_Translate_Click);
		// 
		// flowLayoutPanel1
		// 
		resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
		this.flowLayoutPanel1.Controls.Add(this.button_Cancel);
		this.flowLayoutPanel1.Controls.Add(this.button_Translate);
		this.flowLayoutPanel1.Name = "flowLayoutPanel1";
		// 
		// tableLayoutPanel1
		// 
		resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
		this.tableLayoutPanel1.Controls.Add(this.label_SourceLanguage, 0, 0);
		this.tableLayoutPanel1.Controls.Add(this.combo_SourceLanguage, 0, 1);
		this.tableLayoutPanel1.Controls.Add(this.label_DestinationLanguage, 0, 2);
		this.tableLayoutPanel1.Controls.Add(this.combo_DestinationLanguage, 0, 3);
		this.tableLayoutPanel1.Name = "tableLayoutPanel1";
		// 
		// FormTranslate
		// 
		this.AcceptButton = this.button_Translate;
		resources.ApplyResources(this, "$this");
		this.CancelButton = this.button_Cancel;
		this.Controls.Add(this.tableLayoutPanel1);
		this.Controls.Add(this.flowLayoutPanel1);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "FormTranslate";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.flowLayoutPanel1.ResumeLayout(false);
		this.flowLayoutPanel1.PerformLayout();
		this.tableLayoutPanel1.ResumeLayout(false);
		this.tableLayoutPanel1.PerformLayout();
		((System.ComponentModel.ISupportInitialize)this).EndInit();
		this.ResumeLayout(false);
		this.PerformLayout();
	}

	#endregion
}
