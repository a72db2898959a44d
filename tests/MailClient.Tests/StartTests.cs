using Xunit;

namespace MailClientTests;

/// <summary>The one-shot starts of Program.Main that end without a window.</summary>
public class StartTests
{
    [Fact]
    public void ProfileAndGcDumpStartsRefuseMissingArguments()
    {
        Assert.Equal(1, MailClient.Program.Main(new[] { "/profile", "12" }));
        Assert.Equal(1, MailClient.Program.Main(new[] { "/gcdump" }));
    }
}
