/*
 * Models one node of the color group tree: a Type segment, a parent link and a child list created
 * on first read. FullPath joins the parent's path and Type with '/', drops the slash when there is
 * no parent or the parent's path is empty, and caches the result until ParentGroup is set again.
 */
using System.Collections.Generic;
using System.Linq;

namespace MailClient.ThemeEditor.Model
{
	public class ColorGroup
	{
		public static readonly ColorGroup Global = new ColorGroup("global");

		private ICollection<ColorGroup> subgroups;
		private string fullPath;
		private ColorGroup parentGroup;

		public ICollection<ColorGroup> SubGroups => subgroups ?? (subgroups = new List<ColorGroup>());

		public bool HasSubGroups => SubGroups != null && SubGroups.Any();

		public string FullPath => fullPath ?? (fullPath = ParentGroup == null || ParentGroup.FullPath.IsNullOrEmpty()
			? Type
			: $"{ParentGroup.FullPath}/{Type}");

		public string Type { get; }

		public ColorGroup ParentGroup
		{
			get => parentGroup;
			internal set
			{
				parentGroup = value;
				fullPath = null;
			}
		}

		/// <summary>
		/// Passes a null array, so the child list stays unset until SubGroups first creates it.
		/// </summary>
		public ColorGroup(string type) : this(type, null)
		{
		}

		public ColorGroup(string type, params ColorGroup[] subgroups)
		{
			Type = type;

			this.subgroups = subgroups;

			if (subgroups != null)
			{
				foreach (var subgroup in subgroups)
				{
					subgroup.ParentGroup = this;
				}
			}
		}
	}
}
