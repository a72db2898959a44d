using System.Linq;
using System.Net.Http.Headers;
using System.Security.Cryptography;
using System.Web;
using System.Xml.Linq;

namespace Licensing.Zaltavex;

/// <summary>
/// Client that allows applications to communicate with the zaltaVex Licensing API.
/// </summary>
public class ZaltavexLicensingClient
{
    /// <summary>
    /// URL of the ZaltaVex license management API 
    /// </summary>
    public const string ZALTAVEX_BASE_URL = "https://license-server.example/license-api/client-licenses";
    private const string HASH_HEADER = "X-Content-Hash";
    private const string SECRET_HEADER = "X-Content-Secret";

    private readonly HttpClient httpClient;
    private readonly RSACryptoServiceProvider rsa;

    /// <summary>
    /// URL of the Licensing API, the client will communicate with this by default. Can be changed.
    /// </summary>
    public string BaseUrl { get; set; }
    
    private ICollection<string> _proxyUrls;
    /// <summary>
    /// URLs of proxies to use if the main host cannot be acccessed, i.e. in case of a network failure
    /// </summary>
    public ICollection<string> ProxyUrls { get => _proxyUrls;
        set
        {
             if (value == null)
             {
                 RetryWithProxy = false;
             }

             else
             {
                 foreach (var uri in value)
                 {
                     if (!Uri.IsWellFormedUriString(uri, UriKind.Absolute))
                     {
                         throw new ArgumentException("Invalid Proxy URL \"$"+ uri + "\" in ProxyUrls");
                     }
                 }
                 
                 _proxyUrls = value;
                 RetryWithProxy = value.Count > 0;
             }
        }
    }

    /// <summary>
    /// Determines whether network failures will cause the client to retry the request with a proxy or not
    /// </summary>
    public bool RetryWithProxy { get; set; }

    /// <summary>
    /// Creates a new Zaltavex Licensing client with the given HTTP client and public key
    /// </summary>
    /// <param name="httpClient">HTTP client instance to use</param>
    /// <param name="publicKeyXmlString">Public RSA key of zaltavex in XML string format</param>
    /// <param name="baseUrl">Base URL of the Licensing API (Licensing API URL is used if null is provided)</param>
    /// <param name="proxyUrls">Urls of proxies to use in case of a network error (no proxying if null is provided)</param>
    public ZaltavexLicensingClient(HttpClient httpClient, string publicKeyXmlString, string? baseUrl = null, ICollection<string>? proxyUrls = null)
    {
        this.httpClient = httpClient ?? throw new ArgumentNullException(nameof(httpClient));
        this.httpClient.Timeout = TimeSpan.FromSeconds(30);
        BaseUrl = baseUrl ?? ZALTAVEX_BASE_URL;
        ProxyUrls = proxyUrls;
        
        rsa = new RSACryptoServiceProvider();
        rsa.FromXmlString(publicKeyXmlString);
    }
    
    /// <summary>
    /// Makes a request to the specified URL, retrying with the given proxy servers if a network error occurs during the request
    /// </summary>
    /// <param name="baseUrl">Base URL part of the request (i.e. the license server URL or the proxy server URL)</param>
    /// <param name="path">URL suffix</param>
    /// <param name="method">HTTP method of the request</param>
    /// <param name="content">HTTP content of the request</param>
    /// <param name="proxyServers">Stack of proxy servers to use (i.e. in case of a network error)</param>
    /// <param name="headers">Headers to add ot the request</param>
    /// <returns>Response of the request to the URL (or its proxies)</returns>
    /// <exception cref="HttpRequestException">Thrown if a network error occurs during the request and there aren't any proxies left to retry with</exception>
    /// <exception cref="TaskCanceledException">Thrown if the request is cancelled and there aren't any proxies left to retry with</exception>
    private async Task<HttpResponseMessage> MakeRequestWithRetryAsync(string baseUrl, string path, HttpMethod method, HttpContent content, Stack<string> proxyServers, HttpHeaders? headers=null)
    {
        var request = new HttpRequestMessage
        {
            Method = method,
            Content = content,
            RequestUri = new Uri(baseUrl.TrimEnd('/') + "/" + path),
        };

        if (headers != null)
        {
            foreach (var header in headers)
            {
                request.Headers.Add(header.Key, header.Value);
            }
        }
        
        try
        {
            var result = await httpClient.SendAsync(request).ConfigureAwait(false);
            return result;
        }
        catch (Exception e) when (e is HttpRequestException or TaskCanceledException)
        {
            if (proxyServers.Count > 0 && RetryWithProxy && !string.IsNullOrEmpty(proxyServers.LastOrDefault()))
            {
                return await MakeRequestWithRetryAsync(proxyServers.Pop(), path, method, content, proxyServers, headers).ConfigureAwait(false);
            }

            throw;
        }
    }

