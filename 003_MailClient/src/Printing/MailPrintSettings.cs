/*
 * Converts mail print settings between the application settings and CEF PDF settings, and parses
 * and formats page-range text. Margins are stored as a PaddingConverter string with a 50-unit
 * default, which is also used whenever reading or converting fails. PageRangeParser turns text
 * such as "1-3, 5, 7-" into a PageRangeCollection of possibly open-ended ranges. GetPages and
 * GetPageRanges later close those ranges using a total page count, and ToString formats them back
 * to text.
 */
using System;
using System.Windows.Forms;
using Xilium.CefGlue;
using MailClient.Utils;

namespace MailClient.Printing
{
	public static class MailPrintSettings
	{
		/// <summary>
		/// 50 on all four sides. Also the fallback when the stored value is missing or unparsable.
		/// </summary>
		public static readonly Padding DefaultMargins = new Padding(50);

		/// <summary>
		/// Any exception while reading or converting the stored margin is swallowed, and the
		/// defaults are used instead. Padding values are copied to doubles.
		/// </summary>
		public static CefPdfPrintSettings GetPrintSettings()
		{
			Padding? padding = default;
			var paddingConverter = new PaddingConverter();

			try
			{
				var paddingString = Program.Settings.GetMailPrintMargin(paddingConverter.ConvertToString(DefaultMargins)) ?? String.Empty;

				padding = paddingConverter.ConvertFromString(paddingString) as Padding?;
			}
			catch
			{
			}

			if (!padding.HasValue)
			{
				padding = DefaultMargins;
			}

			return new CefPdfPrintSettings()
			{
				Landscape = Program.Settings.MailPrintLandscape,
				MarginType = CefPdfPrintMarginType.Custom,
				MarginLeft = (double)padding.Value.Left,
				MarginRight = (double)padding.Value.Right,
				MarginTop = (double)padding.Value.Top,
				MarginBottom = (double)padding.Value.Bottom,
				HeaderFooterEnabled = Program.Settings.MailPrintHeaderFooter
			};
		}

		public static void SavePrintSettings(CefPdfPrintSettings settings)
		{
			// Margins are truncated to int, so 12.7 is stored as 12. Padding takes left, top,
			// right, bottom in that order.
			var padding = new Padding((int)settings.MarginLeft, (int)settings.MarginTop, (int)settings.MarginRight, (int)settings.MarginBottom);
			var paddingConverter = new PaddingConverter();

			Program.Settings.SetMailPrintMargin(paddingConverter.ConvertToString(padding));
			Program.Settings.MailPrintLandscape = settings.Landscape;
			Program.Settings.MailPrintHeaderFooter = settings.HeaderFooterEnabled;
		}
	}

	/// <summary>
	/// Either end may be null, meaning the range is open on that side.
	/// </summary>
	public class PageRange
	{
		private int? startPage;

		public int? StartPage
		{
			get { return this.startPage; }
			internal set { this.startPage = value; }
		}

		private int? endPage;

		public int? EndPage
		{
			get { return this.endPage; }
			internal set { this.endPage = value; }
		}

		public PageRange()
		{

		}

		public PageRange(int? startPage, int? endPage)
		{
			this.startPage = startPage;
			this.endPage = endPage;
		}

		/// <summary>
		/// Equal ends give "5"; 7 and 3 give "3-7" because min and max are used; start only gives
		/// "7-"; end only gives "-3"; neither gives an empty string.
		/// </summary>
		public override string ToString()
		{
			if (this.startPage.HasValue && this.endPage.HasValue)
			{
				if (this.startPage.Value == this.endPage.Value)
				{
					return this.startPage.Value.ToString();
				}
				else
				{
					return String.Format("{0}-{1}", Math.Min(this.startPage.Value, this.endPage.Value), Math.Max(this.startPage.Value, this.endPage.Value));
				}
			}
			else if (this.startPage.HasValue)
			{
				return this.startPage.Value.ToString() + "-";
			}
			else if (this.endPage.HasValue)
			{
				return "-" + this.endPage.Value.ToString();
			}
			else
			{
				return String.Empty;
			}
		}
	}

	public class PageRangeCollection : System.Collections.Generic.List<PageRange>
	{
		/// <summary>
		/// Joins the ranges with commas, for example "1-3,5,7-".
		/// </summary>
		public override string ToString()
		{
			var ret = new System.Text.StringBuilder();

			foreach (var pageRange in this)
			{
				if (ret.Length > 0)
				{
					ret.Append(",");
				}

				ret.Append(pageRange.ToString());
			}

			return ret.ToString();
		}

