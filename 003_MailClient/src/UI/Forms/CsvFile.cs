using System.IO;
using System.Linq;
using System.Text;

namespace MailClient.UI.Forms;

/// <summary>
/// A CSV file read for an import: the encoding and delimiter it was read with, its lines split
/// into fields, whether the first line names the columns, and which contact field each column
/// goes to. The import wizard shows it in a grid and lets the user assign the fields (the
/// <see cref="CsvColumn.FieldType"/>s); the importer then reads <see cref="Records"/> through
/// that mapping.
/// </summary>
public class CsvFile
{
	private readonly List<CsvColumn> columns = new();
	private IReadOnlyList<string[]> lines;
	private bool firstLineIsHeader;

	/// <summary>A file of already split lines; the first is the header line.</summary>
	public CsvFile(Encoding encoding, string[] headers, IReadOnlyList<string[]> records)
		: this(null, encoding, ',', new[] { headers ?? Array.Empty<string>() }.Concat(records ?? Array.Empty<string[]>()).ToList(), true)
	{
	}

	/// <summary>A file of already split lines.</summary>
	public CsvFile(string path, Encoding encoding, char delimiter, IReadOnlyList<string[]> lines, bool firstLineIsHeader)
	{
		Path = path;
		Encoding = encoding ?? Encoding.UTF8;
		Delimiter = delimiter;
		this.lines = lines ?? Array.Empty<string[]>();
		this.firstLineIsHeader = firstLineIsHeader;
		BuildColumns();
	}

	/// <summary>The file read, or null when the lines did not come from a file.</summary>
	public string Path { get; }

	/// <summary>The encoding the file was read with (detected or chosen).</summary>
	public Encoding Encoding { get; private set; }

	/// <summary>The character between the fields.</summary>
	public char Delimiter { get; }

	/// <summary>All lines of the file, split into fields.</summary>
	public IReadOnlyList<string[]> Lines => lines;

	/// <summary>True when the first line names the columns instead of holding a record.</summary>
	public bool FirstLineIsHeader
	{
		get => firstLineIsHeader;
		set
		{
			if (firstLineIsHeader == value)
				return;
			firstLineIsHeader = value;
			UpdateColumns();
		}
	}

	/// <summary>The fields of the first line.</summary>
	public string[] Headers => lines.Count > 0 ? lines[0] : Array.Empty<string>();

	/// <summary>The lines that hold records: all, or all but the first when it names the columns.</summary>
	public IReadOnlyList<string[]> Records => firstLineIsHeader ? lines.Skip(1).ToList() : lines;

	/// <summary>The columns: as many as the longest line has fields.</summary>
	public IReadOnlyList<CsvColumn> Columns => columns;

	/// <summary>The value of a record's field, or an empty string for a line that is too short.</summary>
	public static string GetValue(string[] record, int columnIndex)
		=> record != null && columnIndex >= 0 && columnIndex < record.Length ? record[columnIndex] ?? string.Empty : string.Empty;

	/// <summary>The columns that are assigned to a field.</summary>
	public IEnumerable<CsvColumn> MappedColumns => columns.Where(c => !string.IsNullOrEmpty(c.FieldType));

	/// <summary>The values of one record by field type; a field that several columns map to gets all
	/// their non-empty values in column order.</summary>
	public ILookup<string, string> GetRecordFields(string[] record)
		=> MappedColumns
			.Select(c => (c.FieldType, Value: GetValue(record, c.Index)))
			.Where(t => t.Value.Length > 0)
			.ToLookup(t => t.FieldType, t => t.Value, StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// Reads a file. A null delimiter is detected from the first line (comma, semicolon or tab); a
	/// null encoding is detected (byte order mark, then valid UTF-8, else the system's ANSI code
	/// page).
	/// </summary>
	public static CsvFile Load(string path, char? delimiter = null, Encoding encoding = null, bool firstLineIsHeader = true)
	{
		byte[] data = File.ReadAllBytes(path);
		encoding ??= DetectEncoding(data);
		string text = Decode(data, encoding);
		char separator = delimiter ?? DetectDelimiter(text);
		return new CsvFile(path, encoding, separator, Parse(text, separator), firstLineIsHeader);
	}

	/// <summary>
	/// Reads the file again with another encoding (for files without a byte order mark, whose
	/// encoding was guessed). The fields assigned to the columns are kept.
	/// </summary>
	public void Reload(Encoding encoding)
	{
		if (encoding == null || Path == null)
			return;
		byte[] data = File.ReadAllBytes(Path);
		lines = Parse(Decode(data, encoding), Delimiter);
		Encoding = encoding;
		UpdateColumns();
	}

	private void BuildColumns()
	{
		columns.Clear();
		UpdateColumns();
	}

	/// <summary>Brings the columns in line with the lines, keeping the assigned fields.</summary>
	private void UpdateColumns()
	{
		int count = lines.Count == 0 ? 0 : lines.Max(l => l?.Length ?? 0);
		if (columns.Count > count)
			columns.RemoveRange(count, columns.Count - count);
		while (columns.Count < count)
			columns.Add(new CsvColumn(columns.Count));

		var records = Records;
		foreach (var column in columns)
		{
			column.Header = firstLineIsHeader ? GetValue(Headers, column.Index) : string.Empty;
			column.IsEmpty = records.All(r => GetValue(r, column.Index).Trim().Length == 0);
		}
	}

	/// <summary>The encoding of a byte order mark, or UTF-8 for text that is valid UTF-8, or the
	/// system's ANSI code page.</summary>
	public static Encoding DetectEncoding(byte[] data)
	{
		if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF)
			return new UTF8Encoding(true);
		if (data.Length >= 4 && data[0] == 0xFF && data[1] == 0xFE && data[2] == 0 && data[3] == 0)
			return new UTF32Encoding(false, true);
		if (data.Length >= 2 && data[0] == 0xFF && data[1] == 0xFE)
			return new UnicodeEncoding(false, true);
		if (data.Length >= 2 && data[0] == 0xFE && data[1] == 0xFF)
			return new UnicodeEncoding(true, true);

		try
		{
			new UTF8Encoding(false, true).GetString(data);
			return new UTF8Encoding(false);
		}
		catch (DecoderFallbackException)
		{
			return Encoding.Default;
		}
	}