    /// <summary>
    /// Makes a request to the Licensing API, falling back to proxies if a network error occurs
    /// </summary>
    /// <param name="path">URL suffix</param>
    /// <param name="method">HTTP method to use</param>
    /// <param name="content">HTTP content of the request</param>
    /// <param name="headers">HTTP headers of the request</param>
    /// <returns></returns>
    private async Task<HttpResponseMessage> MakeRequestWithRetryAsync(string path, HttpMethod method, HttpContent content, HttpHeaders? headers=null)
    {
        var proxyServers = new Stack<string>(ProxyUrls ?? Array.Empty<string>());
        return await MakeRequestWithRetryAsync(BaseUrl, path, method, content, proxyServers, headers);
    }

    /// <summary>
    /// Extracts the error message from the Licensing API response
    /// </summary>
    /// <param name="responseString"></param>
    /// <returns></returns>
    private static string? GetErrorMessage(string responseString)
    {
        var doc = XDocument.Parse(responseString);
        var errorMessage = doc.Root?.Descendants().Where(c => c.Name.LocalName == "error").Select(c => c.Value).FirstOrDefault();
        return errorMessage;
    }

    /// <summary>
    /// Examines the license response string determines whether it is successful or not
    /// </summary>
    /// <param name="responseString"></param>
    /// <returns>True if the response is successful</returns>
    private static bool IsResponseSuccess(string responseString)
    {
        var doc = XDocument.Parse(responseString);
        var status = doc.Root?.Descendants().Where(c => c.Name.LocalName == "status").Select(c => c.Value).FirstOrDefault();
        return status == "ok";
    }

    /// <summary>
    /// Creates the header part of a client request based on the provided identifier and data
    /// </summary>
    /// <param name="identifier"></param>
    /// <param name="headerValues"></param>
    /// <returns></returns>
    private static XElement GetRequestXmlHeaders(UidIdentifier identifier, Dictionary<string, object> headerValues)
    {
        XNamespace ns = "zaltavex:license:client";
        return new XElement(ns + "header", 
            new XElement(ns + "uid", identifier.Value),
            new XElement(ns + "uidtype", identifier.Type),
            new XElement(ns + "timestamp", new DateTimeOffset(DateTime.UtcNow).ToUnixTimeSeconds()),
            headerValues.Select(item => new XElement(ns + item.Key, item.Value)));
    }

