/*
 * Holds the license state: active flags, subscription dates and the restrictions in force.
 * GetDefaultLicense builds an active license without a subscription, and both date fields are set
 * to the current local time. The restriction set applied without a subscription is kept in
 * NonSubscriptionRestrictions. That property returns a freshly built list on each read, so callers
 * can change their list or its restriction objects without affecting other licenses.
 */
using MailClient.Licensing.Restrictions;
using System;
using System.Collections.Generic;

namespace MailClient.Licensing.MicrosoftStore
{
  public class LicenseInfo
  {
    public List<Restriction> Restrictions { get; set; } = new List<Restriction>();

    public bool IsActive { get; set; }

    public bool IsSubscriptionActive { get; set; }

    public DateTime LostSubscription { get; set; }

    /// <summary>
    /// Null means no free-version confirmation has been recorded, which is also its value in the
    /// default license.
    /// </summary>
    public DateTime? ConfirmedFreeVersion { get; set; }

    public DateTime BoxLastShown { get; set; }

    public static List<Restriction> NonSubscriptionRestrictions
    {
      get
      {
        // The fixed values here (account count 2, translation hard limit 1000 with license limit
        // 0, Gmail reclassification limit 1000, and a chat host pattern matching any host) are all
        // tagged with RestrictionSource.License where a source is set.
        return new List<Restriction>()
        {
          new AccountCountRestriction(RestrictionSource.License, 2),
          new TranslationServiceRestriction()
          {
            HardLimit = 1000,
            LicenseLimit = 0,
            Source = RestrictionSource.License
          },
          new FeatureRestriction()
          {
            AttachmentView = string.Empty,
            Notes = string.Empty,
            Snooze = string.Empty,
            WatchForReply = string.Empty,
            SendLater = string.Empty,
            MassMail = string.Empty,
            MailTracking = string.Empty,
            UndoSend = string.Empty,
            QuickNote = string.Empty,
            ThreadView = string.Empty,
            QuickActions = string.Empty,
            AI = string.Empty,
            ProfileManager = string.Empty,
            SignatureLibrary = string.Empty,
            QuickTextLibrary = string.Empty
          },
          new ChatRestriction()
          {
            AllowedHostRegExp = ".*",
            Slack = string.Empty,
            MSTeams = string.Empty,
            RocketChat = string.Empty
          },
          new ClassificationRestriction()
          {
            GmailReclassification = string.Empty,
            GmailReclassificationLimit = 1000
          }
        };
      }
    }

    /// <summary>
    /// Each call returns a new instance that carries its own copy of NonSubscriptionRestrictions.
    /// </summary>
    public static LicenseInfo GetDefaultLicense()
    {
      return new LicenseInfo()
      {
        IsActive = true,
        IsSubscriptionActive = false,
        Restrictions = LicenseInfo.NonSubscriptionRestrictions,
        LostSubscription = DateTime.Now,
        ConfirmedFreeVersion = new DateTime?(),
        BoxLastShown = DateTime.Now
      };
    }
  }
}
