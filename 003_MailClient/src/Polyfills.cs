// Members of .NET 5 and later that the files call and .NET Framework 4.8 lacks, as C# 14 extension blocks,
// so that the callers' lines stay as they were written.
using System.Collections;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO.Compression;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;

namespace MailClient
{
	internal static class Polyfills
	{
		extension(Enum)
		{
			public static TEnum[] GetValues<TEnum>() where TEnum : struct, Enum
				=> (TEnum[])Enum.GetValues(typeof(TEnum));
		}

		extension(System.Runtime.ExceptionServices.ExceptionDispatchInfo)
		{
			/// <summary>Throws the exception again with its original stack trace.</summary>
			public static void Throw(Exception source) => System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(source).Throw();
		}

		extension(TimeZoneInfo)
		{
			/// <summary>The time zones of the system (sorted: .NET Framework always sorts them).</summary>
			public static ReadOnlyCollection<TimeZoneInfo> GetSystemTimeZones(bool skipSorting) => TimeZoneInfo.GetSystemTimeZones();
		}

		extension(ArgumentNullException)
		{
			public static void ThrowIfNull(object? argument, string? paramName = null)
			{
				if (argument is null)
					throw new ArgumentNullException(paramName);
			}
		}

		extension(Environment)
		{
			/// <summary>The path of the executable that started the process (under Mono: the runtime itself).</summary>
			public static string? ProcessPath
			{
				get
				{
					using var process = Process.GetCurrentProcess();
					return process.MainModule?.FileName;
				}
			}

			public static int ProcessId
			{
				get
				{
					using var process = Process.GetCurrentProcess();
					return process.Id;
				}
			}
		}

		extension(OperatingSystem)
		{
			public static bool IsMacOS() => RuntimeInformation.IsOSPlatform(OSPlatform.OSX);

			public static bool IsWindows() => RuntimeInformation.IsOSPlatform(OSPlatform.Windows);

			public static bool IsWindowsVersionAtLeast(int major, int minor = 0, int build = 0, int revision = 0)
				=> RuntimeInformation.IsOSPlatform(OSPlatform.Windows)
				   && Environment.OSVersion.Version >= new Version(major, minor, build, revision);
		}

		extension(Path)
		{
			public static bool EndsInDirectorySeparator(string? path)
				=> !string.IsNullOrEmpty(path)
				   && (path![path.Length - 1] == Path.DirectorySeparatorChar || path[path.Length - 1] == Path.AltDirectorySeparatorChar);

			public static bool Exists(string? path)
				=> !string.IsNullOrEmpty(path) && (File.Exists(path) || Directory.Exists(path));

			/// <summary>Joins without a rooted second part replacing the first (unlike Combine).</summary>
			public static string Join(string? path1, string? path2)
			{
				if (string.IsNullOrEmpty(path1))
					return path2 ?? string.Empty;
				if (string.IsNullOrEmpty(path2))
					return path1!;
				bool hasSeparator = Path.EndsInDirectorySeparator(path1)
				                    || path2![0] == Path.DirectorySeparatorChar || path2[0] == Path.AltDirectorySeparatorChar;
				return hasSeparator ? path1 + path2 : path1 + Path.DirectorySeparatorChar + path2;
			}
		}

		extension(string)
		{
			public static string Join(char separator, params string?[] value) => string.Join(separator.ToString(), value);

			public static string Join(char separator, params object?[] values) => string.Join(separator.ToString(), values);

			public static string Join(char separator, string?[] value, int startIndex, int count)
				=> string.Join(separator.ToString(), value, startIndex, count);

			public static string Join<T>(char separator, IEnumerable<T> values) => string.Join(separator.ToString(), values);

			/// <summary>An array of another element type (e.g. NSString[]): .NET takes it through its span overload, here neither object[] nor IEnumerable&lt;T&gt; would be better.</summary>
			public static string Join<T>(char separator, T[] values) => string.Join(separator.ToString(), values);
			public static string Concat(ReadOnlySpan<char> str0, ReadOnlySpan<char> str1) => str0.ToString() + str1.ToString();
		}

		extension(int)
		{
			public static bool TryParse(ReadOnlySpan<char> s, out int result) => int.TryParse(s.ToString(), out result);
		}

		extension<TKey, TValue>(KeyValuePair<TKey, TValue> pair)
		{
			public void Deconstruct(out TKey key, out TValue value)
			{
				key = pair.Key;
				value = pair.Value;
			}
		}

		extension(string s)
		{
			public bool Contains(char value) => s.IndexOf(value) >= 0;

			public bool Contains(string value, StringComparison comparisonType) => s.IndexOf(value, comparisonType) >= 0;

			public bool StartsWith(char value) => s.Length != 0 && s[0] == value;

			public bool EndsWith(char value) => s.Length != 0 && s[s.Length - 1] == value;

			public int IndexOf(char value, StringComparison comparisonType) => s.IndexOf(value.ToString(), comparisonType);

