/*
 * Keeps the set of contacts currently typing and rewrites a label to name them. The text uses a
 * singular template for one contact and a plural one for several, and it is cleared when nobody is
 * left.
 */
using System.Collections.Generic;
using System.Linq;
using MailClient.Common.UI.Controls;
using MailClient.Contact;
using MailClient.Resources.UI;

namespace MailClient.UI.Controls.Chat
{
	public class ControlTypingLabel
	{
		private readonly LabelEx label;

		/// <summary>
		/// Insertion order is kept, so names appear in the label in the order the contacts started
		/// typing.
		/// </summary>
		private readonly List<IContact> typingContacts = new List<IContact>();

		public ControlTypingLabel(LabelEx label)
		{
			this.label = label;
		}

		public void AddTypingUser(IContact contact)
		{
			// A contact already in the list is ignored, so repeated typing notices neither
			// duplicate the name nor redraw the label.
			if (!typingContacts.Contains(contact))
			{
				typingContacts.Add(contact);
				UpdateText();
			}
		}

		public void RemoveTypingUser(IContact contact)
		{
			// The label is refreshed only when the contact was actually in the list.
			if (typingContacts.Remove(contact))
			{
				UpdateText();
			}
		}

		public void ClearTyping()
		{
			typingContacts.Clear();
			label.Text = string.Empty;
		}

		private void UpdateText()
		{
			string template = typingContacts.Count == 1 ? Controls_base.UserIsTyping : Controls_base.UsersAreTyping;
			// With several contacts the names are joined by comma and space into the plural
			// template.
			label.Text = typingContacts.Count > 0
				? string.Format(template, string.Join(", ", typingContacts.Select(c => c.FileAs)))
				: string.Empty;
		}
	}
}
