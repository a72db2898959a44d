/*
 * Abstract base for what the message detail view displays. Subclasses supply Mail and the display
 * type, while this class holds loading, language and translation state, with default no-op
 * handling for the read and recent flags. Equality and hash code both rest on Mail, so two infos
 * of the same runtime type that wrap equal mails count as equal.
 */
using MailClient.Mail;
using System;
using System.Collections.Generic;

namespace MailClient.UI.Controls.ControlMessageDetail;

  public abstract class MessageDisplayInfo : IMailInfo
  {
    public abstract IMail? Mail { get; }
    public abstract MessageDisplayInfoType MessageDisplayInfoType { get; }

    protected bool isLoaded = false;
    protected string detectedLanguage = string.Empty;

    public string DetectedLanguage
    {
        get => this.detectedLanguage;
        set => this.detectedLanguage = value;
    }

    public string TranslationTargetLanguage { get; set; } = string.Empty;
    public bool IsTranslated { get; set; } = false;

    public bool IsLoaded
    {
        get => this.isLoaded;
        set => this.isLoaded = value;
    }

    public bool CloudAttachmentsLoaded { get; set; } = false;
    /// <summary>
    /// The null-forgiving operator assumes the subclass supplies a mail; MailDisplayInfo overrides
    /// this to read its original mail instead.
    /// </summary>
    public virtual IMailEnvelope? MailEnvelope => this.Mail!.Envelope;
    public ControlMessageDetail Owner { get; protected set; }
    public virtual MailView? View { get; protected set;  }
    public virtual bool IsUnread => false;
    public virtual bool IsRecent => false;
    public virtual void MarkAsRead()
    {
    }
    public virtual void RemoveRecentFlag()
    {
    }
    /// <summary>
    /// Instances of different runtime types never compare equal, even when they wrap the same mail.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj is null)
        {
            return false;
        }
        else if (ReferenceEquals(this, obj))
        {
            return true;
        }
        else if (this.GetType() != obj.GetType())
        {
            return false;
        }
        else
        {
            var item = (MessageDisplayInfo)obj;
            return this.Mail!.Equals(item.Mail);
        }
    }

    public override int GetHashCode()
    {
        return 1110429310 + EqualityComparer<IMail>.Default.GetHashCode(this.Mail);
    }
  }
