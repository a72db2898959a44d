// Members of .NET 5 and later that the files call and .NET Framework 4.8 lacks, as C# 14 extension blocks,
// so that the callers' lines stay as they were written.
namespace MailClient;

internal static class Polyfills
{
}
