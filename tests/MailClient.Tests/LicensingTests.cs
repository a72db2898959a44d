/*
 * Parses license XML built from one template. It checks that an expiry in the past reads as
 * expired and that a header without a uid is refused.
 */
using Licensing.Zaltavex;
using Xunit;

namespace MailClientTests;

public class LicensingTests
{
    /// <summary>
    /// {0} takes the header's child elements; the group always names product id P1.
    /// </summary>
    private const string Header = "<ic:license xmlns:ic=\"zaltavex:license:client\"><ic:header>{0}</ic:header>"
        + "<ic:group><ic:item><ic:productcode>DESKTOP</ic:productcode><ic:productid>P1</ic:productid></ic:item></ic:group></ic:license>";

    [Fact]
    public void ParsedLicenseWithPastExpiryIsExpired()
    {
        var xml = string.Format(Header, "<ic:uid>u</ic:uid><ic:secret>s</ic:secret><ic:customeremail>a@b.c</ic:customeremail>"
            + "<ic:purchaseid>p</ic:purchaseid><ic:expireson>2020-01-01</ic:expireson>");
        var license = ZaltavexLicense.ParseFromXml(xml);
        Assert.Equal("P1", license.ProductId);
        Assert.True(license.IsExpired());
    }

    [Fact]
    public void LicenseWithoutUidIsRefused()
    {
        // Only a secret is given, so parsing must throw.
        var xml = string.Format(Header, "<ic:secret>s</ic:secret>");
        Assert.Throws<ZaltavexLicensingException>(() => ZaltavexLicense.ParseFromXml(xml));
    }
}
