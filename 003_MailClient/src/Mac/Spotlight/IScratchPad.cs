namespace MailClient.Mac.Spotlight;

/// <summary>The store of the indexing work left to do.</summary>
public interface IScratchPad : IDisposable
{
}