			public string[] Split(char separator, StringSplitOptions options) => s.Split(new[] { separator }, options);

			public string[] Split(char separator, int count, StringSplitOptions options = StringSplitOptions.None)
				=> s.Split(new[] { separator }, count, options);

			public string[] Split(string? separator, StringSplitOptions options = StringSplitOptions.None)
				=> s.Split(new[] { separator ?? string.Empty }, options);

			public string ReplaceLineEndings() => s.ReplaceLineEndings(Environment.NewLine);

			/// <summary>Every CR, LF, CRLF, NEL, LS, FF and PS sequence becomes <paramref name="replacementText"/>.</summary>
			public string ReplaceLineEndings(string replacementText)
			{
				var sb = new StringBuilder(s.Length);
				for (int i = 0; i < s.Length; i++)
				{
					char c = s[i];
					switch (c)
					{
						case '\r':
							if (i + 1 < s.Length && s[i + 1] == '\n')
								i++;
							sb.Append(replacementText);
							break;
						case '\n':
						case '\f':
						case '\u0085':
						case '\u2028':
						case '\u2029':
							sb.Append(replacementText);
							break;
						default:
							sb.Append(c);
							break;
					}
				}
				return sb.ToString();
			}
		}

		extension<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
		{
			public bool Remove(TKey key, out TValue value)
			{
				if (dictionary.TryGetValue(key, out value))
				{
					dictionary.Remove(key);
					return true;
				}
				return false;
			}

			public bool TryAdd(TKey key, TValue value)
			{
				if (dictionary.ContainsKey(key))
					return false;
				dictionary.Add(key, value);
				return true;
			}
		}

		extension<TSource>(IEnumerable<TSource> source)
		{
			public TSource? MaxBy<TKey>(Func<TSource, TKey> keySelector) => source.MaxBy(keySelector, Comparer<TKey>.Default);

			public TSource? MaxBy<TKey>(Func<TSource, TKey> keySelector, IComparer<TKey> comparer)
			{
				using var e = source.GetEnumerator();
				if (!e.MoveNext())
					return default;
				TSource best = e.Current;
				TKey bestKey = keySelector(best);
				while (e.MoveNext())
				{
					TKey key = keySelector(e.Current);
					if (comparer.Compare(key, bestKey) > 0)
					{
						best = e.Current;
						bestKey = key;
					}
				}
				return best;
			}
		}

		extension(Task task)
		{
			public bool IsCompletedSuccessfully => task.Status == TaskStatus.RanToCompletion;
		}

		extension(ValueTask)
		{
			public static ValueTask<TResult> FromResult<TResult>(TResult result) => new ValueTask<TResult>(result);

		}

		extension(Stream stream)
		{
			public Task<int> ReadAsync(byte[] buffer, CancellationToken cancellationToken) => stream.ReadAsync(buffer, 0, buffer.Length, cancellationToken);

			/// <summary>Writes the bytes of the span (net48 has only the array form).</summary>
			public void Write(ReadOnlySpan<byte> buffer)
			{
				byte[] array = buffer.ToArray();
				stream.Write(array, 0, array.Length);
			}

			public ValueTask DisposeAsync()
			{
				stream.Dispose();
				return default;
			}
		}

		extension(CompressionLevel)
		{
			/// <summary>net48 has no stronger level than Optimal.</summary>
			public static CompressionLevel SmallestSize => CompressionLevel.Optimal;
		}

		extension(DecompressionMethods)
		{
			/// <summary>Every method net48 can decode.</summary>
			public static DecompressionMethods All => DecompressionMethods.GZip | DecompressionMethods.Deflate;
		}

		extension(SymmetricAlgorithm algorithm)
		{
			/// <summary>Decrypts in CBC mode with the given IV and padding, leaving the algorithm's own settings as they were.</summary>
			public byte[] DecryptCbc(byte[] ciphertext, byte[] iv, PaddingMode paddingMode = PaddingMode.PKCS7)
			{
				CipherMode mode = algorithm.Mode;
				PaddingMode padding = algorithm.Padding;
				try
				{
					algorithm.Mode = CipherMode.CBC;
					algorithm.Padding = paddingMode;
					using ICryptoTransform decryptor = algorithm.CreateDecryptor(algorithm.Key, iv);
					return decryptor.TransformFinalBlock(ciphertext, 0, ciphertext.Length);
				}
				finally
				{
					algorithm.Mode = mode;
					algorithm.Padding = padding;
				}
			}
		}

		extension(MD5)
		{
			public static byte[] HashData(byte[] source)
			{
				using var md5 = MD5.Create();
				return md5.ComputeHash(source);
			}
		}

		extension(X509ChainElementCollection elements)
		{
			public IEnumerable<TResult> Select<TResult>(Func<X509ChainElement, TResult> selector)
				=> elements.Cast<X509ChainElement>().Select(selector);
		}