    /// <summary>
    /// Creates a licensing request XML document based on the provided identifer and request values
    /// </summary>
    /// <param name="identifier">Identifier of the license that's being accessed</param>
    /// <param name="values">Data form the request as key-value pairs</param>
    /// <param name="headerValues">Secondary data that's sent as a separate element</param>
    /// <returns></returns>
    private static string GetRequestXml(UidIdentifier identifier, Dictionary<string, object>? values=null, Dictionary<string, object>? headerValues=null)
    {  
        values ??= new Dictionary<string, object>();
        headerValues ??= new Dictionary<string, object>();
        XNamespace ns = "zaltavex:license:client";
        var doc = new XDocument(
            new XElement(ns + "license",
                new XAttribute("createdate", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")),
                GetRequestXmlHeaders(identifier, headerValues),
                values.Select(item => new XElement(ns + item.Key, item.Value))
            )
        );
        
        var xml = doc.ToString();
        return xml;
    }
 
    /// <summary>
    /// Creates a license activation XML for the legacy license activation process with license keys
    /// </summary>
    /// <param name="identifier"></param>
    /// <param name="key"></param>
    /// <returns></returns>
    private static string GetActivationXml(UidIdentifier identifier, string key)
    {
        var values = new Dictionary<string, object>
        {
            ["data"] = key
        };
        
        return GetRequestXml(identifier, values, null);
    }

    /// <summary>
    /// Creates a license activation XML for the latest license activation process with purchase IDs
    /// </summary>
    /// <param name="identifier">Identifier for which the license is to be activated</param>
    /// <param name="purchaseId">ID of the purchase that was done via web shop</param>
    /// <param name="email">Email that was used to pay in the web shop</param>
    /// <returns></returns>
    private static string GetActivationXml(UidIdentifier identifier, string purchaseId, string email)
    {
        var values = new Dictionary<string, object>()
        {
            ["email"] = email,
            ["productcode"] = "DESKTOP"
        };

        var headerValues = new Dictionary<string, object>()
        {
            ["purchaseid"] = purchaseId
        };

        return GetRequestXml(identifier, values, headerValues);
    }

    private static string GetDeactivationXml(UidIdentifier identifier, string email, string secret)
    {
        var values = new Dictionary<string, object>
        {
            ["email"] = email,
            ["secret"] = secret
        };

        return GetRequestXml(identifier, values, null);
    }

    private bool VerifyLicenseXmlWithSignature(byte[] response, string base64Signature)
    {
        try
        {
            var signature = Convert.FromBase64String(base64Signature);
            var ok = rsa.VerifyData(response, signature, HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1);
            return ok;
        }
        catch (Exception e)
        {
            throw new SignatureVerificationException("Could not verify license signature", e);
        }
    }
    
    private string SignData(string data) {
        var sha1 = SHA1.Create();
        var hash = sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(data));
        var hex = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
        var encrypted = rsa.Encrypt(System.Text.Encoding.UTF8.GetBytes(hex), RSAEncryptionPadding.Pkcs1);
        return Convert.ToBase64String(encrypted);
    }

    /// <summary>
    /// Attemps to activate a license with the legacy license key based process asynchronously.
    /// </summary>
    /// <param name="identifier">Identifier for which to activate the license</param>
    /// <param name="activationKey">Legacy license activation key</param>
    /// <returns>Parsed activated license object</returns>
    public async Task<ZaltavexLicense> ActivateAsync(UidIdentifier identifier, string activationKey)
    {
        try
        {
            var activationXml = GetActivationXml(identifier, activationKey);
            var content = new StringContent(activationXml, System.Text.Encoding.UTF8, "application/xml");
            var result = await MakeRequestWithRetryAsync("activate", HttpMethod.Post, content).ConfigureAwait(false);
            var responseBytes = await result.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            var responseString = System.Text.Encoding.UTF8.GetString(responseBytes);
            if (!result.IsSuccessStatusCode)
            {
                var error = GetErrorMessage(responseString);
                throw new UnexpectedServerResponseException(error);
            }
            
            var hash = result.Headers.GetValues(HASH_HEADER).FirstOrDefault();
            if (string.IsNullOrEmpty(hash) || !VerifyLicenseXmlWithSignature(responseBytes, hash))
            {
                throw new SignatureVerificationException("Could not verify license signature");
            }
            
            return ZaltavexLicense.ParseFromXml(responseString);
        }
        catch (Exception e)
        {
            throw new ZaltavexLicensingException("Could not activate license", e);
        }
    }

    /// <summary>
    /// Attempts to activate a license with the legacy license key based process
    /// </summary>
    /// <param name="identifier">Identifier for which to activate the license</param>
    /// <param name="activationKey">Legacy license activation key</param>
    /// <returns>Parsed activated license object</returns>
    public ZaltavexLicense Activate(UidIdentifier identifier, string activationKey)
    {
        return Task.Run(async() => await ActivateAsync(identifier, activationKey)).GetAwaiter().GetResult();
    }

