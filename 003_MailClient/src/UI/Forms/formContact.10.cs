/*
 * Part of the contact form that adds event handlers and the small nested types its editing pages
 * work with. Folder-picker and drag handlers do no work of their own; each forwards to a shared
 * form method. The nested types adapt data for display and editing: wrappers whose ToString gives
 * list-box text, pairs that hide how each kind of edit control stores its value, and a bindable
 * list that remembers removed items. The certificate list builds on that list, so keys the user
 * removes can be found afterwards through Deleted.
 */
using MailClient.UI.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MailClient.Common.UI;
using MailClient.Contact;
using MailClient.Mail;
using MailClient.Collections;
using MailClient.Storage.Application;

namespace MailClient.UI.Forms 
{
	/// <summary>
	/// A simple Contact form.
	/// </summary>
	public partial class formContact : BorderlessBaseFormWithToolbar 
	{
		#region Private Events

		/// <summary>
		/// Both folder handlers call MoveOrCopyToFolder, and only the flag differs: true here and
		/// false in the copy handler below.
		/// </summary>
		private void FolderSelectionChanged(Storage.Application.Folder f) 
		{
			MoveOrCopyToFolder(f, true);
		}

		private void CopyToFolderSelectionChanged(Storage.Application.Folder f) 
		{
			MoveOrCopyToFolder(f, false);
		}
		
		/// <summary>
		/// Passes a control's drag event to the form's OnDragEnter or OnDragDrop, so it is handled
		/// the same way as a drag on the form itself.
		/// </summary>
		void DragEnter(object sender, DragEventArgs e)
		{
			OnDragEnter(e);
		}
		
		void DragDrop(object sender, DragEventArgs e)
		{
			OnDragDrop(e);
		}
		
		#endregion

		#region Internal Types

		/// <summary>
		/// List entry for a language: Code is the stored value and Name is the text shown. The
		/// one-argument constructor uses the code as its display name.
		/// </summary>
		private class UILanguage
		{
			private readonly string name;
			private readonly string code;

			/// <summary>
			/// Gets the display version of the language.
			/// </summary>
			public string Name
			{
				get { return name; }
			}

			/// <summary>
			/// Gets the underlying language code.
			/// </summary>
			public string Code
			{
				get { return code; }
			}

			/// <summary>
			/// Creates a new instance of the <see cref="UILanguage" /> object.
			/// </summary>
			public UILanguage(string code) : this(code, code)
			{
			}

			/// <summary>
			/// Creates a new instance of the <see cref="UILanguage" /> object.
			/// </summary>
			public UILanguage(CultureInfo info) : this(info.Name, info.DisplayName)
			{
			}

			/// <summary>
			/// Creates a new instance of the <see cref="UILanguage" /> object.
			/// </summary>
			public UILanguage(string code, string name)
			{
				this.code = code;
				this.name = name;
			}

			public override string ToString()
			{
				return Name;
			}

			/// <summary>
			/// Matches only when Code equals the culture's two-letter name. Code "de" matches a
			/// de-AT culture, but a Code of "de-AT" (from the CultureInfo constructor) does not.
			/// </summary>
			public bool Equals(CultureInfo info)
			{
				return info.TwoLetterISOLanguageName == Code;
			}
		}

		/// <summary>
		/// Pairs a Gender value with its display text. ToString lets a combo box show the text, and
		/// both properties have defaults, so a new instance is never null-valued.
		/// </summary>
		internal class UIGender
		{
			public override string ToString()
			{
				return GenderDisplay;
			}

			public string GenderDisplay { get; set; } = string.Empty;

			public Contact.Gender Gender { get; set; } = Contact.Gender.Unspecified;
		}

		private class UICountryName
		{
			public override string ToString()
			{
				return CountryDisplay;
			}

			public string CountryDisplay { get; set; } = string.Empty;
		}

		/// <summary>
		/// Null entries sort before all others. Non-null entries are ordered by string.CompareTo on
		/// the display text, which compares using the current culture.
		/// </summary>
		private class UICountryNameComparer : Comparer<UICountryName>
		{
			public override int Compare(UICountryName x, UICountryName y)
			{
				if (ReferenceEquals(x, null) && ReferenceEquals(y, null))
					return 0;
				if (ReferenceEquals(x, null))
					return -1;
				if (ReferenceEquals(y, null))
					return 1;
				return x.CountryDisplay.CompareTo(y.CountryDisplay);
			}
		}

		/// <summary>
		/// Gives form code one way to read and write a value no matter which control edits it, and
		/// keeps the label that goes with it.
		/// </summary>
		private abstract class EditControlPair
		{
			public string StringValue
			{
				// A null value becomes an empty string, so callers never have to check for null.
				get { return this.Value?.ToString() ?? string.Empty; }
			}

			public abstract object Value { get; set; }

			public Label Label { get; }
			public Control EditControl { get; }

			protected EditControlPair(Control editControl, Label label)
			{
				this.Label = label;
				this.EditControl = editControl;
			}
		}

		private class DateTimeControlPair : EditControlPair
		{
			private readonly Common.UI.Controls.DateTimePicker.DateTimePicker picker;
			public DateTimeControlPair(Common.UI.Controls.DateTimePicker.DateTimePicker picker, Label label) : base(picker, label)
			{
				this.picker = picker;
			}

			public override object Value
			{
				get
				{
					return picker.Value;
				}

				set
				{
					// Any value that is not a DateTime, null included, becomes null through the as
					// cast and clears the picker.
					picker.NullableValue = value as DateTime?;
				}
			}
		}

