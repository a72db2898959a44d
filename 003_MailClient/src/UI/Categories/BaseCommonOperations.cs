using System.Linq;
using MailClient.Accounts;
using MailClient.Categories;
using MailClient.Storage.Application;

namespace MailClient.UI.Categories;

/// <summary>
/// The category logic shared by the views: setting and removing categories on items, and the
/// lists of categories that menus offer. A platform binds it to its services and its way of
/// showing errors.
/// </summary>
public abstract class BaseCommonOperations
{
	/// <summary>
	/// Filters for the offered categories.
	/// </summary>
	public enum TagFilter
	{
		None,
	}

	/// <summary>
	/// The categories a menu offers, in groups: those set on the items, those of the current
	/// accounts, those of other accounts and the global ones.
	/// </summary>
	public class UICategories : IEnumerable<UICategory>
	{
		public List<UICategory> CheckedCategories { get; } = new();

		public List<(IAccount Account, List<UICategory> Categories)> ManagerAccountsCategories { get; } = new();

		public List<UICategory> OtherCategories { get; } = new();

		public List<UICategory> GlobalCategories { get; } = new();

		public IEnumerator<UICategory> GetEnumerator()
		{
			return CheckedCategories
				.Concat(ManagerAccountsCategories.SelectMany(a => a.Categories))
				.Concat(OtherCategories)
				.Concat(GlobalCategories)
				.GetEnumerator();
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
	}

	private readonly ILongOperationService longOperationService;

	private readonly CategoryManager categoryManager;

	private readonly AccountManager accountManager;

	protected BaseCommonOperations(ILongOperationService longOperationService, CategoryManager categoryManager, AccountManager accountManager)
	{
		this.longOperationService = longOperationService;
		this.categoryManager = categoryManager;
		this.accountManager = accountManager;
	}

	/// <summary>Title of the progress dialog while categories are set.</summary>
	protected abstract string TaggingItemsOperationText { get; }

	/// <summary>Shows a failure to the user.</summary>
	protected abstract void ShowError(string message);

	public void AddCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
	{
		AddCategories(items, new[] { category });
	}

	public void AddCategories(IEnumerable<ICategorizableItem> items, IEnumerable<CategoryItem> categories)
	{
		var names = categories.Select(c => c.Name).ToList();
		Change(items, set => set.UnionWith(names));
	}

	public void SetCategories(IEnumerable<ICategorizableItem> items, IEnumerable<string> categoryNames)
	{
		var names = categoryNames.ToList();
		Change(items, set =>
		{
			set.Clear();
			set.UnionWith(names);
		});
	}

	public void RemoveCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
	{
		RemoveCategories(items, new[] { category });
	}

	public void RemoveCategories(IEnumerable<ICategorizableItem> items, IEnumerable<CategoryItem> categories)
	{
		var names = categories.Select(c => c.Name).ToList();
		Change(items, set => set.ExceptWith(names));
	}

	/// <summary>
	/// Removes the category from the items when all of them have it, and adds it to all of them
	/// otherwise.
	/// </summary>
	public void ToggleCategory(IEnumerable<ICategorizableItem> items, CategoryItem category)
	{
		var list = items.ToList();
		if (list.Count > 0 && list.All(i => i.CategoryNames.Contains(category.Name)))
			RemoveCategories(list, new[] { category });
		else
			AddCategories(list, new[] { category });
	}

	/// <summary>
	/// Changes the category names of every item and saves the stored ones; failures are shown.
	/// </summary>
	private void Change(IEnumerable<ICategorizableItem> items, Action<ISet<string>> change)
	{
		var list = items.Where(i => i != null).ToList();
		if (list.Count == 0)
			return;
		try
		{
			longOperationService.InitOperation(TaggingItemsOperationText, () =>
			{
				foreach (var item in list)
				{
					change(item.CategoryNames);
					if (item is StoredItem stored)
						stored.Save();
				}
			});
		}
		catch (Exception ex)
		{
			ShowError((ex.InnerException ?? ex).Message);
		}
	}

