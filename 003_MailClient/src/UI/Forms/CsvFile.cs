using System.Text;

namespace MailClient.UI.Forms;

/// <summary>
/// A CSV file as read for an import: the encoding it was read with, its header line and its
/// records.
/// </summary>
public class CsvFile
{
	public CsvFile(Encoding encoding, string[] headers, IReadOnlyList<string[]> records)
	{
		Encoding = encoding;
		Headers = headers;
		Records = records;
	}

	/// <summary>The encoding the file was read with (detected or chosen).</summary>
	public Encoding Encoding { get; }

	/// <summary>The fields of the first line.</summary>
	public string[] Headers { get; }

	/// <summary>The lines after the first, split into fields.</summary>
	public IReadOnlyList<string[]> Records { get; }
}
