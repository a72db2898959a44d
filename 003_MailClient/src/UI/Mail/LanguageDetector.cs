/*
 * Detect cuts the text to a sample and tallies its letters per script with CountScripts and
 * ScriptOf. LanguageOfScript answers when one script clearly leads. Otherwise ByWords scores the
 * words against one of two static word tables: the Cyrillic one when that script holds over half
 * the letters, the Latin one otherwise. The tables are filled once and only read afterwards, so
 * calls share no changing state.
 */
using System.Globalization;
using System.Text;

namespace MailClient.UI.Mail;

/// <summary>
/// Guesses the language of a text without any service: by its script for the languages with a
/// script of their own (Greek, Hebrew, Thai, Korean, Japanese...) and by its most common words for
/// the languages written in Latin or Cyrillic letters. Returns a two-letter code, or null when the
/// text gives too little to go on.
/// </summary>
public static class LanguageDetector
{
	/// <summary>
	/// Only the first 20000 characters are examined, which bounds the work on long messages.
	/// </summary>
	private const int MaxSample = 20000;
	/// <summary>
	/// The leading language needs at least three table words in the text, or the answer is null.
	/// </summary>
	private const int MinimumHits = 3;

	/// <summary>
	/// Lowercase common words per language; a word listed for several languages, such as "de",
	/// scores for each of them.
	/// </summary>
	private static readonly Dictionary<string, HashSet<string>> LatinWords = new Dictionary<string, HashSet<string>>
	{
		["en"] = Words("the and to of a in is that it for you was with on as have be at this are not but they from or by we an your will my can all there what so if about would which their has been do one me more when no"),
		["de"] = Words("der die und in den von zu das mit sich des auf für ist im dem nicht ein eine als auch es an werden aus er hat dass sie nach wird bei einer um am sind noch wie einem über einen so zum war haben nur oder aber vor zur bis mehr durch man ich wir ihr"),
		["fr"] = Words("le de la et les des un une du en est que pour qui dans pas au sur se ce il ne plus par je avec vous nous sont mais ou son sa ses cette été aux comme tout leur elle bien"),
		["es"] = Words("de la que el en y los del se las por un para con no una su al lo como más pero sus le ya o este sí porque esta entre cuando muy sin sobre también me hasta hay donde quien desde todo nos durante"),
		["it"] = Words("di e il la che in un per è non una sono del le si da mi ma con ho lo al della ci anche gli come io nel questo se più ti alla dei ha cosa essere tutto"),
		["pt"] = Words("de que e o a do da em um para é com não uma os no se na por mais as dos como mas foi ao ele das tem à seu sua ou ser quando muito há nos já está eu também só pelo pela até isso"),
		["nl"] = Words("de en van het een in is dat op te zijn met voor niet aan er die ook als bij door om maar dan nog wel uit naar hij zij we ik u je heeft worden kan"),
		["sv"] = Words("och i att det som en på är av för med till den har de inte om ett han men var jag sig från vi så kan man när år säger hon under också efter eller"),
		["da"] = Words("og i at det en til er som på de med han af for ikke der var mig sig men et har om vi min havde ham hun nu over da fra du ud sin dem os op man hans hvor eller"),
		["no"] = Words("og i det som på er en til å av for med har de ikke at den vi jeg men om et var seg fra kan ble han hun så når ut også skal eller"),
		["fi"] = Words("ja on ei se että hän oli olen mutta kun niin kuin jo ole mitä tai vain sen myös ovat tämä joka olla minä sinä me te he nyt sitten"),
		["pl"] = Words("i w nie na się z do to że jest co jak o ale za po tak od już go jego jej przez czy tylko może są był była być ich dla mnie tym"),
		["cs"] = Words("a v se na je že to s z do o k i jako ale by jsem jsou za pro není jeho tak už byl byla být po jak když nebo ve tím také"),
		["sk"] = Words("a v sa na je že to s z do o k i ako ale by som sú za pre nie jeho tak už bol bola byť po keď alebo aj"),
		["hu"] = Words("a az és hogy nem is egy meg van ez de csak azt már mint volt kell még el ha ki mi ezt vagy után"),
		["ro"] = Words("și de la în cu pe nu că o un a din este care pentru să se mai sau dar fost sunt acest"),
		["tr"] = Words("ve bir bu da de için ile çok ne daha gibi ama o en var olarak kadar sonra mı ben sen biz"),
		["id"] = Words("dan yang di itu dengan untuk tidak ini dari dalam akan pada juga saya ke karena ada mereka kami kita"),
		["hr"] = Words("i je u da se na za su od sa kao što ali to nije iz bi će ili"),
		["lt"] = Words("ir kad yra į su ne tai bet iš už apie kaip buvo jo jos"),
	};

	/// <summary>
	/// Used instead of the Latin table when Cyrillic letters are more than half of all letters.
	/// </summary>
	private static readonly Dictionary<string, HashSet<string>> CyrillicWords = new Dictionary<string, HashSet<string>>
	{
		["ru"] = Words("и в не на я что он с как а то все она так его но да ты к у же вы за бы по только ее мне было вот от меня еще нет о из ему теперь когда это"),
		["uk"] = Words("і в не на що я він з як а та це все вона так його але ти до у же ви за би по тільки її мені було від мене ще ні про із йому коли є"),
		["bg"] = Words("и в не на да се че е с за от как това по са ще но аз той тя ти ние вие те го я ли при"),
		["sr"] = Words("и у је да се на за су од са као што али то није из би ће или"),
	};

