/*
 * Shows certificate details to the user: PGP certificates open an in-app detail form, and X.509
 * certificates are passed to the macOS system certificate panel through direct Objective-C runtime
 * calls. The Certificate overload chooses the path. The X509Certificate2 overloads build a
 * SecCertificate from the raw certificate bytes and send it to the shared SFCertificatePanel.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Foundation;
using MailClient.Common.UI;
using MailClient.Resources;
using MailClient.Security;
using MailClient.UI.Forms;
using Security;

namespace MailClient.UI.Security {
    
    /// <summary>
    /// Class to display certificate info to the user.
    /// </summary>
    public static class CertificateUI {
        /// <summary>
        /// Displays the dialog with certificate information to user.
        /// </summary>
        /// <param name="certificate">The certificate.</param>
        /// <param name="owner">Parent window for this dialog.</param>
        public static void DisplayCertificate(Certificate certificate, IWin32Window owner, bool? forceModal = null) {
            // PGP certificates never reach the native panel; they always use
            // FormPgpCertificateDetail.
            if (certificate.IsPgpCertificate) {
                var isMacOS = OperatingSystem.IsMacOS();
                // With forceModal null the form is modal everywhere except on macOS; true or false
                // overrides the platform choice either way.
                if (forceModal ?? !isMacOS) {
                    // The using block disposes the modal form once ShowDialog returns; only this
                    // branch passes the real isMacOS value to the form.
                    using (var form = new FormPgpCertificateDetail(certificate, isMacOS)) {
                        form.ShowDialog(owner);
                    }
                } else {
                    // The modeless form has no using block because it must outlive this call after
                    // Show returns; DialogPosition places it relative to owner.
                    var form = new FormPgpCertificateDetail(certificate, false);
                    form.Location = Common.UI.CommonUIUtils.DialogPosition(form, owner);
                    form.Show();
                }
            } else {
                // A non-PGP certificate without an X509Certificate cannot be shown, so an error
                // box is displayed instead.
                if (certificate.X509Certificate == null) {
                    Common.UI.MessageBox.Show(owner, Security_base.CertificateDetailsCertificateInvalid, Security_base.CertificateDetails, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                // A null owner becomes IntPtr.Zero.
                DisplayCertificate(certificate.X509Certificate, owner?.Handle ?? IntPtr.Zero);
            }
        }

        public static void DisplayCertificate(X509Certificate2 certificate)
        {
            DisplayCertificate(certificate, IntPtr.Zero);
        }

        #region Mac implementation.

        [DllImport("/System/Library/Frameworks/CoreFoundation.framework/CoreFoundation")]
        static extern void CFRetain(IntPtr handle);

        [DllImport("libobjc.dylib", EntryPoint = "objc_getClass")]
        static extern IntPtr objc_getClass(string className);

        [DllImport("libobjc.dylib", EntryPoint = "sel_registerName")]
        static extern IntPtr sel_registerName(string selectorName);

        /// <summary>
        /// objc_msgSend is declared once per call shape, so each extern gives the marshaller the
        /// exact argument and return types that its selector expects.
        /// </summary>
        [DllImport("libobjc.dylib", EntryPoint = "objc_msgSend")]
        static extern IntPtr IntPtr_objc_msgSend(IntPtr receiver, IntPtr selector);

        [DllImport("libobjc.dylib", EntryPoint = "objc_msgSend")]
        static extern void void_objc_msgSend_IntPtr_IntPtr_IntPtr_IntPtr_bool(IntPtr receiver, IntPtr selector,
                                        IntPtr arg1, IntPtr arg2, IntPtr arg3, IntPtr arg4, IntPtr arg5, bool arg6);
        private static SecCertificate GetCertificate(X509Certificate2 certificate)
        {
            // The DER bytes from GetRawCertData are wrapped in NSData so that a SecCertificate can
            // be created from them.
            return new SecCertificate(NSData.FromArray(certificate.GetRawCertData()));
        }

        /// <summary>
        /// Shows the certificate in the system certificate panel.
        /// </summary>
        /// <param name="certificate"></param>
        /// <param name="hwndParent"></param>
        public static void DisplayCertificate(X509Certificate2 certificate, IntPtr hwndParent)
        {
            // Looks up the SFCertificatePanel class and sends it sharedCertificatePanel, which
            // yields the panel instance held in xxx.
            var sfCertificatePanel = objc_getClass("SFCertificatePanel");
            var sharedCertificatePanelSelector = sel_registerName("sharedCertificatePanel");
            var xxx = IntPtr_objc_msgSend(sfCertificatePanel, sharedCertificatePanelSelector);

            var selectorBeginSheetForWindowModalDelegateDidEndSelectorContextInfoCertificatesShowGroup = sel_registerName("beginSheetForWindow:modalDelegate:didEndSelector:contextInfo:certificates:showGroup:");
            var args = NSArray.FromNSObjects(GetCertificate(certificate));
            // Arguments follow the selector order: window, modal delegate, did-end selector and
            // context info are all zero, certificates is a one-element NSArray, and showGroup is
            // false.
            void_objc_msgSend_IntPtr_IntPtr_IntPtr_IntPtr_bool(xxx, selectorBeginSheetForWindowModalDelegateDidEndSelectorContextInfoCertificatesShowGroup, 
                        IntPtr.Zero,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        IntPtr.Zero,
                        args.Handle, 
                        false);
        }

        #endregion
    }
}
