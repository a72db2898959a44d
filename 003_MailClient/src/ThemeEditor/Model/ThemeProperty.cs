/*
 * Binds a reflected property to the object that owns it so the theme editor can read and write
 * that value; Tag and Visible hold editor state.
 */
using System.Reflection;

namespace MailClient.ThemeEditor.Model
{
	public class ThemeProperty
	{
		#region Private Fields

		private PropertyInfo property;

		#endregion Private Fields

		#region Public Properties

		public string Name => this.property.Name;

		public object ParentObject { get; }

		public object Tag { get; set; }

		public object Value
		{
			// Reads through reflection on each access, so it always shows the parent object's
			// current value.
			get => this.property.GetValue(this.ParentObject);

			set => this.property.SetValue(this.ParentObject, value);
		}

		public PropertyInfo Property
		{
			get => property;
		}

		public bool Visible { get; set; } = true;
		#endregion Public Properties

		#region Public Constructors

		public ThemeProperty(PropertyInfo propInfo, object parentObject)
		{
			this.property = propInfo;
			this.ParentObject = parentObject;
		}

		#endregion Public Constructors
	}
}