		extension(X509Certificate certificate)
		{
			public ReadOnlyMemory<byte> RawDataMemory => certificate.GetRawCertData();
		}

		extension(ProcessStartInfo startInfo)
		{
			/// <summary>Arguments as a list; every change rewrites <see cref="ProcessStartInfo.Arguments"/>, each one quoted as needed.</summary>
			public Collection<string> ArgumentList => ArgumentLists.GetValue(startInfo, info => new ArgumentListCollection(info));
		}

		extension(nint)
		{
			public static nint Zero => 0;
		}

		extension(nint pointer)
		{
			public unsafe void* ToPointer() => ((IntPtr)pointer).ToPointer();
		}

		extension(DragDropEffects)
		{
			public static DragDropEffects CopyOrMove => DragDropEffects.Copy | DragDropEffects.Move;
		}

		extension(ListView.SelectedListViewItemCollection items)
		{
			public int Count() => items.Count;
		}

		extension(ComboBox.ObjectCollection items)
		{
			public object? FirstOrDefault(Func<object, bool> predicate) => items.Cast<object>().FirstOrDefault(predicate);
		}

		extension(TreeNodeCollection nodes)
		{
			public TreeNode First() => nodes.Cast<TreeNode>().First();
		}

		extension(StringBuilder builder)
		{
			public StringBuilder Append(ReadOnlySpan<char> value) => builder.Append(value.ToString());
		}

		extension(System.Drawing.Graphics graphics)
		{
			public void DrawLines(System.Drawing.Pen pen, params System.Drawing.Point[] points) => graphics.DrawLines(pen, points);
		}

		private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<ProcessStartInfo, ArgumentListCollection> ArgumentLists = new();

		private sealed class ArgumentListCollection(ProcessStartInfo startInfo) : Collection<string>
		{
			protected override void InsertItem(int index, string item)
			{
				base.InsertItem(index, item);
				Update();
			}

			protected override void SetItem(int index, string item)
			{
				base.SetItem(index, item);
				Update();
			}

			protected override void RemoveItem(int index)
			{
				base.RemoveItem(index);
				Update();
			}

			protected override void ClearItems()
			{
				base.ClearItems();
				Update();
			}

			private void Update() => startInfo.Arguments = string.Join(" ", this.Select(Quote));

			/// <summary>Quotes an argument the way the Windows command line parser reads it back.</summary>
			private static string Quote(string argument)
			{
				if (argument.Length != 0 && argument.IndexOfAny(new[] { ' ', '\t', '\n', '\v', '"' }) < 0)
					return argument;
				var sb = new StringBuilder("\"");
				int backslashes = 0;
				foreach (char c in argument)
				{
					if (c == '\\')
					{
						backslashes++;
						continue;
					}
					sb.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
					backslashes = 0;
					sb.Append(c);
				}
				sb.Append('\\', backslashes * 2);
				return sb.Append('"').ToString();
			}
		}
	}
}

namespace System.Threading.Tasks
{
	/// <summary>The non-generic completion source of .NET 5.</summary>
	public class TaskCompletionSource
	{
		private readonly TaskCompletionSource<bool> source;

		public TaskCompletionSource() => source = new TaskCompletionSource<bool>();

		public Task Task => source.Task;

		public void SetResult() => source.SetResult(true);

		public bool TrySetResult() => source.TrySetResult(true);
	}
}

namespace System.Net.Http
{
	/// <summary>
	/// The name of .NET 5's socket handler, which net48 lacks: code that looks for the runtime's inner handler by
	/// reflection and casts it to this type finds none here (the runtime's handler is never one), and goes on
	/// without it.
	/// </summary>
	public sealed class SocketsHttpHandler
	{
		/// <summary>Called with each new connection's plain-text stream; the stream it returns is used instead.</summary>
		public Func<SocketsHttpPlaintextStreamFilterContext, Threading.CancellationToken, Threading.Tasks.ValueTask<IO.Stream>>? PlaintextStreamFilter { get; set; }
	}

	/// <summary>What .NET 5's plain-text stream filter is given: the connection's stream and the request that opened it.</summary>
	public sealed class SocketsHttpPlaintextStreamFilterContext
	{
		public SocketsHttpPlaintextStreamFilterContext(IO.Stream plaintextStream, HttpRequestMessage initialRequestMessage)
		{
			PlaintextStream = plaintextStream;
			InitialRequestMessage = initialRequestMessage;
		}

		public IO.Stream PlaintextStream { get; }

		public HttpRequestMessage InitialRequestMessage { get; }
	}
}

namespace System.Runtime.CompilerServices
{
	/// <summary>What the compiler calls for a range of an array (<c>args[1..]</c>); .NET Framework lacks it.</summary>
	internal static class RuntimeHelpers
	{
		public static T[] GetSubArray<T>(T[] array, Range range)
		{
			var (offset, length) = range.GetOffsetAndLength(array.Length);
			var result = new T[length];
			Array.Copy(array, offset, result, 0, length);
			return result;
		}
	}
}