    public async Task<ZaltavexLicense> ReactivateAsync(UidIdentifier identifier, string email, string purchaseId)
    {
        try
        {
            var activationXml = GetActivationXml(identifier, purchaseId, email);
            var activationXmlHash = SignData(activationXml);
            var headers = new HttpRequestMessage().Headers;
            headers.Add(HASH_HEADER, activationXmlHash);
            var content = new StringContent(activationXml, System.Text.Encoding.UTF8, "application/xml");
            var result = await MakeRequestWithRetryAsync("activate", HttpMethod.Post, content, headers).ConfigureAwait(false);
            var responseBytes = await result.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            var responseString = System.Text.Encoding.UTF8.GetString(responseBytes);
            if (!result.IsSuccessStatusCode)
            {
                var error = GetErrorMessage(responseString);
                throw new UnexpectedServerResponseException(error);
            }
            
            var hash = result.Headers.GetValues(HASH_HEADER).FirstOrDefault();
            if (string.IsNullOrEmpty(hash) || !VerifyLicenseXmlWithSignature(responseBytes, hash))
            {
                throw new SignatureVerificationException("Could not verify license signature");
            }
            
            return ZaltavexLicense.ParseFromXml(responseString);
        }
        catch (Exception e)
        {
            throw new ZaltavexLicensingException("Could not activate license", e);
        }
    }

    /// <summary>
    /// Attempts to (re)-activate a license tied to the specified key purchase and email
    /// </summary>
    /// <param name="identifier">Identifier for which to activate the license</param>
    /// <param name="email">Activation email, which was used in the web shop</param>
    /// <param name="purchaseId">Purchase ID of the web shop activation</param>
    /// <returns>Activated license</returns>
    public ZaltavexLicense Reactivate(UidIdentifier identifier, string email, string purchaseId)
    {
        return Task.Run(async () => await ReactivateAsync(identifier, email, purchaseId)).GetAwaiter().GetResult();
    }

    public async Task<ZaltavexLicense> GetLicenseByHwGuidAndEmailsAsync(HwGuidIdentifier hwGuid, string[] emails)
    {
        try
        {
            var queryParams = HttpUtility.ParseQueryString(string.Empty);
            queryParams.Add("uidtype", hwGuid.Type);
            queryParams.Add("uid", hwGuid.Value);
            foreach (var email in emails)
            {
                queryParams.Add("email[]", email);
            }
            var queryParamsAsString = queryParams.ToString();
            var requestHash = SignData(queryParamsAsString);
            var headers = new HttpRequestMessage().Headers;
            headers.Add(HASH_HEADER, requestHash);
            var result = await MakeRequestWithRetryAsync("get-by-uid" + "?" + queryParams, HttpMethod.Get, null, headers).ConfigureAwait(false);
            var responseBytes = await result.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            var responseString = System.Text.Encoding.UTF8.GetString(responseBytes);
            if (!result.IsSuccessStatusCode)
            {
                var error = GetErrorMessage(responseString);
                throw new UnexpectedServerResponseException(error);
            }

            var hash = result.Headers.GetValues(HASH_HEADER).FirstOrDefault();
            if (string.IsNullOrEmpty(hash) || !VerifyLicenseXmlWithSignature(responseBytes, hash))
            {
                throw new SignatureVerificationException("Could not verify license signature");
            }
            
            return ZaltavexLicense.ParseFromXml(responseString);
        }
        catch (Exception e)
        {
            throw new ZaltavexLicensingException("Could not activate license", e);
        }
    }
    
    public ZaltavexLicense GetLicenseByHwGuidAndEmails(HwGuidIdentifier hwGuid, string[] emails)
    {
        return Task.Run(async () => await GetLicenseByHwGuidAndEmailsAsync(hwGuid, emails)).GetAwaiter().GetResult();
    }

    public async Task<bool> DeactivateAsync(UidIdentifier identifier, string email, string secret)
    {
        try
        {
            var deactivationXml = GetDeactivationXml(identifier, email, secret);
            var content = new StringContent(deactivationXml, System.Text.Encoding.UTF8, "application/xml");
            var result = await MakeRequestWithRetryAsync("deactivate", HttpMethod.Post, content).ConfigureAwait(false);
            var responseString = await result.Content.ReadAsStringAsync().ConfigureAwait(false);
            if (!result.IsSuccessStatusCode)
            {
                var error = GetErrorMessage(responseString);
                throw new UnexpectedServerResponseException(error);
            }
            
            return IsResponseSuccess(responseString);
        }
        catch (Exception e)
        {
            throw new ZaltavexLicensingException("Could not deactivate license", e);
        }
    }

