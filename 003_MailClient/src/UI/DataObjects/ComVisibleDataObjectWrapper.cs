namespace MailClient.UI.DataObjects;

/// <summary>
/// Shows a data object of this application that came back through the system clipboard (as its
/// COM-visible interface) as a Windows Forms data object again, passing every call on to it.
/// </summary>
public class ComVisibleDataObjectWrapper : System.Windows.Forms.IDataObject
{
	private readonly IComVisibleDataObject dataObject;

	public ComVisibleDataObjectWrapper(IComVisibleDataObject dataObject)
	{
		this.dataObject = dataObject;
	}

	public object GetData(string format, bool autoConvert) => dataObject.GetData(format, autoConvert);

	public object GetData(string format) => dataObject.GetData(format);

	public object GetData(Type format) => dataObject.GetData(format);

	public bool GetDataPresent(string format, bool autoConvert) => dataObject.GetDataPresent(format, autoConvert);

	public bool GetDataPresent(string format) => dataObject.GetDataPresent(format);

	public bool GetDataPresent(Type format) => dataObject.GetDataPresent(format);

	public string[] GetFormats(bool autoConvert) => dataObject.GetFormats(autoConvert);

	public string[] GetFormats() => dataObject.GetFormats();

	public void SetData(string format, bool autoConvert, object data) => dataObject.SetData(format, autoConvert, data);

	public void SetData(string format, object data) => dataObject.SetData(format, data);

	public void SetData(Type format, object data) => dataObject.SetData(format, data);

	public void SetData(object data) => dataObject.SetData(data);
}
