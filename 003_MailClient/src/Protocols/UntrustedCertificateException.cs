namespace MailClient.Protocols;

/// <summary>A connection failed because the server's certificate was not trusted.</summary>
public class UntrustedCertificateException : Exception
{
	public UntrustedCertificateException(string message, CertificateValidationInfo validationInfo, Exception? innerException = null)
		: base(message, innerException)
	{
		ValidationInfo = validationInfo;
	}

	public CertificateValidationInfo ValidationInfo { get; }
}
