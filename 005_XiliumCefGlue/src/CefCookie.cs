/*
 * Plain cookie data whose internal constructor produces an empty, non-secure, non-HttpOnly cookie
 * stamped with the local time and marked as never expiring.
 */
#nullable disable

using System;

namespace Xilium.CefGlue
{
    public sealed class CefCookie
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string Domain { get; set; }
        public string Path { get; set; }
        public bool Secure { get; set; }
        public bool HttpOnly { get; set; }
        public DateTime Creation { get; set; }
        public DateTime LastAccess { get; set; }
        /// <summary>
        /// Returns DateTime.MaxValue if cookie has not expiration date.
        /// </summary>
        public DateTime? Expires { get; set; }

        internal CefCookie()
        {
            Name = "";
            Value = "";
            Domain = "";
            Path = "";
            Secure = false;
            HttpOnly = false;
            // LastAccess copies Creation, so both hold the same instant rather than two separate
            // clock readings.
            Creation = DateTime.Now;
            LastAccess = Creation;
            // MaxValue, not null, is the default no-expiry marker, although a caller can still
            // assign null.
            Expires = DateTime.MaxValue;
        }
    }
}