	/// <summary>
	/// The categories set on the item, from the known categories; categories of the system are
	/// left out unless <paramref name="showHidden"/>.
	/// </summary>
	public IReadOnlyList<CategoryItem> GetCategories(ICategorizableItem item, bool showHidden = false)
	{
		if (item == null || item.CategoryNames.Count == 0)
			return Array.Empty<CategoryItem>();
		return categoryManager.GetInstanceList()
			.Where(c => item.CategoryNames.Contains(c.Name) && (showHidden || !c.IsSystemCategory))
			.ToList();
	}

	/// <summary>
	/// The categories to show for the item in a view. System categories are left out in views of
	/// sent or draft items when <paramref name="excludeSentOrDraft"/> and everywhere when
	/// <paramref name="hideImportant"/>.
	/// </summary>
	public IReadOnlyList<CategoryItem> GetDisplayCategories(ICategorizableItem item, IViewProvider viewProvider, bool excludeSentOrDraft = true, bool hideImportant = false)
	{
		bool sentOrDraft = excludeSentOrDraft && viewProvider is Folder folder
			&& folder.SpecialType is SpecialFolderType.Sent or SpecialFolderType.SentItems or SpecialFolderType.Drafts;
		return GetCategories(item, true)
			.Where(c => !c.IsSystemCategory || (!hideImportant && !sentOrDraft))
			.ToList();
	}

	/// <summary>
	/// The names of the categories shown for the item, separated by commas.
	/// </summary>
	public string GetCategoryDisplayNames(ICategorizableItem item, IViewProvider viewProvider)
	{
		return string.Join(", ", GetDisplayCategories(item, viewProvider).Select(c => c.DisplayName));
	}

	/// <summary>
	/// The shown name of a category given by its stored name.
	/// </summary>
	public string LocalizeCategoryName(string categoryName)
	{
		if (string.IsNullOrEmpty(categoryName))
			return categoryName;
		var category = categoryManager.GetInstanceList().FirstOrDefault(c => string.Equals(c.Name, categoryName, StringComparison.OrdinalIgnoreCase));
		return category?.DisplayName ?? categoryName;
	}

	/// <summary>
	/// A list of category names (as a comma-separated text) with every name localized; other
	/// values are returned as they are.
	/// </summary>
	public IComparable LocalizeCategories(IComparable idListObject)
	{
		if (idListObject is not string text || text.Length == 0)
			return idListObject;
		return string.Join(", ", text.Split(',').Select(n => LocalizeCategoryName(n.Trim())).Where(n => n.Length > 0));
	}

	public UICategories GetUICategories(ItemType parentType, IEnumerable<string> selected, IEnumerable<IAccount> accounts, TagFilter filter = TagFilter.None)
	{
		var names = new HashSet<string>(selected ?? Enumerable.Empty<string>(), StringComparer.OrdinalIgnoreCase);
		return Build(parentType, c => names.Contains(c.Name) ? UICheckState.Checked : UICheckState.Unchecked, accounts);
	}

	public UICategories GetUICategories(ItemType parentType, IEnumerable<ICategorizableItem> items, IEnumerable<IAccount> accounts, TagFilter filter = TagFilter.None)
	{
		var list = (items ?? Enumerable.Empty<ICategorizableItem>()).Where(i => i != null).ToList();
		return Build(parentType, c =>
		{
			int count = list.Count(i => i.CategoryNames.Contains(c.Name));
			return count == 0 ? UICheckState.Unchecked : count == list.Count ? UICheckState.Checked : UICheckState.Indeterminate;
		}, accounts);
	}

	public UICategories GetUICategories(ItemType parentType, IEnumerable<UICategory> items, IEnumerable<IAccount> accounts, TagFilter filter = TagFilter.None)
	{
		var states = (items ?? Enumerable.Empty<UICategory>()).ToDictionary(c => c.Category.Name, c => c.CheckState, StringComparer.OrdinalIgnoreCase);
		return Build(parentType, c => states.TryGetValue(c.Name, out var state) ? state : UICheckState.Unchecked, accounts);
	}

