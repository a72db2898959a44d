/*
 * Provides the desktop UI's category operations as static methods. Tagging, lookup and
 * localization calls are forwarded to one shared BaseCommonOperations subclass, which is bound to
 * the program's long-operation service, category manager and account manager and shows its errors
 * in warning message boxes. The class also builds category menus with up to four sorted groups:
 * checked, per-account submenus, other and global. It adds a live search box to large menus and
 * reveals category folders in open main windows after a toggle. Each category menu item carries
 * its CategoryItem in Tag, which the search and GetCheckedCategories read back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using MailClient.Categories;
using MailClient.Common.UI.Controls.ToolStripMenuItems;
using MailClient.Storage.Application;
using MailClient.UI.Forms;
using MailClient.Collections;
using System.Linq;
using System.Runtime.InteropServices;
using MailClient.Accounts;
using MailClient.Common.UI.ImageList;
using MailClient.Common.UI.TaskDialog;
using MailClient.Protocols;
using MailClient.Protocols.ZaltaVex;
using MailClient.Common.UI;
using MailClient.UI.Controls.ToolStripMenuItems;
using Microsoft.Win32;
using Microsoft.Extensions.DependencyInjection;
using MailClient.Storage;
using System.Drawing;
using System.Windows.Forms;
using Component = System.ComponentModel.Component;
using Enum = System.Enum;
using ImageList = MailClient.Common.UI.ImageList.ImageList;
using MessageBox = MailClient.Common.UI.MessageBox;

namespace MailClient.UI.Categories;

public static partial class CommonOperations
{
	/// <summary>
	/// Binds the shared operations to the desktop program. The constructor casts
	/// Program.AccountManager to the concrete AccountManager, so any other implementation throws
	/// InvalidCastException here.
	/// </summary>
	private class DesktopBaseCommonOperations : BaseCommonOperations
	{
		public DesktopBaseCommonOperations()
			: base(Program.LongOperationService, Program.CategoryManager, (MailClient.Accounts.AccountManager)Program.AccountManager)
		{
		}

		protected override string TaggingItemsOperationText => MailClient.Resources.UI.Controls.ToolStripControls_base.TaggingItems;

		protected override void ShowError(string message)
		{
			MessageBox.Show(message, MailClient.Resources.UI.Controls_base.ItemSavingFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}
	}

	/// <summary>
	/// The only instance, created when the class is initialized, so the Program services it reads
	/// in its constructor must exist before any member of CommonOperations is first used.
	/// </summary>
	private static readonly DesktopBaseCommonOperations baseInstance = new DesktopBaseCommonOperations();

	public static void AddCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
	{
		baseInstance.AddCategory(items, category);
	}

	public static void AddCategories(IEnumerable<ICategorizableItem> items, IEnumerable<CategoryItem> categories)
	{
		baseInstance.AddCategories(items, categories);
	}

	public static void SetCategories(IEnumerable<ICategorizableItem> items, IEnumerable<string> categoryNames)
	{
		baseInstance.SetCategories(items, categoryNames);
	}

	public static void RemoveCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
	{
		baseInstance.RemoveCategory(items, category);
	}

	public static void RemoveCategories(IEnumerable<ICategorizableItem> items, IEnumerable<CategoryItem> categories)
	{
		baseInstance.RemoveCategories(items, categories);
	}

	public static void ToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
	{
		baseInstance.ToggleCategory(items, category);
		// Runs after the toggle so that a category just applied can show up in the folder tree.
		ShowCategoryTreeNodeIfNeeded(category);
	}

	public static Bitmap GetCategoryImage(CategoryItem? category, Size size, UICheckState checkState)
	{
		// A null category yields a null color, which is passed on to the check box drawing
		// unchanged.
		Color? color = category?.GetDrawingColor();
		return GetCheckBoxImage(color, size, checkState);
	}

	public static Bitmap GetCheckBoxImage(Color? color, Size size, UICheckState checkState, bool withBackground = true)
	{
		return CommonUIUtils.GetCheckBoxImage(color, size, checkState, withBackground);
	}

	public static void ShowCategoryTreeNodeIfNeeded(CategoryItem? categoryItem)
	{
		if (categoryItem == null)
		{
			return;
		}
		// A category whose ParentTypes include either Mail or Note runs both the mail pass and the
		// note pass below; any other category returns at once.
		ItemType itemType = ItemType.Mail | ItemType.Note;
		if ((categoryItem.ParentTypes & itemType) == 0)
		{
			return;
		}
		if (!Program.Settings.CategoriesTreeNodeDisplayedMail)
		{
			// Only main forms currently showing mail get their category folders shown. The setting
			// is set only if at least one such form exists, so a later toggle tries again when no
			// mail window was open.
			List<formMain> mailForms = (from f in UIUtils.FindMainForms()
				where (f.CurrentItemType() & ItemType.Mail) > 0
				select f).ToList();
			foreach (formMain form in mailForms)
			{
				form.ShowCategoryFolders();
			}
			if (mailForms.Any())
			{
				Program.Settings.CategoriesTreeNodeDisplayedMail = true;
			}
		}
		// Same pass for notes, skipped once the note flag has been set.
		if (Program.Settings.CategoriesTreeNodeDisplayedNote)
		{
			return;
		}
		List<formMain> noteForms = (from f in UIUtils.FindMainForms()
			where (f.CurrentItemType() & ItemType.Note) > 0
			select f).ToList();
		foreach (formMain form in noteForms)
		{
			form.ShowCategoryFolders();
		}
		if (noteForms.Any())
		{
			Program.Settings.CategoriesTreeNodeDisplayedNote = true;
		}
	}

	public static string GetCategoryDisplayNames(this ICategorizableItem item, IViewProvider viewProvider)
	{
		return baseInstance.GetCategoryDisplayNames(item, viewProvider);
	}

	public static IReadOnlyList<CategoryItem> GetCategories(this ICategorizableItem item, bool showHidden = false)
	{
		return baseInstance.GetCategories(item, showHidden);
	}

	public static IReadOnlyList<CategoryItem> GetDisplayCategories(this ICategorizableItem item, IViewProvider viewProvider, bool excludeSentOrDraft = true, bool hideImportant = false)
	{
		return baseInstance.GetDisplayCategories(item, viewProvider, excludeSentOrDraft, hideImportant);
	}

	public static IComparable LocalizeCategories(IComparable idListObject)
	{
		return baseInstance.LocalizeCategories(idListObject);
	}

	public static string LocalizeCategoryName(string categoryName)
	{
		return baseInstance.LocalizeCategoryName(categoryName);
	}

	public static BaseCommonOperations.UICategories GetUICategories(ItemType parentType, IEnumerable<string> selected, IEnumerable<IAccount> accounts, BaseCommonOperations.TagFilter filter = BaseCommonOperations.TagFilter.None)
	{
		return baseInstance.GetUICategories(parentType, selected, accounts, filter);
	}

	public static BaseCommonOperations.UICategories GetUICategories(ItemType parentType, IEnumerable<ICategorizableItem> items, IEnumerable<IAccount> accounts, BaseCommonOperations.TagFilter filter = BaseCommonOperations.TagFilter.None)
	{
		return baseInstance.GetUICategories(parentType, items, accounts, filter);
	}

	/// <summary>
	/// The categories for <paramref name="items"/>, with those of the items' own accounts.
	/// </summary>
	public static BaseCommonOperations.UICategories GetUICategories(ItemType parentType, IEnumerable<ICategorizableItem> items)
	{
		// The items are materialized once so they are enumerated a single time. Accounts are taken
		// only from StoredItem items, null accounts are dropped by OfType, and repeated accounts
		// are merged by Distinct.
		var list = items.ToList();
		var accounts = list.OfType<StoredItem>().Select(i => i.Account).OfType<IAccount>().Distinct().ToList();
		return GetUICategories(parentType, list, accounts);
	}

	public static BaseCommonOperations.UICategories GetUICategories(ItemType parentType, IEnumerable<UICategory> items, IEnumerable<IAccount> accounts, BaseCommonOperations.TagFilter filter = BaseCommonOperations.TagFilter.None)
	{
		return baseInstance.GetUICategories(parentType, items, accounts, filter);
	}

	public static BaseCommonOperations.UICategories TransformToFilterCategories(BaseCommonOperations.UICategories categories, IEnumerable<string> selectedCategories)
	{
		// Mutates and returns the same instance: only the checked group survives. Each checked
		// entry becomes Checked if its name is in selectedCategories and Unchecked otherwise, so
		// Indeterminate states are dropped.
		categories.GlobalCategories.Clear();
		categories.OtherCategories.Clear();
		categories.ManagerAccountsCategories.Clear();
		foreach (UICategory checkedCategory in categories.CheckedCategories)
		{
			bool isIn = selectedCategories.Contains(checkedCategory.CategoryName);
			checkedCategory.CheckState = (isIn ? UICheckState.Checked : UICheckState.Unchecked);
		}
		return categories;
	}

	public static ToolStripItem[] GetMenuItemsFromUICategories(BaseCommonOperations.UICategories categories, bool addNone, SizeF scaleFactor, EventHandler<CategoryMenuItemClickedEventArgs>? toggleCategoryClickedHandler, EventHandler? clearCategoriesClickedHandler, bool showShortcuts = false)
	{
		// On a first OutOfMemoryException the catch below compacts the large object heap once and
		// forces a collection, then the whole menu is rebuilt from scratch. A second failure
		// propagates because retry is then false.
		bool retry = true;
		while (true)
		{
			try
			{
				List<ToolStripItem> menuItems = new List<ToolStripItem>();
				List<MoreAccountCategoriesToolStripItem> moreItems = new List<MoreAccountCategoriesToolStripItem>();
				int categoryCount = 0;
				int otherIndex = 0;
				bool hasPreviousGroup = false;
				if (categories.CheckedCategories.Count > 0)
				{
					// Each group list is sorted in place, so the caller's UICategories is
					// reordered as a side effect.
					categories.CheckedCategories.Sort((UICategory q, UICategory by) => CategoryComparer.Instance.Compare(q.Category, by.Category));
					foreach (UICategory checkedCategory in categories.CheckedCategories)
					{
						menuItems.Add(CreateCategoryMenuItem(checkedCategory.Category, checkedCategory.CheckState, toggleCategoryClickedHandler, scaleFactor, showShortcuts));
						categoryCount++;
					}
					hasPreviousGroup = true;
				}
				if (categories.ManagerAccountsCategories.Count > 0)
				{
					// A separator is placed only between two non-empty groups, never at the top.
					if (hasPreviousGroup)
					{
						menuItems.Add(new ToolStripSeparator());
					}
					foreach (var (account, accountCategories) in categories.ManagerAccountsCategories)
					{
						MoreAccountCategoriesToolStripItem moreAccountCategoriesToolStripItem = new MoreAccountCategoriesToolStripItem(account.Configuration.GetLocalizedAccountName());
						moreItems.Add(moreAccountCategoriesToolStripItem);
						accountCategories.Sort((UICategory q, UICategory by) => CategoryComparer.Instance.Compare(q.Category, by.Category));
						CategoryToolStripMenuItem[] accountMenuItems = accountCategories.Select((UICategory c) => CreateCategoryMenuItem(c.Category, c.CheckState, toggleCategoryClickedHandler, scaleFactor, showShortcuts)).ToArray();
						moreAccountCategoriesToolStripItem.DropDownItems.AddRange(accountMenuItems);
						// categoryCount also counts entries inside submenus, because the search
						// box threshold below uses the total.
						categoryCount += accountMenuItems.Length;
						menuItems.Add(moreAccountCategoriesToolStripItem);
					}
					hasPreviousGroup = true;
				}
				if (categories.OtherCategories.Count > 0)
				{
					categories.OtherCategories.Sort((UICategory q, UICategory by) => CategoryComparer.Instance.Compare(q.Category, by.Category));
					if (hasPreviousGroup)
					{
						menuItems.Add(new ToolStripSeparator());
					}
					foreach (UICategory otherCategory in categories.OtherCategories)
					{
						otherIndex++;
						// The first nine other categories are added inline. When a tenth exists
						// with at least one more after it, the tenth and every later one go under
						// a Show more submenu and the loop stops. For example, 15 others give 9
						// inline and 6 in the submenu, while exactly 10 stay all inline.
						if (otherIndex == 10 && otherIndex < categories.OtherCategories.Count)
						{
							MoreAccountCategoriesToolStripItem showMoreItem = new MoreAccountCategoriesToolStripItem(Resources.UI.Controls_base.ShowMore);
							moreItems.Add(showMoreItem);
							List<ToolStripMenuItem> showMoreMenuItems = new List<ToolStripMenuItem>();
							CategoryToolStripMenuItem categoryToolStripMenuItem = CreateCategoryMenuItem(otherCategory.Category, otherCategory.CheckState, toggleCategoryClickedHandler, scaleFactor, showShortcuts);
							// Other marks these entries so the search can count how many of them
							// are visible.
							categoryToolStripMenuItem.Other = true;
							showMoreMenuItems.Add(categoryToolStripMenuItem);
							for (int index = otherIndex; index < categories.OtherCategories.Count; index++)
							{
								UICategory remainingCategory = categories.OtherCategories[index];
								categoryToolStripMenuItem = CreateCategoryMenuItem(remainingCategory.Category, remainingCategory.CheckState, toggleCategoryClickedHandler, scaleFactor, showShortcuts);
								categoryToolStripMenuItem.Other = true;
								showMoreMenuItems.Add(categoryToolStripMenuItem);
							}
							showMoreItem.DropDownItems.AddRange(showMoreMenuItems.ToArray());
							categoryCount += showMoreMenuItems.Count;
							menuItems.Add(showMoreItem);
							break;
						}
						CategoryToolStripMenuItem otherMenuItem = CreateCategoryMenuItem(otherCategory.Category, otherCategory.CheckState, toggleCategoryClickedHandler, scaleFactor, showShortcuts);
						otherMenuItem.Other = true;
						menuItems.Add(otherMenuItem);
						categoryCount++;
					}
					hasPreviousGroup = true;
				}
				if (categories.GlobalCategories.Count > 0)
				{
					categories.GlobalCategories.Sort((UICategory q, UICategory by) => CategoryComparer.Instance.Compare(q.Category, by.Category));
					if (hasPreviousGroup)
					{
						menuItems.Add(new ToolStripSeparator());
					}
					foreach (UICategory globalCategory in categories.GlobalCategories)
					{
						menuItems.Add(CreateCategoryMenuItem(globalCategory.Category, globalCategory.CheckState, toggleCategoryClickedHandler, scaleFactor, showShortcuts));
						categoryCount++;
					}
				}
				// With 8 or more category entries in total, a search box is put first, except on
				// macOS. It is given the live menuItems list, so entries added afterwards (the
				// select-none items) are in what it searches.
				if (categoryCount >= 8 && !OperatingSystem.IsMacOS())
				{
					ToolStripSearchTextBox toolStripSearchTextBox = CreateCategorySearchMenuItem(menuItems, toggleCategoryClickedHandler, scaleFactor, showShortcuts);
					menuItems.Insert(0, toolStripSearchTextBox);
				}
				if (addNone)
				{
					ToolStripMenuItem toolStripMenuItem = new ClearCategoriesToolStripItem(MailClient.Resources.UI.Controls.ToolStripControls_base.SelectNone);
					if (clearCategoriesClickedHandler != null)
					{
						toolStripMenuItem.Click += clearCategoriesClickedHandler;
					}
					if (menuItems.Count > 0)
					{
						menuItems.Add(new ClearCategoriesToolStripSeparator());
					}
					menuItems.Add(toolStripMenuItem);
				}
				// When there is exactly one submenu (one account or Show more), it is flagged
				// Single, and the search then copies its matches up to the top level.
				if (moreItems.Count == 1)
				{
					moreItems[0].Single = true;
				}
				return menuItems.ToArray();
			}
			catch (OutOfMemoryException) when (retry)
			{
				retry = false;
				System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
				GC.Collect();
			}
		}
	}

	public static ToolStripSearchTextBox CreateCategorySearchMenuItem(IList items, EventHandler<CategoryMenuItemClickedEventArgs>? toggleCategoryClickedHandler, SizeF scaleFactor, bool showShortcut)
	{
		ToolStripSearchTextBox toolStripSearchTextBox = new ToolStripSearchTextBox();
		toolStripSearchTextBox.SearchText = MailClient.Resources.UI.Forms.SearchInTags + "\u200C";
		// Every text change re-runs the search over the top-level items with the trimmed text and
		// asks for no collected matches.
		toolStripSearchTextBox.TextChanged += delegate(object? sender, EventArgs a)
		{
			if (sender is ToolStripTextBox toolStripTextBox)
			{
				SearchCategories(items, toolStripTextBox.Text.Trim(), 0);
			}
		};
		return toolStripSearchTextBox;
		// Walks a list of menu items and sets Available on each by a current-culture,
		// case-insensitive substring match on the category's DisplayName; an empty filter matches
		// every entry. It returns whether any visible match was found, plus up to requested
		// matches. Those collected matches are hidden in their own list because copies of them are
		// shown at the parent level. Layout of the owning strip is suspended for the walk.
		ValueTuple<bool, List<CategoryToolStripMenuItem>> SearchCategories(IList items, string filter, int requested)
		{
			List<CategoryToolStripMenuItem> collected = new List<CategoryToolStripMenuItem>(requested);
			bool result = false;
			int otherCount = 0;
			bool separatorShown = false;
			if (items.Count > 0)
			{
				(items[0] as ToolStripItem)?.GetCurrentParent()?.SuspendLayout();
				for (int i = 0; i < items.Count; i++)
				{
					if (items[i] is CategoryToolStripMenuItem categoryToolStripMenuItem)
					{
						// Items whose Tag is not a CategoryItem are left untouched.
						if (!(categoryToolStripMenuItem.Tag is CategoryItem categoryItem))
						{
							continue;
						}
						categoryToolStripMenuItem.Available = categoryItem.DisplayName.Contains(filter, StringComparison.CurrentCultureIgnoreCase);
						if (!categoryToolStripMenuItem.Available)
						{
							continue;
						}
						// The first requested matches are taken out of the submenu instead of
						// counting as found.
						if (collected.Count < requested)
						{
							collected.Add(categoryToolStripMenuItem);
							categoryToolStripMenuItem.Available = false;
							continue;
						}
						result = true;
						// otherCount tracks visible Other matches so far, which caps how many
						// submenu matches are copied upward.
						if (categoryToolStripMenuItem.Other)
						{
							otherCount++;
						}
						separatorShown = false;
					}
					else
					{
						if (items[i] is MoreAccountCategoriesToolStripItem { } moreAccountCategoriesToolStripItem)
						{
							// Only a Single submenu under a non-empty filter asks for matches: 10
							// minus the visible Other matches, or 0 once there are 10 or more. For
							// example, 4 visible Other matches allow up to 6 copies.
							int subRequested = ((!moreAccountCategoriesToolStripItem.Single || string.IsNullOrEmpty(filter) || otherCount >= 10) ? 0 : (10 - otherCount));
							(bool, List<CategoryToolStripMenuItem>) tuple = SearchCategories(moreAccountCategoriesToolStripItem.DropDownItems, filter, subRequested);
							var (found, subResults) = tuple;
							if (moreAccountCategoriesToolStripItem.Single)
							{
								ToolStrip currentParent = moreAccountCategoriesToolStripItem.GetCurrentParent();
								if (currentParent != null)
								{
									int itemIndex = currentParent.Items.IndexOf(moreAccountCategoriesToolStripItem);
									if (itemIndex >= 0)
									{
										// Removes copies left by the previous search directly
										// above the submenu, at most 10, stopping at the first
										// item not flagged TempSearchResult. Disposing an item
										// takes it out of the parent's collection, so itemIndex is
										// decremented to keep pointing at the submenu.
										for (int previousIndex = itemIndex - 1; previousIndex >= 0 && previousIndex >= itemIndex - 10; itemIndex--, previousIndex--)
										{
											if (!(currentParent.Items[previousIndex] is CategoryToolStripMenuItem { TempSearchResult: not false } previousResult))
											{
												break;
											}
											previousResult.Dispose();
										}
										// Inserting from the last result to the first at the same
										// index leaves the copies in their original order just
										// above the submenu.
										for (int resultIndex = subResults.Count - 1; resultIndex >= 0; resultIndex--)
										{
											CategoryToolStripMenuItem linkedItem = subResults[resultIndex];
											CategoryItem _category = (CategoryItem)linkedItem.Tag.EnsureNotNull();
											// A click on a copy calls the caller's toggle handler
											// and then mirrors the new state onto the hidden
											// original. When the state changed and the category
											// has a color, the original's check image is redrawn;
											// macOS also gets a double-size image. The old image
											// list is disposed only after the new one is set.
											CategoryToolStripMenuItem item = CreateCategoryMenuItem(_category, linkedItem.CheckState, delegate(object? s, CategoryMenuItemClickedEventArgs? e)
											{
												toggleCategoryClickedHandler(s, e);
												if (e != null)
												{
													CategoryMenuItemClickedEventArgs categoryMenuItemClickedEventArgs = e;
													if (linkedItem.CheckState != categoryMenuItemClickedEventArgs.NewCheckState)
													{
														if (_category.TryGetDrawingColor(out var color))
														{
															ImageList imageList = linkedItem.ImageList;
															ImageList newImageList = new ImageList();
															Size customSize = scaleFactor.Scale(ColorPreset.ColorPresetSize);
															newImageList.AddImageCustomSize(GetCheckBoxImage(color, customSize, categoryMenuItemClickedEventArgs.NewCheckState), customSize);
															if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
															{
																newImageList.AddImageCustomSize(GetCheckBoxImage(color, customSize.Mul(2), categoryMenuItemClickedEventArgs.NewCheckState), customSize.Mul(2));
															}
															linkedItem.ImageList = newImageList;
															imageList?.Dispose();
														}
														linkedItem.CheckState = categoryMenuItemClickedEventArgs.NewCheckState;
													}
												}
											}, scaleFactor, showShortcut);
											item.TempSearchResult = true;
											currentParent.Items.Insert(itemIndex, item);
											separatorShown = false;
										}
									}
								}
							}
							// The submenu stays visible only when it has matches that were not all
							// copied upward. If every match was collected, found is false and the
							// submenu is hidden.
							if (found)
							{
								result = true;
								moreAccountCategoriesToolStripItem.Available = true;
								separatorShown = false;
							}
							else
							{
								moreAccountCategoriesToolStripItem.Available = false;
							}
							continue;
						}
						if (items[i] is ToolStripSeparator toolStripSeparator)
						{
							// A separator is hidden when one is already shown with no visible item
							// since, which collapses runs of separators left by hidden groups into
							// one.
							if (separatorShown)
							{
								toolStripSeparator.Available = false;
								continue;
							}
							toolStripSeparator.Available = true;
							separatorShown = true;
						}
					}
				}
				(items[0] as ToolStripItem)?.GetCurrentParent()?.ResumeLayout();
			}
			return (result, collected);
		}
	}

	/// <summary>
	/// Reads only top-level ToolStripMenuItem entries of the collection, not submenu contents. Both
	/// Checked and Indeterminate entries count, and entries whose Tag is not a CategoryItem are
	/// dropped.
	/// </summary>
	public static CategoryItem[] GetCheckedCategories(ToolStripItemCollection menuItems)
	{
		return (from i in menuItems.OfType<ToolStripMenuItem>()
			where i.CheckState == CheckState.Checked || i.CheckState == CheckState.Indeterminate
			select i.Tag).OfType<CategoryItem>().ToArray();
	}
}