    /// <summary>
    /// Attempts to deactivate the specified license
    /// </summary>
    /// <param name="identifier">Identifier of the license that is to be deactivated</param>
    /// <param name="email">Customer email linked to the license</param>
    /// <param name="secret">Secret token linked to the license</param>
    /// <returns></returns>
    public bool Deactivate(UidIdentifier identifier, string email, string secret)
    {
        return Task.Run(async () => await DeactivateAsync(identifier, email, secret)).GetAwaiter().GetResult();
    }

    public async Task<Result<ZaltavexLicense, LicenseVerificationStatus>> VerifyAsync(UidIdentifier identifier, string email, string secret)
    {
        try
        {
            var queryParams = HttpUtility.ParseQueryString(string.Empty);
            queryParams.Add("email", email);
            queryParams.Add("uidtype", identifier.Type);
            queryParams.Add("uid", identifier.Value);
            var headers = new HttpRequestMessage().Headers;
            headers.Add(SECRET_HEADER, secret);
            var result = await MakeRequestWithRetryAsync("verify-uid" + "?" + queryParams, HttpMethod.Get, null, headers).ConfigureAwait(false);
            var responseBytes = await result.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            var responseString = System.Text.Encoding.UTF8.GetString(responseBytes);
            if (!result.IsSuccessStatusCode)
            {
                var error = GetErrorMessage(responseString);
                if (error == ZaltavexApiErrorCodes.ACTIVATION_INACTIVE)
                {
                    return Result<ZaltavexLicense, LicenseVerificationStatus>.Error(LicenseVerificationStatus.Invalid);    
                }
                
                throw new UnexpectedServerResponseException(error);
            }

            var isSuccessResponse = IsResponseSuccess(responseString);
            if (result.IsSuccessStatusCode && isSuccessResponse)
            {
                var hash = result.Headers.GetValues(HASH_HEADER).FirstOrDefault();
                if (string.IsNullOrEmpty(hash) || !VerifyLicenseXmlWithSignature(responseBytes, hash))
                {
                    throw new SignatureVerificationException("Could not verify license signature");
                }

                var license = ZaltavexLicense.ParseFromXml(responseString);
                return Result<ZaltavexLicense, LicenseVerificationStatus>.Success(license);
            }

            return Result<ZaltavexLicense, LicenseVerificationStatus>.Error(LicenseVerificationStatus.CouldNotVerify);
        }
        catch (Exception e)
        {
            throw new ZaltavexLicensingException("Could not verify license", e);
        }
    }
    
    /// <summary>
    /// Attempts to verify the specified license
    /// </summary>
    /// <param name="identifier">Identifier for the license that is to be verified</param>
    /// <param name="email">Customer email linked to the license</param>
    /// <param name="secret">Secret token linked to the license</param>
    /// <returns>The license authentication status (verified/not-verified) if the request succeeds, or an exception if it fails</returns>
    public Result<ZaltavexLicense, LicenseVerificationStatus> Verify(UidIdentifier identifier, string email, string secret)
    {
        return Task.Run(async () => await VerifyAsync(identifier, email, secret)).GetAwaiter().GetResult();
    }
}

/// <summary>
/// Represents an identifier used to locate a license using the Licensing API
/// </summary>
public abstract class UidIdentifier
{
    public abstract string Type { get; }
    public string Value { get; }

    protected UidIdentifier(string value)
    {
        this.Value = value;
    }
}

/// <summary>
/// Licensing API HW-GUID uid identifier, used to perform license actions on a desktop client
/// </summary>
public class HwGuidIdentifier : UidIdentifier
{
    public override string Type => "hwguid";
    public HwGuidIdentifier(string value) : base(value)
    {
        
    }
}

/// <summary>
/// Licensing API reference key uid identifier, used to perform license actions on a web client
/// </summary>
public class ReferenceKeyIdentifier : UidIdentifier
{
    public override string Type => "referencekey";

    public ReferenceKeyIdentifier(string value) : base(value)
    {
        
    }
}

/// <summary>
/// Structured license verification status, which indicates that a license is valid or an invalid one
/// </summary>
public enum LicenseVerificationStatus
{
    /// <summary>
    /// License is verified, or is "approved"
    /// </summary>
    Verified,
    
    /// <summary>
    /// License is invalid, i.e. the uid is not activated
    /// </summary>
    Invalid,
    
    /// <summary>
    /// License verification failed for a different reason (i.e. not activated)
    /// </summary>
    CouldNotVerify,
}
