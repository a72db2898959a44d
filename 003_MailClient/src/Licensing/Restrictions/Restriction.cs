/*
 * Base for license restrictions, recording where each restriction came from.
 */
namespace MailClient.Licensing.Restrictions
{
  public abstract class Restriction
  {
    protected RestrictionSource source;

    public RestrictionSource Source
    {
      get => this.source;
      set => this.source = value;
    }

    public Restriction()
    {
    }

    public Restriction(RestrictionSource source) => this.source = source;
  }
}
