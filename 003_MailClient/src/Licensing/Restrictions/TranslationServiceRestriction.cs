/*
 * Limits translation usage. Both limits start at int.MaxValue and the counter starts at zero.
 */
namespace MailClient.Licensing.Restrictions
{
  public class TranslationServiceRestriction : Restriction
  {
    private int licenseLimit;
    private int hardLimit;
    private int usageCounter;

    public int LicenseLimit
    {
      get => this.licenseLimit;
      set => this.licenseLimit = value;
    }

    public int HardLimit
    {
      get => this.hardLimit;
      set => this.hardLimit = value;
    }

    public TranslationServiceRestriction()
    {
      this.licenseLimit = int.MaxValue;
      this.hardLimit = int.MaxValue;
      this.usageCounter = 0;
    }

    /// <summary>
    /// Adds one per call with no bound check, so the caller compares the count against the limits.
    /// </summary>
    public void LogTranslationUsage() => ++this.usageCounter;

    public int UsageCounter
    {
      get => this.usageCounter;
      set => this.usageCounter = value;
    }
  }
}