	private static string Decode(byte[] data, Encoding encoding)
	{
		// The byte order mark of the encoding, if the file has one, is not part of the text.
		byte[] preamble = encoding.GetPreamble();
		int skip = preamble.Length > 0 && data.Length >= preamble.Length && data.Take(preamble.Length).SequenceEqual(preamble) ? preamble.Length : 0;
		return encoding.GetString(data, skip, data.Length - skip);
	}

	/// <summary>The most frequent of comma, semicolon and tab outside quotes in the first line.</summary>
	public static char DetectDelimiter(string text)
	{
		int comma = 0, semicolon = 0, tab = 0;
		bool quoted = false;
		foreach (char c in text)
		{
			if (c == '"')
				quoted = !quoted;
			else if (!quoted)
			{
				if (c == '\n' || c == '\r')
					break;
				if (c == ',') comma++;
				else if (c == ';') semicolon++;
				else if (c == '\t') tab++;
			}
		}
		if (tab > comma && tab > semicolon)
			return '\t';
		if (semicolon > comma)
			return ';';
		return ',';
	}

	/// <summary>
	/// Splits CSV text into lines and fields: a field in double quotes may hold the delimiter and
	/// line breaks, and a doubled quote in it stands for one quote. Empty lines are skipped.
	/// </summary>
	public static List<string[]> Parse(string text, char delimiter)
	{
		var result = new List<string[]>();
		var fields = new List<string>();
		var field = new StringBuilder();
		bool quoted = false;
		bool fieldWasQuoted = false;

		void EndField()
		{
			fields.Add(fieldWasQuoted ? field.ToString() : field.ToString().Trim());
			field.Clear();
			fieldWasQuoted = false;
		}

		void EndLine()
		{
			EndField();
			if (fields.Count > 1 || fields[0].Length > 0)
				result.Add(fields.ToArray());
			fields.Clear();
		}

		for (int i = 0; i < text.Length; i++)
		{
			char c = text[i];
			if (quoted)
			{
				if (c == '"')
				{
					if (i + 1 < text.Length && text[i + 1] == '"')
					{
						field.Append('"');
						i++;
					}
					else
						quoted = false;
				}
				else
					field.Append(c);
			}
			else if (c == '"' && field.ToString().Trim().Length == 0)
			{
				field.Clear();
				quoted = true;
				fieldWasQuoted = true;
			}
			else if (c == delimiter)
				EndField();
			else if (c == '\r' || c == '\n')
			{
				if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n')
					i++;
				EndLine();
			}
			else
				field.Append(c);
		}
		if (field.Length > 0 || fields.Count > 0 || fieldWasQuoted)
			EndLine();
		return result;
	}
}

/// <summary>
/// One column of a <see cref="CsvFile"/>: its name from the header line and the contact field it
/// goes to.
/// </summary>
public class CsvColumn
{
	public CsvColumn(int index)
	{
		Index = index;
	}

	/// <summary>The position of the column's fields in a line.</summary>
	public int Index { get; }

	/// <summary>The name from the header line, or empty when the first line is a record.</summary>
	public string Header { get; internal set; } = string.Empty;

	/// <summary>The contact field the column goes to ("FirstName", "Email", "HomeAddressCity",
	/// ...), or empty when the column is not imported.</summary>
	public string FieldType { get; set; } = string.Empty;

	/// <summary>True when no record has a value in the column.</summary>
	public bool IsEmpty { get; internal set; }

	public override string ToString() => Header.Length > 0 ? Header : "#" + (Index + 1);
}