		/// <summary>
		/// A missing start becomes 1 and a missing end becomes totalPageCount. Pages are neither
		/// deduplicated nor clamped, so "2-3,3" with 10 pages yields 2,3,3. A reversed or empty
		/// range, such as "7-" with 5 pages, adds nothing.
		/// </summary>
		public System.Collections.Generic.IEnumerable<int> GetPages(int totalPageCount)
		{
			var ret = new System.Collections.Generic.List<int>();

			foreach (var pageRange in this)
			{
				var start = pageRange.StartPage.HasValue ? pageRange.StartPage.Value : 1;
				var end = pageRange.EndPage.HasValue ? pageRange.EndPage.Value : totalPageCount;

				for (var page = start; page <= end; page++)
				{
					ret.Add(page);
				}
			}

			return ret;
		}

		/// <summary>
		/// Applies the same defaults, with no reordering and no clamping.
		/// </summary>
		public System.Collections.Generic.IEnumerable<PageRange> GetPageRanges(int totalPageCount)
		{
			var ret = new System.Collections.Generic.List<PageRange>();

			foreach (var pageRange in this)
			{
				var start = pageRange.StartPage.HasValue ? pageRange.StartPage.Value : 1;
				var end = pageRange.EndPage.HasValue ? pageRange.EndPage.Value : totalPageCount;

				ret.Add(new PageRange(start, end));
			}

			return ret;
		}
	}

	/// <summary>
	/// Parse state lives in fields that each Parse resets, so one instance must not parse two
	/// inputs at once.
	/// </summary>
	public class PageRangeParser
	{
		private enum TokenType
		{
			None,
			Digit,
			Whitespace,
			Separator,
			Hyphen
		}

		private int charIndex;

		private PageRange currentRange = new PageRange();

		private TokenType lastToken = TokenType.None;

		private string input = null!;

		public PageRangeCollection Parse(string input)
		{
			this.lastToken = TokenType.None;
			this.currentRange = new PageRange();
			this.charIndex = 0;
			this.input = input;
			int num = 0;
			// When true, the next number is a start page; a hyphen switches it to the end page.
			bool flag = true;

			PageRangeCollection pageRangeCollection = new PageRangeCollection();
			while (this.charIndex < input.Length)
			{
				this.skipWhitespace();
				if (this.charIndex == input.Length)
				{
					break;
				}
				char c = input[this.charIndex];
				if (char.IsDigit(c))
				{
					// Two numbers separated only by whitespace, as in "1 2", are rejected.
					if (this.lastToken == TokenType.Digit)
					{
						throw new FormatException("Separator or hyphen expected");
					}
					num = this.readNumber();
					if (flag)
					{
						this.currentRange.StartPage = new int?(num);
					}
					else
					{
						this.currentRange.EndPage = new int?(num);
					}
					this.lastToken = TokenType.Digit;
				}
				else
				{
					if (c == '-' || c == '‒' || c == '–' || c == '—' || c == '―')
					{
						if (this.lastToken == TokenType.Hyphen)
						{
							throw new FormatException("Multiple hyphens are not allowed");
						}
						// Rejects a second hyphen in one range: in "1-2-3" the end page is already
						// set when the second hyphen is read.
						if (this.currentRange.EndPage.HasValue)
						{
							throw new FormatException("Multiple hyphens are not allowed");
						}
						flag = false;
						this.lastToken = TokenType.Hyphen;
						this.charIndex++;
					}
					else
					{
						if (c == ',' || c == ';')
						{
							// A single number becomes start equals end. Empty segments such as
							// ",," still add a range with both ends null.
							if (flag)
							{
								this.currentRange.EndPage = this.currentRange.StartPage;
							}
							flag = true;
							pageRangeCollection.Add(this.currentRange);
							this.currentRange = new PageRange();
							this.lastToken = TokenType.Separator;
							this.charIndex++;
						}
						else
						{
							throw new FormatException("Invalid symbol found");
						}
					}
				}
			}
			// Closes the last segment the same way. "3-" keeps a null end, "-4" a null start, and
			// a lone "-" adds nothing.
			if (flag)
			{
				this.currentRange.EndPage = this.currentRange.StartPage;
			}
			if (this.currentRange.StartPage.HasValue || this.currentRange.EndPage.HasValue)
			{
				pageRangeCollection.Add(this.currentRange);
			}

			return pageRangeCollection;
		}

		/// <summary>
		/// Consumes consecutive digits. int.Parse throws OverflowException for values beyond int
		/// range, and FormatException for non-ASCII digits that char.IsDigit accepted.
		/// </summary>
		private int readNumber()
		{
			var result = String.Empty;
			while (this.charIndex < this.input.Length)
			{
				char c = this.input[this.charIndex];
				if (!char.IsDigit(c))
				{
					break;
				}
				result += c;
				this.charIndex++;
			}
			return int.Parse(result);
		}

		private void skipWhitespace()
		{
			while (this.charIndex < this.input.Length)
			{
				if (!char.IsWhiteSpace(this.input[this.charIndex]))
				{
					break;
				}
				this.charIndex++;
			}
		}
	}
}
