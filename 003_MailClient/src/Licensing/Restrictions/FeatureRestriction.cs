/*
 * Holds the features a restriction turns off as one flags value, exposed for XML as one string
 * property per feature. Each string is null when its feature is free, so XmlSerializer omits it,
 * and empty when restricted. Deserializing any element for a feature adds that feature's flag. The
 * setters can only add flags, so after construction the set only grows.
 */
using System;
using System.Xml.Serialization;

namespace MailClient.Licensing.Restrictions
{
	public class FeatureRestriction : Restriction
	{
		/// <summary>
		/// Single-bit values from 2 upward. AttachmentView | Notes is 6, and HasFlag(None) is
		/// always true because None is 0.
		/// </summary>
		[Flags]
		public enum RestrictedFeature : long
		{
			None = 0,
			AttachmentView = 2,
			Notes = 4,
			Snooze = 8,
			WatchForReply = 16,
			SendLater = 32,
			MassMail = 64,
			MailTracking = 128,
			UndoSend = 256,
			QuickNote = 512,
			ThreadView = 1024,
			QuickActions = 2048,
			AI = 4096,
			GmailReclassification = 8192,
			ProfileManager = 16384,
			SignatureLibrary = 32768,
			QuickTextLibrary = 65536
		}

		/// <summary>
		/// Not serialized itself; the string properties below are its XML form. The setter is
		/// private, so outside code changes the set only through those properties.
		/// </summary>
		[XmlIgnore]
		public RestrictedFeature AllRestrictedFeatures { get; private set; }

		/// <summary>
		/// The getter returns null when the feature is unrestricted and empty when it is
		/// restricted. The setter ignores the value and adds the flag, so even an empty element
		/// restricts the feature. Every property below works the same way for its own flag.
		/// </summary>
		public string AttachmentView
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.AttachmentView))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.AttachmentView;
			}
		}

		public string Notes
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.Notes))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.Notes;
			}
		}

		public string Snooze
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.Snooze))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.Snooze;
			}
		}

		public string WatchForReply
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.WatchForReply))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.WatchForReply;
			}
		}

		public string SendLater
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.SendLater))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.SendLater;
			}
		}

		public string MassMail
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.MassMail))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.MassMail;
			}
		}

		public string MailTracking
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.MailTracking))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.MailTracking;
			}
		}

		public string UndoSend
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.UndoSend))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.UndoSend;
			}
		}

		public string QuickNote
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.QuickNote))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.QuickNote;
			}
		}

		public string ThreadView
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.ThreadView))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.ThreadView;
			}
		}

		public string QuickActions
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.QuickActions))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.QuickActions;
			}
		}

		public string AI
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.AI))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.AI;
			}
		}

		public string ProfileManager
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.ProfileManager))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.ProfileManager;
			}
		}

		public string SignatureLibrary
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.SignatureLibrary))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.SignatureLibrary;
			}
		}

		public string QuickTextLibrary
		{
			get
			{
				if (!AllRestrictedFeatures.HasFlag(RestrictedFeature.QuickTextLibrary))
				{
					return null;
				}
				return string.Empty;
			}
			set
			{
				AllRestrictedFeatures |= RestrictedFeature.QuickTextLibrary;
			}
		}

		/// <summary>
		/// Starts with nothing restricted; XML elements then add flags one at a time.
		/// </summary>
		public FeatureRestriction()
		{
			AllRestrictedFeatures = (RestrictedFeature)0L;
		}
	}
}
