// Stand-in for Apple's Security framework (the macOS host that these machines lack).
namespace Security;

public class SecCertificate
{
}