		private class TextControlPair : EditControlPair
		{
			private readonly Common.UI.Controls.ControlTextBox.ControlTextBox textBox;
			public TextControlPair(Common.UI.Controls.ControlTextBox.ControlTextBox textBox, Label label) : base(textBox, label)
			{
				this.textBox = textBox;
			}

			public override object Value
			{
				get
				{
					return textBox.Text;
				}

				set
				{
					// A non-string value, or null, clears the text box rather than throwing.
					textBox.Text = value as string ?? string.Empty;
				}
			}
		}

		private class ComboControlPair : EditControlPair
		{
			private readonly Common.UI.Controls.ComboBoxWithDataGrid comboBox;
			public ComboControlPair(Common.UI.Controls.ComboBoxWithDataGrid comboBox, Label label) : base(comboBox, label)
			{
				this.comboBox = comboBox;
			}

			public override object Value
			{
				get
				{
					return comboBox.SelectedItem;
				}

				set
				{
					comboBox.SelectedItem = value;
				}
			}
		}

		private class EmailControls
		{
			public Label PurposeLabel { get; }
			public Label DisplayAsLabel { get; }
			public Common.UI.Controls.ControlTextBox.ControlTextBox EmailTextBox { get; }
			public Common.UI.Controls.ControlTextBox.ControlTextBox DisplayAsTextBox { get; }

			public EmailControls(Label purpose, Common.UI.Controls.ControlTextBox.ControlTextBox emailTextBox, Label displayAsLabel, Common.UI.Controls.ControlTextBox.ControlTextBox displayAsTextBox)
			{
				this.PurposeLabel = purpose;
				this.EmailTextBox = emailTextBox;
				this.DisplayAsTextBox = displayAsTextBox;
				this.DisplayAsLabel = displayAsLabel;
			}
		}

		/// <summary>
		/// ToString joins the names with "; ", e.g. "English; German".
		/// </summary>
		private class LanguageList : List<UILanguage>
		{
			public override string ToString()
			{
				var sb = new System.Text.StringBuilder();

				foreach (var l in this)
				{
					if (sb.Length > 0)
						sb.Append("; ");
					sb.Append(l.Name);
				}

				return sb.ToString();
			}
		}
		
		/// <summary>
		/// Keeps a Deleted set of items taken out of the list, so callers can find what was
		/// removed. Putting an item back takes it out of Deleted again: remove A, then insert A,
		/// and Deleted is empty. Matching uses the item's Equals.
		/// </summary>
		private class DeletableCollection<TItem> : BindableList<TItem>
		{
			private Collection<TItem> deleted = new Collection<TItem>();

			public DeletableCollection(IList<TItem> items) : base(items)
			{
                Init();
			}
			
			public DeletableCollection()
			{
                Init();
			}

            private void Init()
            {
                deleted = new Collection<TItem>();
            }

			public Collection<TItem> Deleted
			{
				get { return deleted; }
			}
			
			private void AddDeleted(TItem item)
			{
				// The check keeps duplicates out when the same item is removed more than once.
				if (!deleted.Contains(item))
					deleted.Add(item);
			}
			
			private void RemoveDeleted(TItem item)
			{
				deleted.Remove(item);
			}

			protected override void ClearItems()
			{
				// Items are copied into Deleted before base.ClearItems runs, because the list is
				// empty after that call.
				foreach (var item in this)
				{
					AddDeleted(item);
				}
				base.ClearItems();
			}

			protected override void InsertItem(int index, TItem item)
			{
				RemoveDeleted(item);
				base.InsertItem(index, item);
			}

			protected override void RemoveItem(int index)
			{
				AddDeleted(this[index]);
				base.RemoveItem(index);
			}

			protected override void SetItem(int index, TItem item)
			{
				// A replacement counts the old item as deleted and takes the new item out of
				// Deleted, in case it had been removed earlier.
				AddDeleted(this[index]);
				RemoveDeleted(item);
				base.SetItem(index, item);
			}
		}
		
		private class UICertificatePriorityCollection : DeletableCollection<UICertificatePriority>
		{
			/// <summary>
			/// Wraps each ContactKey in its own UICertificatePriority; the wrappers start with
			/// Changed false.
			/// </summary>
			public UICertificatePriorityCollection(ICollection<ContactKey> keys) : base(keys.Select(k => new UICertificatePriority(k)).ToList())
			{}
		}
		
		private class UICertificatePriority
		{
			public UICertificatePriority(ContactKey key)
			{
				this.Key = key;
			}
			
			public bool Changed { get; set; }
			
			public ContactKey Key { get; private set; }
			
			public string Identification
			{
				get
				{
					// Keys without an address are shown with the localized inline-key label
					// instead.
					if (Key.Address != null)
						return Key.Address.OriginalString;
					return Resources.UI.Security.InlineKey;
				}
			}
			
			public string Type
			{
				get
				{
					return Key.MediaType ?? String.Empty;
				}
			}
			
			/// <summary>
			/// Equality is based on Key alone, so two wrappers around equal keys count as one in
			/// Deleted lookups. GetHashCode below follows the same rule.
			/// </summary>
			public override bool Equals(object obj)
			{
				UICertificatePriority up = obj as UICertificatePriority;
				if (up == null)
					return false;
				return Key.Equals(up.Key);
			}
			
			public override int GetHashCode()
			{
				return Key.GetHashCode();
			}
		}
		#endregion
		
		private delegate string PurposeConvertDelegate(string purpose);
        private delegate IEnumerable<string> PurposeListDelegate();

		public enum UIContactPage
		{
			General = 0,
			Details = 1,
			Addresses = 2,
			Security = 3,
		}
	}
}
