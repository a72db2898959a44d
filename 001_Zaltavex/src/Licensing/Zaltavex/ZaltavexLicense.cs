namespace Licensing.Zaltavex;

using System.Xml;

/// <summary>
/// Represents a parsed ZaltaVex license, which can be read and understood by client software
/// </summary>
public class ZaltavexLicense
{
    /// <summary>
    /// Contains the full, XML license as it was returned by the Licensing API
    /// </summary>
    public string LicenseXml { get; private set; }
    
    /// <summary>
    /// Hardware ID (UID) used to activate/deactivate the license
    /// </summary>
    public string HwGuid { get; private set; }
    
    /// <summary>
    /// The specific product id of the license, which determines the product code, e.g. DESKTOP
    /// </summary>
    public string ProductId { get; private set; }
    
    /// <summary>
    /// Indicates the version that has been licensed.
    /// </summary>
    public string ServerVersion { get; private set; }
    
    /// <summary>
    /// Email that was used during the activation of the license
    /// </summary>
    public string CustomerEmail { get; private set; }
    
    /// <summary>
    /// Secret token required for actions made on the license under this email address
    /// </summary>
    public string Secret { get; private set; }
    
    /// <summary>
    /// If state=evaluation, then this is the date when the trial license expires and stops running.
    /// </summary>
    public DateTime? ExpiresOn { get; private set; }
    
    /// <summary>
    /// Version update as the license expires, so customers can continue using the current version.
    /// </summary>
    public DateTime? UpdateExpiresOn { get; private set; }
    
    /// <summary>
    /// Represents the state of the license, e.g. evaluation, activated, deactivated
    /// </summary>
    public string State { get; private set; }
    
    /// <summary>
    /// The ID of the purchase that was used to activate the license - this is the same ID
    /// that would've been communicated to the customer by zaltaVex after purchase
    /// </summary>
    public string PurchaseId { get; private set; }
    
    private ZaltavexLicense() { }
    
    /// <summary>
    /// Parses the provided the XML from the Licensing API into a ZaltavexLicense instance
    /// </summary>
    /// <param name="licenseXml">Licensing XML</param>
    /// <returns></returns>
    /// <exception cref="ZaltavexLicensingException"></exception>
    public static ZaltavexLicense ParseFromXml(string licenseXml)
    {
        var document = new XmlDocument();
        var nsmgr = new XmlNamespaceManager(document.NameTable);
        nsmgr.AddNamespace("ic", "zaltavex:license:client");
        document.Load(new StringReader(licenseXml));
        
        var license = new ZaltavexLicense { LicenseXml = licenseXml };
        license.HwGuid = document.SelectSingleNode("ic:license/ic:header/ic:uid", nsmgr)?.InnerText ?? throw new ZaltavexLicensingException("uid not found in XML");
        license.Secret = document.SelectSingleNode("ic:license/ic:header/ic:secret", nsmgr)?.InnerText ?? throw new ZaltavexLicensingException("Secret not found in XML");
        license.CustomerEmail = document.SelectSingleNode("ic:license/ic:header/ic:customeremail", nsmgr)?.InnerText ?? throw new ZaltavexLicensingException("CustomerEmail not found in XML");
        license.PurchaseId = document.SelectSingleNode("ic:license/ic:header/ic:purchaseid", nsmgr)?.InnerText ?? throw new ZaltavexLicensingException("PurchaseId not found in XML");

        license.State = document.SelectSingleNode("/licenseinfo/state", nsmgr)?.InnerText;
        license.ServerVersion = LoadVersion(document, nsmgr);
        license.ProductId = LoadProductId(document, nsmgr);
        license.ExpiresOn = LoadDate(document, nsmgr, "/ic:license/ic:header/ic:expireson");
        license.UpdateExpiresOn = LoadDate(document, nsmgr, "/ic:license/ic:header/ic:updateexpireson");
        
        return license;
    }
    
    /// <summary>
    /// A string representation of the expiration date
    /// </summary>
    public string ExpirationDate
    {
        get
        {
            if (State == "evaluation")
            {
                return ExpiresOn?.Date.ToShortDateString() ?? "";
            }
            
            if (ExpiresOn != null)
            {
                return ExpiresOn.Value.ToShortDateString();
            }
            
            if (UpdateExpiresOn != null)
            {
                return UpdateExpiresOn.Value.ToShortDateString();
            }
            
            return "9999/01/01";
        }
    }
    
    public ZaltavexLicense(string licenseXml)
    {
        LicenseXml = licenseXml;
    }

    private static string LoadProductId(XmlNode xml, XmlNamespaceManager ns)
    {
        var node = xml.SelectSingleNode("//ic:license/ic:group/ic:item[ic:productcode=\"DESKTOP\"]", ns);
        if (node == null)
        {
            throw new ZaltavexLicensingException("productcode not found in XML");
        }
        
        return node.SelectSingleNode("ic:productid", ns)?.InnerText;
    }
    
    private static string LoadVersion(XmlNode xml, XmlNamespaceManager ns)
    {
        var node = xml.SelectSingleNode("/licenseinfo/version", ns);
        if (node == null)
        {
            return string.Empty;
        }
        
        var textVersion = node.InnerText;
        var braceIndex = textVersion.IndexOf('(');
        if (braceIndex != -1)
        {
            textVersion = textVersion.AsSpan(0, braceIndex).Trim().ToString();
        }
        
        return textVersion;
    }
    
    private static DateTime? LoadDate(XmlNode xml, XmlNamespaceManager ns, string xpath)
    {
        var node = xml.SelectSingleNode(xpath, ns);
        var text = node?.InnerText;
        if (text == null)
        {
            return null;
        }
        
        return DateTime.Parse(text);
    }
    
    public bool IsExpired()
    {
        var endDate = ExpiresOn ?? UpdateExpiresOn ?? DateTime.MinValue;
        return DateTime.UtcNow >= endDate;
    }     
}
