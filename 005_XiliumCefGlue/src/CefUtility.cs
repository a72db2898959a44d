/*
 * Static helpers for the WebKit-based CEF layer: extension methods that translate WebKit
 * navigation information and menus into CEF types, text formatting of CEF and JavaScript values
 * for logging, and a logger. The formatters pass each value through LeftCondensed, which collapses
 * whitespace and truncates. WriteLine writes to the console and to a temp-directory log file
 * created on first use, each switched by its own static flag. The WebScriptObject helpers inject
 * small JavaScript functions into the document to read properties and their types, and
 * requestCounter and the log path are process-wide static state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using AppKit;
using Foundation;
using ObjCRuntime;
using WebKit;

namespace Xilium.CefGlue
{
    internal static class CefUtility
    {
        /// <summary>
        /// The request argument is ignored; the static counter is incremented before use, so the
        /// first call yields 1 and later calls count up.
        /// </summary>
        public static NSObject ToIdentifier(this NSUrlRequest request)
        {
            return new NSNumber(++requestCounter);
        }

        public static readonly NSString WebActionNavigationTypeKey = new NSString("WebActionNavigationTypeKey"); // WebActionNavigationTypeKey is defined in webkit/WebKit/WebKit.h as "WebActionNavigationTypeKey"
        /// <summary>
        /// Returns Other when the key is absent or its value is not an NSNumber; otherwise the
        /// stored integer is cast to WebNavigationType.
        /// </summary>
        public static WebNavigationType GetNavigationType(this WebNavigationPolicyEventArgs e)
        {
            NSObject o;
            NSNumber n;
            if (e.ActionInformation.TryGetValue(WebActionNavigationTypeKey, out o) &&
                (n = o as NSNumber) != null)
            {
                return (WebNavigationType)n.Int32Value;
            }
            return WebNavigationType.Other;
        }

        public static CefNavigationType GetCefNavigationType(this WebNavigationPolicyEventArgs e)
        {
            return ToCefNavigationType(GetNavigationType(e));
        }

        public static CefTransitionType GetCefTransitionType(this WebNavigationPolicyEventArgs e)
        {
            return ToCefTransitionType(GetNavigationType(e));
        }

        /// <summary>
        /// A one-to-one mapping; any value not listed also becomes Other.
        /// </summary>
        public static CefNavigationType ToCefNavigationType(this WebNavigationType type)
        {
            switch (type)
            {
                case WebNavigationType.LinkClicked: return CefNavigationType.LinkClicked;
                case WebNavigationType.FormSubmitted: return CefNavigationType.FormSubmitted;
                case WebNavigationType.BackForward: return CefNavigationType.BackForward;
                case WebNavigationType.Reload: return CefNavigationType.Reload;
                case WebNavigationType.FormResubmitted: return CefNavigationType.FormResubmitted;
                case WebNavigationType.Other: return CefNavigationType.Other;
                default:
                    return CefNavigationType.Other;
            }
        }

        /// <summary>
        /// Starts from Link and ORs in flags by type, e.g. FormResubmitted gives
        /// Link|FormSubmit|Reload; LinkClicked ORs in Link again, and an unlisted value leaves Link
        /// alone.
        /// </summary>
        public static CefTransitionType ToCefTransitionType(this WebNavigationType type)
        {
            var r = CefTransitionType.Link; // When using WebNavigationStarting delegate "WebActionNavigationTypeKey" key is not in the navigation information - that's probably why it was never tested but in WebLoadStarted it is there...

            switch (type)
            {
                case WebNavigationType.LinkClicked: r |= CefTransitionType.Link; break;
                case WebNavigationType.FormSubmitted: r |= CefTransitionType.FormSubmit; break;
                case WebNavigationType.BackForward: r |= CefTransitionType.ForwardBackFlag; break;
                case WebNavigationType.Reload: r |= CefTransitionType.Reload; break;
                case WebNavigationType.FormResubmitted: r |= CefTransitionType.FormSubmit | CefTransitionType.Reload; break;
                case WebNavigationType.Other: r |= CefTransitionType.Explicit; break;
            }

            return r;
        }

        /// <summary>
        /// Collapses whitespace runs; the same instance is also the lock object that serializes
        /// log-file writes in WriteLine.
        /// </summary>
        public static readonly Regex trimmer = new Regex(@"\s+", RegexOptions.Compiled);
        /// <summary>
        /// Length above which LeftCondensed appends "...", and the per-argument limit when a
        /// process message is formatted.
        /// </summary>
        public static int TrimLength { get; set; } = 1024;

        public static bool ShouldWriteToConsole { get; set; } = false;
        public static bool ShouldWriteToLogFile { get; set; } = false;

        private static string logPath = null;

        /// <summary>
        /// Read and incremented by ToIdentifier; it counts across all requests in the process.
        /// </summary>
        public static long requestCounter = 0;

        /// <summary>
        /// Null becomes empty, whitespace runs become single spaces, and the text is cut to l
        /// characters. The suffix depends on TrimLength, not l: with l=64 and TrimLength=1024, a
        /// 100-character string returns its first 64 characters with no suffix, while a
        /// 2000-character one also gets "...".
        /// </summary>
        public static string LeftCondensed(string s, int l = 255) // Using 256 this can result in "…" character when printing to NSLog and I don't want to know why :-)
        {
            s = s == null ? "" : trimmer.Replace(s.ToString(), " ");

            return s.Substring(0, Math.Min(s.Length, l)) + (s.Length > TrimLength ? "..." : "");
        }

        /// <summary>
        /// Calls are removed by the compiler unless DEBUG is defined, and the body is empty, so it
        /// has no effect in either case.
        /// </summary>
        [Conditional("DEBUG")]
        public static void NotImplemented(MethodBase method)
        {
        }
        
        /// <summary>
        /// AppendFormat turns "{{" into "{", but Append copies "] }}" literally; e.g. name ping
        /// with arguments 1 and x yields { Name=ping, Args=[1, x] }}. Each argument is condensed to
        /// TrimLength.
        /// </summary>
        public static string ToString(CefProcessMessage m)
        {
            var builder = new StringBuilder();

            builder.AppendFormat("{{ Name={0}, Args=[", m.Name);
            for (int i = 0; i < m.Arguments.Count; i++)
            {
                builder.Append(LeftCondensed(ToString(m.Arguments.GetValue(i)), TrimLength));
                if (i != m.Arguments.Count - 1) builder.Append(", ");
            }
            builder.Append("] }}");

            return builder.ToString();
        }

        /// <summary>
        /// Scalars and dictionaries are rendered as values; any other value type is rendered as its
        /// enum name.
        /// </summary>
        public static string ToString(CefValue v)
        {
            switch (v.GetValueType())
            {
                case CefValueType.Bool: return (v.GetBool()).ToString();
                case CefValueType.Int: return (v.GetInt()).ToString();
                case CefValueType.Double: return (v.GetDouble()).ToString();
                case CefValueType.String: return v.GetString();
                case CefValueType.Dictionary: return v.GetDictionary().ToString();
            }
            return v.GetValueType().ToString();
        }

        /// <summary>
        /// The checks run in this order and the first true one decides. Strings are quoted, dates
        /// use year-month-day hour:minute:second, functions become name(), arrays go through
        /// PrintArray with 64 characters per element, and anything unmatched gives "unknown".
        /// </summary>
        public static string ToString(CefV8Value v)
        {
            if (v.IsBool) return v.GetBoolValue().ToString();
            else if (v.IsArray) return PrintArray(v, 64);
            else if (v.IsDate) return v.GetDateValue().ToString("yyyy-MM-dd HH:mm:ss");
            else if (v.IsDouble) return v.GetDoubleValue().ToString();
            else if (v.IsFunction) return v.GetFunctionName() + "()";
            else if (v.IsInt) return v.GetIntValue().ToString();
            else if (v.IsNull) return "null";
            else if (v.IsUndefined) return "undefined";
            else if (v.IsUInt) return v.GetUIntValue().ToString();
            else if (v.IsUserCreated) return "<user created>";
            else if (v.IsString) return "\"" + v.GetStringValue() + "\"";

            return "unknown";
        }

        private static readonly NSString lengthKey = new NSString("length");
        /// <summary>
        /// The JavaScript length is read through key-value coding; when a is null or length is not
        /// a number the result is "[]". Each element is condensed to maxChars and separated by ",
        /// ".
        /// </summary>
        public static string PrintValues(WebScriptObject a, int maxChars = 64) // This is for array-like objects, e.g. arguments in JS function
        {
            var builder = new StringBuilder("[");
            
            if (a?.ValueForKey(lengthKey) is NSNumber l)
            {
                for (int i = 0; i < l.Int32Value; i++)
                {
                    var e = a.WebScriptValueAtIndex(i);
                    builder.Append(LeftCondensed(e?.ToString() ?? String.Empty, maxChars));
                    if (i != l.Int32Value - 1) builder.Append(", ");
                }
            }

            builder.Append("]");

            return builder.ToString();
        }

        /// <summary>
        /// Walks the keys in the order returned and joins items with a bare comma; nested arrays
        /// recurse through ToString, with each level condensed to maxChars.
        /// </summary>
        public static string PrintArray(CefV8Value a, int maxChars = 64)
        {
            string sep = "";
            var builder = new StringBuilder("[");
            
            var keys = a.GetKeys();
            foreach (var key in keys)
            {
                builder.Append(sep); sep = ",";
                var x = a.GetValue(key);
                builder.Append(LeftCondensed(ToString(x), maxChars));
            }

            builder.Append("]");

            return builder.ToString();
        }

        /// <summary>
        /// Each element is condensed to 64 characters and joined with ", ".
        /// </summary>
        public static string ToString(CefV8Value[] a)
        {
            var builder = new StringBuilder("[");

            for (int i = 0; i < a.Length; i++)
            {
                var e = a[i];
                builder.Append(LeftCondensed(ToString(e), 64));
                if (i != a.Length - 1) builder.Append(", ");
            }

            builder.Append("]");

            return builder.ToString();
        }

        /// <summary>
        /// Same layout as the CefV8Value overload, using each object's own ToString.
        /// </summary>
        public static string ToString(object[] a)
        {
            var builder = new StringBuilder("[");

            for (int i = 0; i < a.Length; i++)
            {
                var e = a[i];
                builder.Append(LeftCondensed(e.ToString(), 64));
                if (i != a.Length - 1) builder.Append(", ");
            }

            builder.Append("]");

            return builder.ToString();
        }

        public static void WriteLine(string line)
        {
            // Writing to the log file is synchronized so lines from multiple threads don't get scattered.
            if (ShouldWriteToConsole) Console.WriteLine(line);
            // The log path is fixed on first use and kept for the life of the process; each line
            // opens the file, appends and closes it.
            if (ShouldWriteToLogFile)
            {
                lock (trimmer)
                {
                    if (logPath == null)
                    {
                        // We need to create the log file.
                        var tempPath = Path.GetTempFileName(); // The file is already created but it's empty - beware if you want to copy it or rely on GetTempFileName() for creating some temp file of your own!
                        var tempFilename = Path.GetFileName(tempPath);
                        // The log sits beside the temp file: its name is a fixed prefix, the temp
                        // file name and ".txt", so tmpA1.tmp in /tmp/ gives a log in /tmp/ ending
                        // in tmpA1.tmp.txt.
                        var dir = tempPath.Substring(0, tempPath.Length - tempFilename.Length);

                        logPath = dir + "zaltavik-" + tempPath.Substring(dir.Length) + ".txt";
                        Console.WriteLine("CefUtility - creating log file: \"" + logPath + "\"");
                    }

                    using (StreamWriter sw = File.AppendText(logPath))
                    {
                        sw.WriteLine(line);
                    }
                }
            }
        }

        public static void WriteLineIf(bool condition, string line)
        {
            if (condition) WriteLine(line);
        }

        /// <summary>
        /// The helper is redefined on the document on every call; when the script does not return a
        /// WebScriptObject, the value is read through key-value coding instead of JavaScript
        /// indexing.
        /// </summary>
        public static NSObject ValueForKey(WebScriptObject wso, string key)
        {
            var window = wso.EvaluateWebScript("document.getVal__ = function(instance,key) {{ return instance[key]; }}; document;") as WebScriptObject; // Add a custom funcion right at the document scripting context and return the document (=window) object
            if (window != null)
                return window.CallWebScriptMethod("getVal__", new NSObject[] { wso, new NSString(key) }); // Call our custom function to get the key from the instance and bypass the Objective-C dictionary stuff

            return wso.ValueForKey(new NSString(key)); // Fallback to the classic Objective-C way
        }

        /// <summary>
        /// Uses the same injection; returns the JavaScript typeof string, or "undefined" when the
        /// helper cannot be installed or the call returns null.
        /// </summary>
        public static string ValueTypeForKey(WebScriptObject wso, string key)
        {
            var window = wso.EvaluateWebScript("document.typeOf__ = function(instance,key) {{ return typeof instance[key]; }}; document;") as WebScriptObject;
            return window?.CallWebScriptMethod("typeOf__", new NSObject[] { wso, new NSString(key) })?.ToString() ?? "undefined";
        }

        /// <summary>
        /// Converts the items in order, keeping only each item's label and represented object.
        /// </summary>
        public static NSMenuItem[] ToNSMenuItems(this CefMenuModel self)
        {
            var list = new List<NSMenuItem>(self.items.Count);
            foreach (var item in self.items)
                list.Add(item.ToNSMenuItem());
            
            return list.ToArray();
        }

        public static NSMenuItem ToNSMenuItem(this MenuItem self)
        {
            var o = new NSMenuItem(self.label);
            o.RepresentedObject = self.representedObject;
            return o;
        }

        internal static NSUrlRequest GetRequestSafe(this WebDataSource webDataSource)
        {
            // Sends the request selector directly and wraps the raw handle; the as-cast yields
            // null if the wrapper is not an NSUrlRequest.
            var sel = Selector.GetHandle("request");
            var requestHandle = Messaging.IntPtr_objc_msgSend(webDataSource.Handle, sel);
            // The NSUrlRequest has no public API how to create the subclass from a handle so we do it ourselves and we need to cast it in a generic way
            // This bypasses the NotImplementedException in internal Runtime.GetNSObject(IntPtr ptr, bool owns) method
            var o = Runtime.GetNSObject(requestHandle) as NSUrlRequest; // Let the NSDataSource itself take care to release all of its resources
            return o;
        }
    }
}
