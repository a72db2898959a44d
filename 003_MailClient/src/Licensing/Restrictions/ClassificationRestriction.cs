/*
 * Records which classification actions are switched off. Each switch is kept as a string that is
 * empty when on and null when off, so XmlSerializer writes an element only for a disabled action.
 */
using System.Xml.Serialization;

namespace MailClient.Licensing.Restrictions
{
	public class ClassificationRestriction : Restriction
	{
		/// <summary>
		/// Bool view of Classification: true whenever the string is present, even if empty; setting
		/// false makes it null. The two properties below follow the same pattern.
		/// </summary>
		[XmlIgnore]
		public bool ClassificationDisabled
		{
			get
			{
				return Classification != null;
			}
			set
			{
				Classification = (value ? string.Empty : null);
			}
		}

		[XmlIgnore]
		public bool ReclassificationDisabled
		{
			get
			{
				return Reclassification != null;
			}
			set
			{
				Reclassification = (value ? string.Empty : null);
			}
		}

		[XmlIgnore]
		public bool GmailReclassificationDisabled
		{
			get
			{
				return GmailReclassification != null;
			}
			set
			{
				GmailReclassification = (value ? string.Empty : null);
			}
		}

		public string Classification { get; set; }

		public string Reclassification { get; set; }

		public string GmailReclassification { get; set; }

		public int GmailReclassificationLimit { get; set; }

		[XmlIgnore]
		public const int DefaultGmailReclassificationLimit = 1000;
	}
}
