namespace MailClient.Import.DataFile;

public enum DataFile
{
	BrandDataFile,
	OutlookDataFile,
}