	/// <summary>The two-letter code of the text's language, or null when it cannot be told.</summary>
	public static string Detect(string text)
	{
		if (string.IsNullOrWhiteSpace(text))
			return null;
		if (text.Length > MaxSample)
			text = text.Substring(0, MaxSample);

		var scripts = CountScripts(text, out int letters);
		// Digits, spaces and punctuation are not letters, so "12:30 OK" has two letters and gives
		// null.
		if (letters < 10)
			return null;

		string byScript = LanguageOfScript(scripts, letters);
		if (byScript != null)
			return byScript;

		// Integer halving: with 31 letters the bar is 15, so 16 Cyrillic letters pick the Cyrillic
		// table; text led by any other script uses the Latin table.
		bool cyrillic = scripts.TryGetValue("cyrillic", out int c) && c > letters / 2;
		return ByWords(text, cyrillic ? CyrillicWords : LatinWords);
	}

	/// <summary>
	/// Splits on spaces and compares ordinally, so lookups match only because ByWords lowercases
	/// each word first.
	/// </summary>
	private static HashSet<string> Words(string words)
		=> new HashSet<string>(words.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), StringComparer.Ordinal);

	/// <summary>
	/// Each letter adds one to exactly one script, so the counts sum to letters; char.IsLetter is
	/// false for surrogate halves, so characters beyond U+FFFF are not counted.
	/// </summary>
	private static Dictionary<string, int> CountScripts(string text, out int letters)
	{
		var counts = new Dictionary<string, int>();
		letters = 0;
		foreach (char ch in text)
		{
			if (!char.IsLetter(ch))
				continue;
			letters++;
			string script = ScriptOf(ch);
			counts.TryGetValue(script, out int n);
			counts[script] = n + 1;
		}
		return counts;
	}

	/// <summary>
	/// Everything below U+0250 is Latin (for example 'é', U+00E9), and Latin Extended Additional is
	/// tested last; letters in no listed range, such as full-width Latin, count as "other".
	/// </summary>
	private static string ScriptOf(char ch)
	{
		int c = ch;
		if (c < 0x0250) return "latin";
		if (c >= 0x0370 && c <= 0x03FF) return "greek";
		if (c >= 0x0400 && c <= 0x052F) return "cyrillic";
		if (c >= 0x0530 && c <= 0x058F) return "armenian";
		if (c >= 0x0590 && c <= 0x05FF) return "hebrew";
		if (c >= 0x0600 && c <= 0x06FF) return "arabic";
		if (c >= 0x0900 && c <= 0x097F) return "devanagari";
		if (c >= 0x0980 && c <= 0x09FF) return "bengali";
		if (c >= 0x0E00 && c <= 0x0E7F) return "thai";
		if (c >= 0x10A0 && c <= 0x10FF) return "georgian";
		if (c >= 0x1100 && c <= 0x11FF || c >= 0xAC00 && c <= 0xD7AF || c >= 0x3130 && c <= 0x318F) return "hangul";
		if (c >= 0x3040 && c <= 0x30FF) return "kana";
		if (c >= 0x4E00 && c <= 0x9FFF || c >= 0x3400 && c <= 0x4DBF) return "han";
		if (c >= 0x1E00 && c <= 0x1EFF) return "latin";
		return "other";
	}

	private static string LanguageOfScript(Dictionary<string, int> scripts, int letters)
	{
		int Count(string script) => scripts.TryGetValue(script, out int n) ? n : 0;
		bool Dominant(string script) => Count(script) * 2 > letters;

		// Japanese is tested first because it mixes kana with Han: any kana and over a third
		// kana-and-Han decide it, so 30 letters with 4 kana and 8 Han give 12 > 10 and "ja".
		if (Count("kana") > 0 && Count("kana") + Count("han") > letters / 3) return "ja";
		// Dominant means strictly more than half, so 15 of 30 letters is not enough and at most
		// one script can win.
		if (Dominant("hangul")) return "ko";
		// Han without enough kana is answered with the script-qualified code "zh-Hans".
		if (Dominant("han")) return "zh-Hans";
		if (Dominant("greek")) return "el";
		if (Dominant("hebrew")) return "he";
		if (Dominant("arabic")) return "ar";
		if (Dominant("thai")) return "th";
		if (Dominant("devanagari")) return "hi";
		if (Dominant("bengali")) return "bn";
		if (Dominant("armenian")) return "hy";
		if (Dominant("georgian")) return "ka";
		// Latin, Cyrillic and "other" letters fall through to the word count.
		return null;
	}

	private static string ByWords(string text, Dictionary<string, HashSet<string>> languages)
	{
		var hits = languages.Keys.ToDictionary(k => k, k => 0);
		var word = new StringBuilder();
		int words = 0;

		void Flush()
		{
			if (word.Length == 0)
				return;
			// Lowercasing uses the invariant culture to match the lowercase tables; a Turkish
			// capital 'I' becomes 'i', not 'ı'.
			string w = word.ToString().ToLower(CultureInfo.InvariantCulture);
			word.Clear();
			words++;
			foreach (var language in languages)
			{
				if (language.Value.Contains(w))
					hits[language.Key]++;
			}
		}

		foreach (char ch in text)
		{
			// A word is a run of letters and apostrophes, so "don't" stays one word and matches no
			// table.
			if (char.IsLetter(ch) || ch == '\'')
				word.Append(ch);
			else
				Flush();
		}
		// Scores the last word when the text ends without a separator.
		Flush();

		var best = hits.OrderByDescending(p => p.Value).ToList();
		// An empty table or a best score under MinimumHits gives null; two hits for "en" and none
		// elsewhere is not enough.
		if (best.Count == 0 || best[0].Value < MinimumHits)
			return null;
		// A tie between the two best gives no answer.
		if (best.Count > 1 && best[1].Value == best[0].Value)
			return null;
		// Reached only with a strict leader: "sv" 5 and "no" 4 gives "sv".
		return best[0].Key;
	}
}
