namespace MailClient.Mail;

/// <summary>The temporary file an attachment was saved to so the user can open and change it.</summary>
public class TempAttachmentData
{
	public TempAttachmentData(string tempFileName)
	{
		TempFileName = tempFileName;
	}

	public string TempFileName { get; }
}
