using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using MailClient.Common;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Storage;
using MailClient.Storage.Application.Snippet;
using static MailClient.Storage.Data.KeyValueStore;
using MailClient.Storage.Filter;
using MailClient.Storage.Query;
using MailClient.UI.Categories;
using MailClient.UI.Controls.ToolStripMenuItems;
using static MailClient.UI.Mail.CommonOperations;

namespace MailClient.UI.Controls.Mail
{
	/// <summary>
	/// Список разговоров.
	/// </summary>
	public partial class controlConversations : controlConversationsNonGenericParent, ICategoryGroupEditable, IControlWithPopup
	{
		#region Надстройка - фильтры содержимого

		/// <summary>
		/// Разговоры с заметками.
		/// </summary>
		private void menuItem_Filter_WithNote_Click(object sender, EventArgs e)
		{
			// A second click on the checked item clears the filter instead of reapplying it.
			if (menuItem_Filter_WithNote.Checked)
			{
				this.DismissFilter();
			}
			else
			{
				// Clearing every check first keeps exactly one content filter checked, because
				// only one filter is applied at a time.
				this.ResetFilterContextChecked();
				this.menuItem_Filter_WithNote.Checked = true;

				ItemFlags flags = ItemFlags.HasNote;
				ItemFlagsQuery query = new ItemFlagsQuery(flags);
				// The filter takes its caption from the clicked menu item's text.
				Filter filter = new Filter(query, sender.GetToolStripMenuItemExText());
				this.ChangeFilter(filter);
			}
		}

		/// <summary>
		/// Разговоры, содержащие сообщения с трекинг пикселами.
		/// </summary>
		private void menuItem_Filter_TrackingPixel_Click(object sender, EventArgs e)
		{
			if (menuItem_Filter_TrackingPixel.Checked)
			{
				this.DismissFilter();
			}
			else
			{
				this.ResetFilterContextChecked();
				this.menuItem_Filter_TrackingPixel.Checked = true;

				ItemFlags flags = ItemFlags.HasTrackingPixelsOrHyperlinks;
				ItemFlagsQuery query = new ItemFlagsQuery(flags);
				Filter filter = new Filter(query, sender.GetToolStripMenuItemExText());
				this.ChangeFilter(filter);
			}
		}

		/// <summary>
		/// Разговоры - содержимое фильтра категорий.
		/// </summary>
		private void menuItem_Filter_TagOption_CategoriesChanged(object sender, EventArgs e)
		{
			// The Tag menu item is forwarded as sender instead of the option that raised the
			// event.
			this.OnMenuItem_Filter_Tag_CategoriesChanged(this.menuItem_Filter_Tag, e);
		}

		/// <summary>
		/// Разговоры - выбранная категория в контекстном меню.
		/// </summary>
		private void menuItem_Filter_Tag_Click(object sender, EventArgs e)
		{
			if (this.menuItem_Filter_Tag.Checked)
			{
				// The open filter context menu is closed before the filter is cleared; clicking
				// the checked category item toggles the filter off.
				this.menuStripFilterContext?.Close();

				this.DismissFilter();
			}
		}
		#endregion

		#region Открытие подменю с быстрыми текстами при ответе или ответе всем
		/// <summary>
		/// Открытие подменю с быстрыми текстами при ответе.
		/// </summary>
		private void ReplyWithQuickTextsOpening(object sender, EventArgs e)
		{
			this.ReplyWithQuickTextsOpeningWithAction(MailActionType.ReplyWithQuickText, sender);
		}

		/// <summary>
		/// Открытие подменю с быстрыми текстами при ответе всем.
		/// </summary>
		private void ReplyAllWithQuickTextsOpening(object sender, EventArgs e)
		{
			this.ReplyWithQuickTextsOpeningWithAction(MailActionType.ReplyAllWithQuickText, sender);
		}

		/// <summary>
		/// Открытие подменю с быстрыми текстами для выбранного действия.
		/// </summary>
		/// <param name="action">Действие, для которого следует создать подменю с быстрыми текстами.</param>
		/// <param name="sender">Подменю - отправитель.</param>
		private void ReplyWithQuickTextsOpeningWithAction(MailActionType action, object sender)
		{
			// Any other sender type leaves the submenu untouched.
			if (!(sender is ToolStripMenuItemEx item))
			{
				return;
			}

			// The submenu is rebuilt on every opening, so quick texts added or removed since the
			// last time show up, and old entries are not duplicated.
			item.DropDownItems.Clear();

			item.DropDownItems.AddRange(
				Program.Snippets.QuickTextMenuItems(
					quickText =>
						{
							// Provedu patřičnou akci s emailem.
							this.ReplyWithQuickText(action, quickText);
						}));

			// Pokud se nestretla žádná položka, jen tam ji necháme grafickou proto, aby se takto uživateli oznámil důvod nemožnosti interakce s mailem.
			if (item.DropDownItems.Count == 0)
			{
				ToolStripMenuItemEx item_NoQuickTextFound = new ToolStripMenuItemEx(MailClient.Resources.UI.Forms.NoQuickTextFound);
				item_NoQuickTextFound.Enabled = false;

				item.DropDownItems.Add(item_NoQuickTextFound);
			}
		}

		/// <summary>
		/// Reply with quick text to selected mailbox items.
		/// </summary>
		/// <param name="action">Mail action - reply with quick text or reply all with quick text.</param>
		/// <param name="quickText">Quick text.</param>
		private async void ReplyWithQuickText(MailActionType action, Snippet quickText)
		{
			await this.PerformMailAction(true, action, null, null, true, quickText);
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// SystemEvents and Program.Settings outlive this control; without these
				// unsubscriptions they would keep the disposed control reachable and keep calling
				// its handlers.
				Program.Settings.ValueStored -= this.Settings_ValueStored;

				this.CleanUnreadFolder();

				this.classificationsMenuItem.DropDownOpening -= ClassificationsMenuItem_DropDownOpening;
				SystemEvents.LocaleChanged -= this.SystemEvents_LocaleChanged;

				if (this.components != null)
				{
					this.components.Dispose();
				}
			}

			base.Dispose(disposing);

			// A volatile write makes the 1 in abortItemCount visible to other threads; it runs
			// after base.Dispose, on both the disposing and finalizer paths.
			Volatile.Write(ref abortItemCount, 1);
		}
	}
}
