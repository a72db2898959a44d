using System.Globalization;

namespace MailClient;

/// <summary>Builds valid and unique file names and paths.</summary>
public static class BasePathUtils
{
	/// <summary>The suffix to add to a file name for its <paramref name="i"/>-th alternative.</summary>
	public delegate string GenerateSuffixDelegate(int i);

	private const int MaxFileNameLength = 255;
	private const int MaxPathLength = 1024;

	/// <summary>The path <paramref name="baseName"/> in <paramref name="directory"/>, numbered with up to <paramref name="maxDigits"/> digits when taken.</summary>
	public static string GenerateFilePath(string directory, string baseName, int maxDigits)
	{
		int limit = maxDigits <= 0 ? int.MaxValue : (int)Math.Min(int.MaxValue, Math.Pow(10, Math.Min(9, maxDigits)) - 1);
		return GenerateUnique(directory, baseName, i => i <= limit ? "_" + i.ToString(CultureInfo.InvariantCulture) : "_" + Guid.NewGuid().ToString("N"));
	}

	/// <summary>The path <paramref name="baseName"/> in <paramref name="directory"/>, or "name (n).ext" when taken.</summary>
	public static string GenerateUnique(string directory, string baseName)
		=> GenerateUnique(directory, baseName, i => " (" + i.ToString(CultureInfo.InvariantCulture) + ")");

	/// <summary>The path <paramref name="baseName"/> in <paramref name="directory"/>, or the name with the first suffix that is free.</summary>
	public static string GenerateUnique(string directory, string baseName, GenerateSuffixDelegate generateSuffix)
	{
		string path = Path.Combine(directory, baseName);
		if (!File.Exists(path) && !Directory.Exists(path))
			return path;
		string name = Path.GetFileNameWithoutExtension(baseName);
		string extension = Path.GetExtension(baseName);
		for (int i = 1; ; i++)
		{
			path = Path.Combine(directory, name + generateSuffix(i) + extension);
			if (!File.Exists(path) && !Directory.Exists(path))
				return path;
		}
	}

	/// <summary>The name with the characters a file name may not hold replaced by '_', trimmed and cut to a valid length.</summary>
	public static string CreateValidFilename(this string filename)
	{
		var invalid = Path.GetInvalidFileNameChars();
		var chars = (filename ?? string.Empty).Select(c => Array.IndexOf(invalid, c) >= 0 || c == '/' || c == '\\' || c == ':' || char.IsControl(c) ? '_' : c).ToArray();
		string result = new string(chars).Trim().TrimEnd('.');
		if (result.Length == 0)
			result = "_";
		if (result.Length > MaxFileNameLength)
		{
			string extension = Path.GetExtension(result);
			if (extension.Length > 16)
				extension = string.Empty;
			result = result.Substring(0, MaxFileNameLength - extension.Length) + extension;
		}
		return result;
	}

	/// <summary>The path with the characters a path may not hold replaced by '_'.</summary>
	public static string ReplaceInvalidPathCharsWithUnderscore(string path)
	{
		var invalid = Path.GetInvalidPathChars();
		return new string((path ?? string.Empty).Select(c => Array.IndexOf(invalid, c) >= 0 ? '_' : c).ToArray());
	}

	/// <summary>The path itself when no file has it, else a numbered one beside it that is free.</summary>
	public static string GetSubstituteFileNameIfExists(string filePath)
	{
		if (!File.Exists(filePath) && !Directory.Exists(filePath))
			return filePath;
		return GenerateUnique(Path.GetDirectoryName(filePath) ?? string.Empty, Path.GetFileName(filePath));
	}

	/// <summary>The path shortened (its file name cut, the extension kept) when it is longer than paths may be.</summary>
	public static string TrimPath(string path)
	{
		if (path == null || path.Length <= MaxPathLength)
			return path!;
		string directory = Path.GetDirectoryName(path) ?? string.Empty;
		string extension = Path.GetExtension(path);
		int room = MaxPathLength - directory.Length - 1 - extension.Length;
		string name = Path.GetFileNameWithoutExtension(path);
		if (room <= 0)
			return path.Substring(0, MaxPathLength);
		return Path.Combine(directory, name.Substring(0, Math.Min(name.Length, room)) + extension);
	}
}
