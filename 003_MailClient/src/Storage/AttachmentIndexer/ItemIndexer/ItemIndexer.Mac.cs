/*
 * Pulls searchable plain text out of an attachment stream on macOS, picking an extractor from the
 * uniform type that the file extension maps to. ExtractText hands the stream factory to PDFKit,
 * NSAttributedString, a MIME parser, or the vCard, iCalendar and note readers. Any other
 * recognised type goes to a native SearchKit term extractor that works on a temporary file. The
 * vCard, iCalendar and note paths share VObjectExtensions, which walks a component tree and passes
 * each selected text value to a callback that joins values with ", ". Each extractor opens the
 * stream by calling the factory itself and disposes it when done.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using CoreFoundation;
using Foundation;
using MacApi.CoreServices;
using MacApi.Foundation;
using MailClient.Mail;
using MailClient.Schedule;
using MailClient.Utils;
using MailClient.VObject;
using MailClient.VObject.Properties;
using ObjCRuntime;
using PdfKit;
using Values = MailClient.VObject.Values;

namespace MailClient.Storage.AttachmentIndexer.ItemIndexer;

public class ItemIndexer : IItemIndexer
{
    /// <summary>
    /// Native entry point in the "Indexer" library: takes a CFURL handle and returns a CFArray
    /// handle of CFString terms, which ExtractTermsWithSearchKit converts to managed strings.
    /// </summary>
    [DllImport("Indexer", EntryPoint = "extractTermsFromUrl")]
    private static extern IntPtr extractTermsFromUrl(IntPtr url);

    /// <summary>
    /// One empty attributes instance, with no options set, is shared by every NSAttributedString
    /// load.
    /// </summary>
    private static readonly NSAttributedStringDocumentAttributes defaultOptions = new NSAttributedStringDocumentAttributes();

    /// <summary>
    /// Any exception from an extractor is swallowed, so callers only ever see either text or null.
    /// An extension with or without a leading dot, in any case, maps to the same type.
    /// </summary>
    /// <summary>Raised for each attachment before its file type is checked.</summary>
    public event EventHandler<IndexingItemEventArgs> BeforeFilter;

    /// <summary>
    /// The checks run in a fixed order and the first match wins, so PDF is tested before
    /// NSAttributedString support. For example, ".PDF" becomes "pdf", conforms to the PDF type and
    /// goes to ExtractTextFromPdf. An extension with no uniform type returns null. BeforeFilter is
    /// raised outside the try block, so an exception from a handler is not swallowed.
    /// </summary>
    public string ExtractText(string extension, Func<Stream> s, IndexingItem indexingItem)
    {
        BeforeFilter?.Invoke(this, new IndexingItemEventArgs(indexingItem));

        try
        {
            // Drains the Objective-C objects autoreleased during extraction when the block exits.
            using (new NSAutoreleasePool())
            {
                var sanitizedExtension = extension.TrimStart('.').ToLowerInvariant();

                var type = UTType.CreateFromExtension(sanitizedExtension);

                if (type == null)
                    return null;

                if (type.ConformsTo(UTTypes.Pdf))
                {
                    return ExtractTextFromPdf(s);
                }
                else if (type.IsSupportedByNSAttributedString())
                {
                    return ExtractTextWithAttributedString(s);
                }
                else if (type.ConformsTo(UTTypes.EmailMessage))
                {
                    return ExtractTextFromEml(s);
                }
                else if (type.ConformsTo(UTTypes.VCard))
                {
                    return ExtractTextFromVcf(s);
                }
                else if (type.ConformsTo(UTTypes.CalendarEvent))
                {
                    return ExtractTextFromIcs(s);
                }
                else if (sanitizedExtension == "note")
                {
                    return ExtractTextFromNote(s);
                }

                // Fallback for every other recognised type.
                return ExtractTextWithSearchKit(s, indexingItem);
            }
        }
        catch (Exception)
        {
            // no text extracted
        }

        // Reached only when an extractor threw.
        return null;
    }

    private string ExtractTextFromPdf(Func<Stream> s)
    {
        using (var stream = s())
        using (var data = NSData.FromStream(stream))
        using (var pdf = new PdfDocument(data))
        {
            return pdf?.Text;
        }
    }

    private string ExtractTextWithAttributedString(Func<Stream> s)
    {
        using (var stream = s())
        using (var data = NSData.FromStream(stream))
        using (var attr = new NSAttributedString(data, defaultOptions, out _, out var _))
        {
            return attr?.Value;
        }
    }

    private string ExtractTextFromEml(Func<Stream> s)
    {
        string[] types = { "text/plain", "text/html" };

        using (var stream = s())
        {
            var parser = new MailParser(stream);
            // Within each body, text/plain is tried before text/html, so HTML is used only when a
            // body has no plain representation.
            string result = parser.MimeStructure.ReadContent(types, out var mediaType);

            // only plaintext or html as fallback are supported
            if (mediaType != null && result != null)
            {
                // HTML is flattened to plain text. Any other media type, including the empty
                // string that ReadContent reports when nothing matched, yields null.
                if (mediaType.EndsWith("html", StringComparison.OrdinalIgnoreCase))
                {
                    return HtmlConversion.HtmlConversion.MakePlainText(result);
                }
                else if (mediaType.EndsWith("plain", StringComparison.OrdinalIgnoreCase))
                {
                    return result;
                }
            }
        }

        return null;
    }

    private string ExtractTextFromVcf(Func<Stream> s)
    {
        var result = new StringBuilder();

        // One Card instance is reused for every card loaded from the stream.
        var card = new Card();
        using (var stream = s())
        using (var reader = new CardReader(stream))
        {
            // Declared outside the loop, so values from all cards in the file end up in one ",
            // "-joined string.
            string separator = "";

            while (!reader.EndOfStream)
            {
                reader.LoadCard(card);
                card.IterateTextValues((text, _, _, _) =>
                {
                    result.Append(separator).Append(text);
                    separator = ", ";
                }, null, options: VObjectExtensions.Options.Indexable);
            }

            // Returns null rather than an empty string when no value passed the filters.
            return result.Length != 0 ? result.ToString() : null;
        }
    }

    private string ExtractTextFromIcs(Func<Stream> s)
    {
        var result = new StringBuilder();
        using var stream = s();
        // The whole stream is parsed as a single calendar whose nested components are walked by
        // IterateTextValues.
        var calendar = new Calendar(new StreamReader(stream));
        string separator = "";
        calendar.IterateTextValues((text, _, _, _) =>
        {
            result.Append(separator).Append(text);
            separator = ", ";
        }, null, options: VObjectExtensions.Options.Indexable);
        return result.Length != 0 ? result.ToString() : null;
    }

    private string ExtractTextFromNote(Func<Stream> s)
    {
        var result = new StringBuilder();
        using var stream = s();
        using var reader = new NoteReader(new StreamReader(stream));

        while (!reader.EndOfStream)
        {
            // A FormatException is logged to the console and reader.Recover is called so the loop
            // can continue with the next note. Other exceptions propagate to the catch in
            // ExtractText.
            try
            {
                var note = new MailClient.VObject.Note();
                reader.LoadNote(note);
                string separator = "";
                note.IterateTextValues((text, _, _, _) =>
                {
                    result.Append(separator).Append(text);
                    separator = ", ";
                }, null, options: VObjectExtensions.Options.Indexable);
            }
            catch (FormatException ex)
            {
                System.Console.WriteLine($"Failed extracting text from note attachment: {ex}");
                reader.Recover();
            }
        }

        return result.Length != 0 ? result.ToString() : null;
    }

    // SearchKit has the benefit that it can extract text from other unsupported file types and from text files (e.g. .note)
    // But it will not extract text from PDF or from .rtf
    // minimum size to index with SearchKit SKIndexCreateWithURL is 1024B
    private string ExtractTextWithSearchKit(Func<Stream> s, IndexingItem indexingItem)
    {
        // SearchKit reads from a file path, so the stream is copied to a temporary file named
        // after the attachment. The finally block deletes that file whether extraction succeeds or
        // throws.
        string path = TemporaryFilesManager.GetTemporaryFileName(indexingItem.FileName, false);
        try
        {
            // need actual file unless you call SKIndexCreateWithMutableData

            using (var stream = s())
            using (var file = new FileStream(path, FileMode.Create))
                stream.CopyTo(file);

            var url = new NSUrl(path, false);
            string[] terms = ExtractTermsWithSearchKit(url);

            // Terms are joined with single spaces; no terms gives null.
            return terms.Length != 0 ? string.Join(" ", terms) : null;
        }
        finally
        {
            File.Delete(path);
        }
    }

    // https://developer.apple.com/library/archive/documentation/UserExperience/Conceptual/SearchKitConcepts/searchkit_basics/searchkit_basics.html#//apple_ref/doc/uid/TP40002922-SW1

    private string[] ExtractTermsWithSearchKit(NSUrl url)
    {
        // A null CFString element becomes an empty string, and a null array becomes an empty
        // array, so callers can always check Length.
        return CFArray.ArrayFromHandleFunc(extractTermsFromUrl(url.Handle), h => CFString.FromHandle(h) ?? string.Empty) ?? Array.Empty<string>();
    }
}

internal static class MessageExtensions
{
    /// <summary>
    /// Walks the message bodies in order and, for each body, the preferred types in order; the
    /// first representation found ends the search. Its content is decoded with the charset from its
    /// Content-Type. When nothing matches, mediaType is the empty string and the result is null.
    /// </summary>
    public static string ReadContent(this IMimePart mimePart, string[] preferredTypes, out string mediaType)
    {
        foreach (var body in new MailView(mimePart).Bodies)
        {
            foreach (var type in preferredTypes)
            {
                var r = body.GetBestRepresentation(type);

                if (r != null)
                {
                    mediaType = r.ContentType.MediaType;
                    using var reader = new StreamReader(r.ContentStream, CharsetEncoding.GetEncoding(r.ContentType.CharSet));
                    return reader.ReadToEnd();
                }
            }
        }

        mediaType = string.Empty;
        return null;
    }
}

internal static class VObjectExtensions
{
    private const Options DefaultOptions = VObjectExtensions.Options.Indexable;

    /// <summary>
    /// Values combine as bits: Indexable | Custom (3) accepts a property that is either in the
    /// indexable list or X- prefixed. Empty also lets empty text values through.
    /// </summary>
    [Flags]
    [SuppressMessage("Design", "CA1027:Mark enums with FlagsAttribute", Justification = "Zero-value is also valid.")]
    public enum Options
    {
        Indexable = 1,
        Custom = 2,
        All = 4,
        Empty = 8
    }

    internal delegate void PropertyHandler(Property property, List<Component> parents);
    internal delegate void TextValueHandler(string text, Property property, Parameter parameter, List<Component> parents);

    /// <summary>
    /// Depth-first walk that visits a component's own properties before recursing into its child
    /// components. When parents is given it works as a stack: the component is pushed on entry and
    /// popped in finally, so during each handler call the list holds the path from the root to the
    /// owning component. With null parents nothing is tracked.
    /// </summary>
    public static void IterateProperties(this Component component, PropertyHandler handler, List<Component> parents = null, Options options = DefaultOptions)
    {
        parents?.Add(component);
        try
        {
            foreach (var p in component.Properties)
            {
                Call(handler, p, parents, options);
            }

            foreach (var c in component.Components)
            {
                IterateProperties(c, handler, parents, options);
            }
        }
        finally
        {
            parents?.RemoveAt(parents.Count - 1);
        }
    }

    private static void Call(PropertyHandler handler, Property property, List<Component> parents, Options options)
    {
        // All accepts every property, Indexable accepts names in Indexables, and Custom accepts X-
        // names. The Empty flag plays no part in property selection.
        if (options.HasFlag(VObjectExtensions.Options.All)
            || (options.HasFlag(VObjectExtensions.Options.Indexable) && property.IsIndexable())
            || options.HasFlag(VObjectExtensions.Options.Custom) && property.IsCustom())
        {
            handler(property, parents);
        }
    }

    /// <summary>
    /// A fresh list is always passed as parents, so the handler sees the component path even though
    /// this method's own parents argument is not used for it.
    /// </summary>
    public static void IterateTextValues(this Component component, TextValueHandler handler, List<Component> parents = null, Options options = DefaultOptions)
    {
        var p = new List<Component>();
        IterateProperties(component, (property, parents) =>
        {
            // X-ALT-DESC holds HTML: it is flattened to plain text and passed as one value, and
            // the early return skips its raw values and parameters.
            if (property.Name == "X-ALT-DESC" && property is TextProperty tp)
            {
                var htmlText = HtmlConversion.HtmlConversion.MakePlainText(tp.Text);
                Call(handler, htmlText, property, parents, options);
                return;
            }
            foreach (var value in property.Values)
            {
                if (value is Values.Text text)
                {
                    Call(handler, text.Value, property, parents, options);
                }
                else if (value is Values.StructuredText stext)
                {
                    // Structured values such as N or ADR are visited field by field, and each
                    // string within a field is passed separately.
                    foreach (var pair in stext.Value)
                    {
                        foreach (var v in pair)
                        {
                            Call(handler, v, property, parents, options);
                        }
                    }
                }
                else if (value is Values.Uri uri)
                {
                    Call(handler, uri.Value, property, parents, options);
                }
                else if (value is Values.CalAddress calAddress)
                {
                    Call(handler, calAddress.Address.OriginalString, property, parents, options);
                }
            }

            // Parameter values are passed together with their Parameter, which lets Call filter
            // them by name.
            foreach (var par in property.Parameters)
            {
                Call(handler, par.Value, property, parents, options, par);
            }
        }, p, options);
    }

    private static void Call(TextValueHandler handler, string text, Property property, List<Component> parents, Options options, Parameter parameter = null)
    {
        // True means the handler is called: text passes when it is non-empty or the Empty flag is
        // set. With the Indexable flag, a parameter's name must also be in Indexables; for
        // example, a CN parameter on ATTENDEE passes, while a parameter not in the list is
        // dropped.
        bool empty = options.HasFlag(VObjectExtensions.Options.Empty) || !string.IsNullOrEmpty(text);

        if (parameter != null)
        {
            empty = empty && (!options.HasFlag(VObjectExtensions.Options.Indexable) || parameter.IsIndexable());
        }

        if (empty)
        {
            handler(text, property, parameter, parents);
        }
    }

    public static bool IsIndexable(this Property property)
    {
        return Indexables.Contains(property.Name);
    }

    public static bool IsIndexable(this Parameter parameter)
    {
        return Indexables.Contains(parameter.Name);
    }

    public static bool IsCustom(this Property property)
    {
        // Any name beginning with "X-" counts as custom, including X-ALT-DESC.
        return property.Name.StartsWith("X-");
    }

    /// <summary>
    /// One list serves both property names (such as SUMMARY) and parameter names (such as CN),
    /// because both IsIndexable overloads look names up in it.
    /// </summary>
    static readonly string[] indexableProperties =
    {
        "SOURCE", "NAME", "FN", "N", "NICKNAME", "ADR", "LABEL", "TEL", "EMAIL", "IMPP", "TITLE", "ROLE", "AGENT", "ORG", "RELATED", "NOTE", "URI",
        "URL", "FBURL", "CALADRURI", "CALURI", "CATEGORY", "COMMENT", "CONTACT", "DESCRIPTION", "LOCATION", "RESOURCES", "SUMMARY", "RELATED-TO",
        "URL", "N",
        "CN", "ORGANIZER", "ATTENDEE", "BODY", "X-ALT-DESC"
    };

    static HashSet<string> indexables;
    /// <summary>
    /// The set is built from the array on first access and cached; duplicate entries in the array
    /// collapse into one.
    /// </summary>
    private static HashSet<string> Indexables => indexables ??= new HashSet<string>(indexableProperties);
}
