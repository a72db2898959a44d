/*
 * Keeps visited URLs in a set and mirrors them into page JavaScript, so that anchors whose href is
 * in the set get a CSS class. Setup must run in a frame first: it defines the lookup object and
 * the helper functions there. AddLink records a URL and then calls those helpers in each browser's
 * main frame. UpdateVisitedStyle rewrites the rule text of an existing style element.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Xilium.CefGlue
{
    /// <summary>
    /// It's experimental
    /// </summary>
    internal class CefVisitedLinks
    {
        /// <summary>
        /// A shared instance; the constructor is public, so any other instance would keep its own
        /// separate set.
        /// </summary>
        public static readonly CefVisitedLinks Instance = new CefVisitedLinks();

        const string prefix = "__cef_";
        const string styleId = "__cef_visited";
        private HashSet<string> visited = new HashSet<string>();
        public string visitedClass = styleId;

        public CefVisitedLinks()
        {
        }

        /// <summary>
        /// Backslashes are escaped first so the ones added for quotes and line breaks are not
        /// doubled; for example, a'b becomes a\'b. This lets the value sit inside a single-quoted
        /// JavaScript literal; null input returns null.
        /// </summary>
        private static string EscapeScript(string value)
        {
            return value?.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }

        public virtual void Setup(CefBrowser browser, CefFrame frame, int delayInSeconds = 1, bool callNow = true)
        {
            var visitedUrls = new StringBuilder();
            // Each entry becomes 'url': true, and the trailing comma is allowed in a JavaScript
            // object literal.
            foreach (var url in visited)
                visitedUrls.Append($"'{EscapeScript(url)}': true,");

            // Every mutation under body restarts the timer, so updateLinks runs once,
            // delayInSeconds after the last change. Only the document and the frames in
            // window.frames are scanned. callNow is emitted as 1 or 0 to choose an immediate scan.
            var javaScript = $@"
				{prefix}visitedLinks = {{ {visitedUrls} }};

				function {prefix}documentChangedWithDelay(callback, delayInSeconds) {{
					var timeout;

					var target = document.querySelector('body');
					var observer = new MutationObserver(function(mutations) {{
						clearTimeout(timeout);
						timeout = setTimeout(function() {{
							callback();
						}}, delayInSeconds * 1000);
					}});

					var config = {{ childList: true, subtree: true }};
					observer.observe(target, config);
				}}

				function {prefix}updateLinks() {{
					{prefix}updateDocLinks(document);
					for (var i = 0; i < window.frames.length; i++) {{
						if (window.frames[i].document)
							{prefix}updateDocLinks(window.frames[i].document);
					}}
				}}

				function {prefix}updateDocLinks(doc) {{
					var links = doc.querySelectorAll('a');
					links.forEach(function(link) {{
						if (!link.classList.contains('{visitedClass}')) {{
							if ({prefix}visitedLinks[link.href]) {{
								link.classList.add('{visitedClass}');
							}}
						}}
					}});
				}}

				setTimeout(function() {{
					{prefix}documentChangedWithDelay({prefix}updateLinks, {delayInSeconds});
					if ({(callNow ? 1 : 0)})
						{prefix}updateLinks();
				}}, 0);
			";

            frame.ExecuteJavaScript(javaScript, frame.Url, 0);
        }

        public virtual void AddLink(string url)
        {
            if (!visited.Contains(url))
                visited.Add(url);

            // Only main frames are sent the script; child frames are covered because updateLinks
            // walks window.frames.
            foreach (var browser in CefBrowserHost.browsers)
                AddLink(browser.GetMainFrame(), url);
        }

        protected virtual void AddLink(CefFrame frame, string url)
        {
            visited.Add(url);

            var javaScript = $@"
				var url = '{EscapeScript(url)}';
				if (url.endsWith('/'))
					{prefix}visitedLinks[url.slice(0,-1)] = 1;
				{prefix}visitedLinks[url] = 1;
				{prefix}updateLinks();
				";

            frame.ExecuteJavaScript(javaScript, frame.Url, 0);
        }

        public virtual void UpdateVisitedStyle(CefFrame frame, string content)
        {
            // If no style element has a data-id equal to styleId, nothing changes. Otherwise
            // content goes inside the braces, for example color: purple gives .__cef_visited {
            // color: purple }.
            var javaScript = $@"
				var style = document.querySelector('style[data-id=""{styleId}""]');
				if (style) {{
				 	style.innerHTML = '.{visitedClass} {{ {EscapeScript(content)} }}';
				}}
			";

            frame.ExecuteJavaScript(javaScript, frame.Url, 0);
        }
    }
}
