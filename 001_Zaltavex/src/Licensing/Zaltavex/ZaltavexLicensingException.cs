namespace Licensing.Zaltavex;

/// <summary>
/// Thrown if the licensing client encounters an error while trying to communicate with the backend
/// </summary>
public class ZaltavexLicensingException : Exception
{
    public ZaltavexLicensingException() { }
    
    public ZaltavexLicensingException(string message) : base(message) { }
    
    public ZaltavexLicensingException(string message, Exception innerException) : base(message, innerException) { }
}

/// <summary>
/// Thrown if the server responds with an unexpected code
/// </summary>
public class UnexpectedServerResponseException : ZaltavexLicensingException
{
    public UnexpectedServerResponseException(string message) : base(message) { }
}

/// <summary>
/// Thrown if a signature on the response is not signed with the correct key or is corrupted
/// </summary>
public class SignatureVerificationException : ZaltavexLicensingException
{
    public SignatureVerificationException(string message) : base(message) { }
    public SignatureVerificationException(string message, Exception innerException) : base(message, innerException) { }
}

/// <summary>
/// A list of API error codes that can be returned by the ZaltaVex Licensing API.
/// </summary>
public class ZaltavexApiErrorCodes
{
    public const string INVALID_DATA = "zaltavex:license:error:invalid_data";
    public const string INVALID_XML = "zaltavex:license:error:invalid_xml";
    public const string SECRET_ERROR = "zaltavex:license:error:secret_error";
    public const string ACTIVATION_NOT_FOUND = "zaltavex:license:error:activation_not_found";
    public const string ACTIVATION_INACTIVE = "zaltavex:license:error:inactive";
    public const string INVALID_REQUEST = "zaltavex:license:error:invalid_request";
    public const string PURCHASEID_NOT_VALID = "zaltavex:license:error:purchaseid_not_valid";
}
