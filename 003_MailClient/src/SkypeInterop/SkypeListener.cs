/*
 * Starts Skype chats and calls by handing skype: or tel: URLs to the macOS workspace. A URL is
 * opened only when some application is registered for it, and any error is swallowed silently.
 */
using AppKit;
using Foundation;
using System;

namespace MailClient.SkypeInterop
{
    public static class SkypeListener
    {
        #region Public Methods
        public enum CallType
        {
            User,
            Number
        }


        public static void OpenChatWindow(string user)
        {
            // For example, user "user1" gives "skype:user1?chat".
            OpenUrl("skype:" + user + "?chat");
        }

        public static void StartCall(string user, CallType type)
        {
            // Number calls use tel:, so whichever application handles telephone links opens them.
            if (type == CallType.User)
                OpenUrl("skype:" + user);
            else
                OpenUrl("tel:" + user);
        }

        private static void OpenUrl(string url)
        {
            try
            {
                var Url = new NSUrl(url);
                // Without a registered handler, nothing opens and no error is reported.
                if (NSWorkspace.SharedWorkspace.UrlForApplication(Url) != null)
                {
                    NSWorkspace.SharedWorkspace.OpenUrl(Url);
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
    }
}
