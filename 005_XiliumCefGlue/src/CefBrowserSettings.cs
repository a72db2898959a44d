/*
 * Holds browser settings in which the font families and sizes are read from WebKit's standard
 * WebPreferences when the object is built and can then be changed. Most other options are fixed
 * getters whose setters throw the value away. Callers can change the fonts, WindowlessFrameRate
 * and DefaultEncoding. Writing any CefState property, BackgroundColor or AcceptLanguageList has no
 * effect, and reading them returns the constants below.
 */
#nullable disable

using WebKit;

namespace Xilium.CefGlue
{
    public sealed class CefBrowserSettings
    {
        /// <summary>
        /// The constructor never assigns this, so it stays 0 until a caller sets it.
        /// </summary>
        public int WindowlessFrameRate { get; set; }
        public string StandardFontFamily { get; set; }
        public int DefaultFontSize { get; set; }
        public string FixedFontFamily { get; set; }
        public int DefaultFixedFontSize { get; set; }
        public string SerifFontFamily { get; set; }
        public string SansSerifFontFamily { get; set; }
        public string CursiveFontFamily { get; set; }
        public string FantasyFontFamily { get; set; }
        public int MinimumFontSize { get; set; }
        public int MinimumLogicalFontSize { get; set; }

        /// <summary>
        /// Each of these returns a constant and has an empty setter, so an assigned value is lost;
        /// for example, setting Java to Enabled still reads back as Disabled.
        /// </summary>
        public CefState RemoteFonts { get => CefState.Default; set { } }
        public CefState JavaScript { get => CefState.Enabled; set { } }
        public CefState JavaScriptOpenWindows { get => CefState.Enabled; set { } }
        public CefState JavaScriptCloseWindows { get => CefState.Enabled; set { } }
        public CefState JavaScriptAccessClipboard { get => CefState.Enabled; set { } }
        public CefState JavaScriptDomPaste { get => CefState.Enabled; set { } }
        public CefState CaretBrowsing { get => CefState.Enabled; set { } }
        public CefState Java { get => CefState.Disabled; set { } }
        public CefState Plugins { get => CefState.Enabled; set { } }
        public CefState UniversalAccessFromFileUrls { get => CefState.Enabled; set { } }
        public CefState FileAccessFromFileUrls { get => CefState.Enabled; set { } }
        public CefState WebSecurity { get => CefState.Enabled; set { } }
        public CefState ImageLoading { get => CefState.Enabled; set { } }
        public CefState ImageShrinkStandaloneToFit { get => CefState.Enabled; set { } }
        public CefState TextAreaResize { get => CefState.Enabled; set { } }
        public CefState TabToLinks { get => CefState.Enabled; set { } }
        public CefState LocalStorage { get => CefState.Enabled; set { } }
        public CefState Databases { get => CefState.Enabled; set { } }
        public CefState ApplicationCache { get => CefState.Enabled; set { } }
        public CefState WebGL { get => CefState.Enabled; set { } }
        /// <summary>
        /// A new CefColor is built on every read, with all four components at 255, so changes made
        /// to a returned instance are not kept.
        /// </summary>
        public CefColor BackgroundColor { get => new CefColor(255, 255, 255, 255); set { } }
        /// <summary>
        /// Unlike its neighbours, this is a real auto-property: it starts as "UTF-8" and keeps
        /// whatever a caller assigns.
        /// </summary>
        public string DefaultEncoding { get; set; } = "UTF-8";
        public string AcceptLanguageList { get => ""; set { } }

        public CefBrowserSettings()
        {
            // The font values are read once here; later changes to StandardPreferences do not
            // reach an instance that already exists.
            var pref = WebPreferences.StandardPreferences;

            StandardFontFamily = pref.StandardFontFamily;
            DefaultFontSize = pref.DefaultFontSize;
            FixedFontFamily = pref.FixedFontFamily;
            DefaultFixedFontSize = pref.DefaultFixedFontSize;
            SerifFontFamily = pref.SerifFontFamily;
            SansSerifFontFamily = pref.SansSerifFontFamily;
            CursiveFontFamily = pref.CursiveFontFamily;
            FantasyFontFamily = pref.FantasyFontFamily;
            MinimumFontSize = pref.MinimumFontSize;
            MinimumLogicalFontSize = pref.MinimumLogicalFontSize;
        }
    }
}