	/// <summary>
	/// Sorts the categories for <paramref name="parentType"/> into the groups: set (checked or on
	/// some items), global, of one of <paramref name="accounts"/>, of another account.
	/// </summary>
	private UICategories Build(ItemType parentType, Func<CategoryItem, UICheckState> stateOf, IEnumerable<IAccount> accounts)
	{
		var result = new UICategories();
		var accountList = (accounts ?? Enumerable.Empty<IAccount>()).Where(a => a != null).Distinct().ToList();
		foreach (var category in categoryManager.GetInstanceList())
		{
			if (category.IsSystemCategory || (parentType != ItemType.None && (category.ParentTypes & parentType) == 0))
				continue;

			var state = stateOf(category);
			var uiCategory = new UICategory(category, state);
			if (state != UICheckState.Unchecked)
			{
				result.CheckedCategories.Add(uiCategory);
			}
			else if (category.Account == null || category.Account is IAccountManagerAsAccountWithCategoriesManagement)
			{
				result.GlobalCategories.Add(uiCategory);
			}
			else if (category.Account is IAccount account && accountList.Contains(account))
			{
				int index = result.ManagerAccountsCategories.FindIndex(a => a.Account == account);
				if (index < 0)
				{
					result.ManagerAccountsCategories.Add((account, new List<UICategory>()));
					index = result.ManagerAccountsCategories.Count - 1;
				}
				result.ManagerAccountsCategories[index].Categories.Add(uiCategory);
			}
			else
			{
				result.OtherCategories.Add(uiCategory);
			}
		}
		return result;
	}
	#region Helpers of the item lists

	/// <summary>The characters that separate categories where they are written in one line.</summary>
	private static readonly char[] CategorySeparators = { ',', ';' };

	/// <summary>
	/// True when the text can name a category: not empty or blank, not longer than 255
	/// characters, and without the characters that separate categories (',' and ';').
	/// </summary>
	public static bool IsValidCategoryName(string name)
		=> !string.IsNullOrWhiteSpace(name) && name.Length <= 255 && name.IndexOfAny(CategorySeparators) < 0 && name.Trim().Length == name.Length;

	/// <summary>True when the contact has an e-mail address.</summary>
	public static bool HasMailAddress(MailClient.Storage.Application.Contact.ContactItem contact)
		=> contact != null && contact.Emails.Any(e => e?.Email != null && !string.IsNullOrEmpty(e.Email.Address));

	/// <summary>True when the contact is a chat contact (it has a chat identity and no e-mail address).</summary>
	public static bool IsIMContact(MailClient.Storage.Application.Contact.ContactItem contact)
		=> contact != null && contact.InstantMessengers.Count > 0 && !HasMailAddress(contact);

	/// <summary>The line shown under a contact's name in lists: its address, phone and company, as it has them.</summary>
	public static string GetContactDetailString(MailClient.Storage.Application.Contact.ContactItem contact)
	{
		if (contact == null)
			return string.Empty;
		var parts = new List<string>();
		if (!string.IsNullOrEmpty(contact.PrimaryEmailAddress))
			parts.Add(contact.PrimaryEmailAddress);
		var phone = contact.Telephones.FirstOrDefault(t => !string.IsNullOrEmpty(t?.Telephone));
		if (phone != null)
			parts.Add(string.IsNullOrEmpty(phone.DisplayAs) ? phone.Telephone : phone.DisplayAs);
		if (!string.IsNullOrEmpty(contact.Organization))
			parts.Add(contact.Organization);
		if (parts.Count == 0 && contact.PrimaryIM != null)
			parts.Add(contact.PrimaryIM.DisplayName);
		return string.Join(", ", parts);
	}

	/// <summary>An attachment (a file named and typed as given) whose content is read from the stream.</summary>
	public static MailClient.Mail.Attachment CreateAttachmentFromStream(System.IO.Stream stream, string fileName, string mediaType)
	{
		var part = new MailClient.Mail.MailComposer.MimePart(stream)
		{
			MediaType = string.IsNullOrEmpty(mediaType) ? "application/octet-stream" : mediaType,
			Name = fileName,
			ContentDisposition = new MailClient.Mail.ContentDisposition(MailClient.Mail.ContentDisposition.Attachment) { FileName = fileName },
		};
		return new MailClient.Mail.MimePartAttachment(part);
	}

	#endregion
}
