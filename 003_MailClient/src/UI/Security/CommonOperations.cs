/*
 * Static helpers behind the certificate and key user interface: importing certificates from files,
 * offering to upload the user's own PGP keys to the keybook service, exporting public and private
 * keys to files, and adding or viewing keys taken from signatures and mail attachments. An import
 * goes from ImportCertificateFromFile to GetCertificateFromFile, which runs the open-file dialog
 * and parses each file, first as PGP and then as an X.509 collection with password retries. The
 * loaded certificates then pass a user-identity check, are added to Program.SecurityManager, and
 * are handed to TryUploadCertificatesToKeybook. Both export paths build a stream and pass it to
 * ExportPgpKey, which owns the save dialog and the file write. Most other members wrap
 * SecurityOperations methods and bind them to the Program-wide services.
 */
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using MailClient.Abstractions.UI.Security;
using MailClient.Accounts.Mail;
using MailClient.Common.UI;
using MailClient.Common.UI.TaskDialog;
using MailClient.Mail;
using MailClient.Resources.UI;
using MailClient.Security;
using MailClient.Security.CertificateStorage;
using MailClient.Storage.Application.Mail;
using MailClient.Streams;
using MailClient.UI.Forms;
using MailClient.UI.Mail;
using MailClient.Utils;
using SecurityOperations = MailClient.Abstractions.UI.Security.CommonOperations;
using CertificateFilter = MailClient.Abstractions.UI.Security.CommonOperations.CertificateFilter;
using MessageBox = MailClient.Common.UI.MessageBox;
using TaskDialog = MailClient.Common.UI.TaskDialog.TaskDialog;

namespace MailClient.UI.Security
{
    /// <summary>
    /// Stateless wrapper class: every member is static, and shared state lives only in Program
    /// services, CommonSettings and the locals of one call, so the methods can be called from any
    /// form that has an owner window.
    /// </summary>
    public static class CommonOperations
    {
        #region Import certificate

        /// <summary>
        /// Imports certificate from file.
        /// </summary>
        /// <param name="parentWindow">Parent window to hold dialog above..</param>
        /// <returns>Certificate or <c>null</c> if process failed or was cancelled.</returns>
        public static IList<Certificate> ImportCertificateFromFile(IWin32Window parentWindow)
        {
            // Uses CertificateFilter.All and loadOnly false, so the full import runs: identity
            // check, adding to the store, the result message and the keybook upload offer.
            return ImportCertificateFromFile(parentWindow, CertificateFilter.All);
        }

        /// <summary>
        /// Imports certificate from file.
        /// </summary>
        /// <param name="parentWindow">Parent window to hold dialog above..</param>
        /// <param name="filter">Filter for OpenFileDialog.</param>
        /// <param name="loadOnly">Value indicating whether process is cancelled after loading certificates from files.</param>
        /// <returns>Certificate or <c>null</c> if process failed or was cancelled.</returns>
        public static IList<Certificate>? ImportCertificateFromFile(IWin32Window parentWindow, CertificateFilter filter,
                                                                    bool loadOnly = false)
        {
            // Null means the open dialog was dismissed or the user cancelled or aborted during a
            // prompt. An empty list means the files were processed but nothing was accepted.
            var foundCerts = GetCertificateFromFile(parentWindow, filter);

            // With loadOnly the certificates are returned without the identity check, without
            // being added to the store and without the upload offer, so the caller decides what to
            // do with them.
            if (loadOnly)
            {
                return foundCerts;
            }


            // A null or empty result skips the check and the message. The upload call below still
            // runs but does nothing, because its filter yields no certificates.
            if (foundCerts != null && foundCerts.Count > 0)
            {
                // Blocks on the asynchronous verification. A null parent falls back to the
                // top-level form. Only a Failure result stops the import, and it returns null
                // without adding anything.
                if (Program.BiometricProtection.VerifyUserAsync(parentWindow ?? UIUtils.FindTopLevelForm(),
                                                   Resources.UI.Security.AppNeedsToVerifyUserIdentityWhenImportingCertificates)
                           .GetAwaiter().GetResult() == UserVerificationResult.Failure)
                {
                    return null;
                }


                string message = string.Empty;
                string caption = string.Empty;
                // A single item gets its own message. A PGP key is named by its friendly name,
                // while an X.509 certificate gets a generic text.
                if (foundCerts.Count == 1)
                {
                    var crypt = foundCerts[0];
                    Program.SecurityManager.AddCertificate(crypt);
                    if (crypt.IsPgpCertificate)
                    {
                        message = string.Format(Resources.UI.Security.PGPKeyImportedSuccessfully,
                            crypt.FriendlyName);
                        caption = Resources.UI_base.PGPKeyImport;
                    }
                    else
                    {
                        message = Resources.UI.Controls_base.CertificateImported;
                        // The caption defaults to the product name. It is replaced by
                        // CertificateImportTitle only when ResourcesUtils reports that this
                        // resource is localized.
                        caption = Application.ProductName.EnsureNotNull();
                        if (ResourcesUtils.IsResourceLocalized(Resources.UI_base.ResourceManager, "CertificateImportTitle"))
                        {
                            caption = Resources.UI_base.CertificateImportTitle;
                        }
                    }
                }
                else
                {
                    // With several items, all of them are added and the message carries the count.
                    // For example, three imported certificates format CertificatesImported with 3.
                    caption = Resources.UI_base.CertificateImportTitle;
                    foreach (var crypt in foundCerts)
                    {
                        Program.SecurityManager.AddCertificate(crypt);
                    }

                    message = string.Format(Resources.UI.Security.CertificatesImported,
                        foundCerts.Count);
                }

                MessageBox.Show(parentWindow, message, caption);
            }

            // Runs after the confirmation message, so the upload prompts come second. It receives
            // every loaded certificate and does its own filtering.
            TryUploadCertificatesToKeybook(parentWindow, foundCerts);

            return foundCerts;
        }

        /// <summary>
        /// Acts only when the keybook lookup service is enabled and the account manager is online.
        /// It considers PGP certificates with a private key whose single email belongs to one of
        /// the user's mail accounts. For each one it searches the keybook. A match by thumbprint,
        /// or a null search result, marks the key as uploaded and verified now with no prompt.
        /// Otherwise it asks the user, showing the fingerprint, and uploads only on Yes.
        /// </summary>
        public static void TryUploadCertificatesToKeybook(IWin32Window? parentWindow,
                                                          IList<Certificate>? certificates)
        {
            if (((ICertificateLookupService)Program.KeybookCertificateStorageService).IsEnabled && Program.AccountManager.IsOnline)
            {
                // The property pattern also rejects null entries, so a list containing nulls is
                // tolerated.
                IEnumerable<Certificate>? validCertificates = certificates?.Where(c => c is { IsPgpCertificate: true, HasPrivateKey: true });
                if (validCertificates != null && validCertificates.Any())
                {
                    // Collects the addresses of every MailAccount. The HashSet uses the default
                    // string comparer, so the lookup below is case-sensitive.
                    var userAddresses =
                        new HashSet<string>(Program.AccountManager.AllAccounts
                                                   .OfType<MailAccount>()
                                                   .SelectMany(x => x.MailAddresses)
                                                   .Select(m => m.Address));

                    // Certificates with no email or with more than one email are skipped entirely.
                    foreach (Certificate certificate in validCertificates
                                                       .Where(c => c.Emails.Count() == 1 &&
                                                                   userAddresses.Contains(c.Emails.First())))
                    {
                        // Runs the keybook search as a long operation under the Import caption and
                        // waits for it. No cancellation token is passed.
                        List<LookupCertificate>? existingCrt = Program.LongOperationService.AwaitTaskAsLongOperation(
                                Resources.UI.Forms.Import,
                                ((ICertificateLookupService)Program.KeybookCertificateStorageService).SearchForCertificatesAsync(
                                    certificate.Emails.First(), CancellationToken.None));
                        // In both of these cases the key counts as already present: both
                        // timestamps are set to the current UTC time, and the user is not asked.
                        if (existingCrt == null ||
                           existingCrt.Any(c => c.Certificate.Thumbprint == certificate.Thumbprint))
                        {
                            certificate.UploadedToKeybook = DateTime.UtcNow;
                            certificate.VerifiedInKeybook = DateTime.UtcNow;
                            continue;
                        }
                        
                        // Groups the upper-cased thumbprint into two-character chunks for display.
                        // The captured counter i is used as the key selector, and ToLookup
                        // evaluates it eagerly once per character, so indices 0 and 1 get key 0,
                        // indices 2 and 3 get key 1, and so on. For example, "a1b2c3" becomes
                        // "A1", "B2" and "C3", which are joined as "A1:B2:C3". An odd length
                        // leaves one character in the last chunk.
                        int i = 0;
                        string[] chunks = certificate.Thumbprint.ToUpper()
                                                     .ToLookup(_ => Math.Floor(i++ / 2.0))
                                                     .Select(g => new string(g.ToArray()))
                                                     .ToArray();
                        DialogResult result = MessageBox.Show(
                            parentWindow,
                            string.Format(Resources.Security_base.eMKeybookUploadWithFingerprintAndEmail,
                                          $"{string.Join(":", chunks):X}",
                                          certificate.Emails.First()),
                            Resources.Security_base.eMKeybookUploadingCertificate,
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question,
                            MessageBoxDefaultButton.Button1);
                        // The upload is started only on Yes. On No the certificate is left as it
                        // was, with no timestamps set.
                        if (result == DialogResult.Yes)
                        {
                            Program.KeybookCertificateStorageService.UploadCertificateToCertificateStore(certificate,
                                null);
                        }
                    }
                }
            }
        }
        #endregion Import certificate

        #region Export public key

        /// <summary>
        /// Export certificate to PGP file.
        /// </summary>
        /// <param name="parentWindow">Parent window to hold dialog above.</param>
        /// <param name="certificate">Certificate belonging to given address.</param>
        /// <returns>Value indicating whether certificate was successfully exported.</returns>
        public static bool ExportPublicKey(IWin32Window parentWindow, Certificate certificate)
        {
            string caName = certificate.Emails.Select(AddressWithoutDomain).FirstOrDefault() ?? certificate.Subject ??
                            Resources.UI.Security.PublicKey;
            // Splitting on the invalid file-name characters and joining the pieces with nothing
            // deletes those characters. For example, a subject "CN=A/B" becomes "CN=AB".
            caName = string.Join("", caName.Split(Path.GetInvalidFileNameChars()));

            bool multipleCerts = false;
            Stream? certData;

            if (certificate.IsPgpCertificate)
            {
                // A PGP key is exported as its armored public key. If that fails, the user sees
                // the failure message also used for sending a key by email, and nothing is saved.
                if (!certificate.TryGetPublicKeyArmoredStream(out _, out certData))
                {
                    MessageBox.Show(
                        Resources.UI.Security.FailedToSendPublicKeyDescription,
                        Resources.UI.Security.FailedToSendPublicKeyTitle);
                    return false;
                }
            }
            else
            {
                // Builds the chain at the current UTC time with no revocation check. The method's
                // return value and the other out values are ignored: only whether a chain came
                // back is used.
                ValidationChain.TryBuildChain(Program.SecurityManager, certificate.X509Certificate!, null!, DateTime.UtcNow,
                                              X509RevocationMode.NoCheck, out X509Chain? chain, out _, out _, out _);

                // A null or empty chain ends the export and returns false without any message.
                if (chain == null || chain.ChainElements?.Count == 0)
                {
                    return false;
                }

                X509Certificate2Collection certCollection = new();
                // Chain elements that carry a private key are re-created from their raw DER bytes,
                // so the exported copy holds only the public certificate. Other elements are
                // exported as they are.
                certCollection.AddRange(
                    chain.ChainElements.Select(e => e.Certificate.HasPrivateKey
                                                    ? new X509Certificate2(e.Certificate.RawDataMemory.Span.ToArray())
                                                    : e.Certificate).ToArray());
                // One element is exported as a DER .cer file. Several elements, for example leaf,
                // intermediate and root, give a count of 3 and are exported as a PFX bundle.
                multipleCerts = certCollection.Count > 1;
                byte[] arrCerts = certCollection.Export(
                    multipleCerts ? X509ContentType.Pfx : X509ContentType.Cert) ?? Array.Empty<byte>();
                // The bytes are copied into a scattered memory stream and rewound, because
                // ExportPgpKey copies from the stream's current position.
                certData = new ScatteredMemoryStream(arrCerts.Length);
                certData.Write(arrCerts);
                certData.Position = 0;
            }

            // For PGP keys isPgpKey selects the .asc filter. For X.509 certificates multipleCerts
            // chooses between .cer and .pfx.
            return ExportPgpKey(parentWindow, caName, certData, certificate.IsPgpCertificate, multipleCerts);
        }

        /// <summary>
        /// Export certificate's private key to PGP file.
        /// </summary>
        /// <param name="parentWindow">Parent window to hold dialog above.</param>
        /// <param name="certificate">Certificate.</param>
        /// <param name="skipBiometricProtection">Value indicating whether skips biometric user identity verification.</param>
        /// <returns>Value indicating whether certificate was successfully exported.</returns>
        /// <exception cref="InvalidOperationException">Thrown when <paramref name="certificate"/> does not have private key.</exception>
        public static bool ExportPgpPrivateKey(IWin32Window parentWindow, Certificate certificate,
                                               bool skipBiometricProtection = false)
        {
            // Only a PGP certificate with a private key is accepted. Anything else throws before
            // any prompt appears.
            if (!certificate.IsPgpCertificate || !certificate.HasPrivateKey)
            {
                throw new InvalidOperationException();
            }

            if (!skipBiometricProtection)
            {
                // This function is used by ExportSecretKey. Some things that use ExportSecretKey already have user identity verified
                // and we do not want to ask user twice for login credentinal!
                if (Program.BiometricProtection.VerifyUserAsync(parentWindow ?? UIUtils.FindTopLevelForm(), Resources.UI.Security.AppNeedsToVerifyUserIdentityWhenExportingPrivateKeys)
                           .GetAwaiter().GetResult() == UserVerificationResult.Failure)
                {
                    return false;
                }
            }

            
                // Uses the same file-name rule as the public-key export, with the PrivateKey
                // resource as the last fallback.
                string caName = certificate.Emails.Select(AddressWithoutDomain).FirstOrDefault() ?? certificate.Subject ??
                                Resources.UI.Security.PrivateKey;
                caName = string.Join("", caName.Split(Path.GetInvalidFileNameChars()));
                // Passes the raw PgpData stream. isPgpKey is true, so the .asc filter is used and
                // multipleCerts has no effect.
                return ExportPgpKey(parentWindow, caName, certificate.PgpData, true, true);
        }

        private static string AddressWithoutDomain(string email)
        {
            int domainIndex = email.LastIndexOf('.');
            return domainIndex == -1 ? email : email[..domainIndex];
        }

        /// <summary>
        /// Export certificate to PGP or CER file.
        /// </summary>
        /// <param name="parentWindow">Parent window to hold dialog above.</param>
        /// <param name="filename">File name of the file.</param>
        /// <param name="exportData">Data to export to the file.</param>
        /// <param name="isPgpKey">Value indicating whether exporting key is PGP key.</param>
        /// <param name="multipleCerts">Value indicating whether export contains multiple certificates.</param>
        /// <returns>Value indicating whether certificate was successfully exported.</returns>
        private static bool ExportPgpKey(IWin32Window parentWindow, string filename, Stream exportData, bool isPgpKey,
                                         bool multipleCerts)
        {
            // The dialog starts in the last save location and suggests the sanitized name. The
            // filter is .asc for PGP keys, .cer for a single X.509 certificate and .pfx for a
            // chain.
            using (SaveFileDialog saveFileDialog = new SaveFileDialog())
            {
                saveFileDialog.InitialDirectory = CommonSettings.LastSaveDirectory;
                saveFileDialog.FileName = filename;
                saveFileDialog.AddExtension = true;

                if (isPgpKey)
                {
                    saveFileDialog.DefaultExt = ".asc";
                    saveFileDialog.Filter = $@"{Resources.UI.Security.AscFile} (*.asc)|*.asc";
                }
                else if (!multipleCerts)
                {
                    saveFileDialog.DefaultExt = ".cer";
                    saveFileDialog.Filter = $@"{Resources.UI.Security.CerFile} (*.cer)|*.cer";
                }
                else
                {
                    saveFileDialog.DefaultExt = ".pfx";
                    saveFileDialog.Filter = $@"{Resources.UI.Security.CerFile} (*.p12, *.pfx)|*.p12, *.pfx";
                }

                // RestoreDirectory puts the process working directory back after the dialog
                // closes, so later relative paths are not affected by the user's browsing.
                saveFileDialog.RestoreDirectory = true;
                saveFileDialog.SupportMultiDottedExtensions = true;

                if (saveFileDialog.ShowDialog(parentWindow) == DialogResult.OK)
                {
                    string fileName = saveFileDialog.FileName;
                    // Stores the chosen path as LastSaveDirectory, and the next dialog uses it as
                    // its InitialDirectory.
                    CommonSettings.LastSaveDirectory = fileName;

                    try
                    {
                        // FileMode.Create overwrites an existing file. The data is copied with a
                        // 64 KiB buffer from the stream's current position.
                        using (Stream fs = File.Open(fileName, FileMode.Create, FileAccess.Write))
                        {
                            exportData.CopyTo(fs, 65536);
                        }

                        return true;
                    }
                    catch (SystemException ex)
                    {
                        // Any SystemException, such as an I/O or access error, is shown with the
                        // file name and message, and the method then returns false.
                        MessageBox.Show(parentWindow, 
                                        string.Format(Resources.UI_base.ErrorWhenSaving, fileName, ex.Message), 
                                        Resources.UI.Mail.Error,
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                    
                    }
                
                }
            }

            return false;
        }
        #endregion Export public key

        #region Private methods

        /// <summary>
        /// Gets list of certificate from selected file.
        /// </summary>
        /// <returns>List of Certificates from selected file, possibly empty if none loaded.</returns>
        private static IList<Certificate>? GetCertificateFromFile(IWin32Window parentWindow, CertificateFilter filter)
        {
            // For the PGP filter only PGP-style extensions and "all files" are offered. Otherwise
            // there are four entries: all certificates, secured, other and all files.
            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                if (filter == CertificateFilter.PGP)
                {
                    ofd.Filter =
                        $"{Resources.UI.Controls_base.CertificateFileFilterPGPKeyPairs} (*.arm, *.cer, *.crt, *.asc, *.txt)|*.arm; *.cer; *.crt; *.asc; *.txt|{Resources.UI.Controls_base.CertificateFileFilterAllFiles} (*.*)|*.*";
                }
                else
                {
                    ofd.Filter =
                        $"{Resources.UI.Controls_base.CertificateFileFilterAllCertificates} (*.p12, *.pfx, *.pem, *.der, *.arm, *.cer, *.crt, *.asc, *.txt)|*.p12; *.pfx; *.pem; *.der; *.arm; *.cer; *.crt; *.asc; *.txt|{Resources.UI.Controls_base.CertificateFileFilterSecured} (*.p12, *.pfx, *.asc, *.txt)|*.p12; *.pfx; *.asc; *.txt|{Resources.UI.Controls_base.CertificateFileFilterOther} (*.pem, *.der, *.arm, *.cer, *.asc, *.txt)|*.pem; *.der; *.arm; *.cer; *.asc; *.txt|{Resources.UI.Controls_base.CertificateFileFilterAllFiles} (*.*)|*.*";
                    ofd.Multiselect = true;
                }

                ofd.CheckFileExists = true;

                // FilterIndex is one-based. Crypt selects the second entry (secured files) and
                // Other selects the third. PGP and All keep the default first entry.
                switch (filter)
                {
                    case CertificateFilter.Crypt:
                        ofd.FilterIndex = 2;
                        break;

                    case CertificateFilter.Other:
                        ofd.FilterIndex = 3;
                        break;
                }

                ofd.RestoreDirectory = true;
                // Set for every filter, so several files can be chosen even with the PGP filter,
                // where the line above did not set it.
                ofd.Multiselect = true;

                // State shared across all selected files. password is the last password tried.
                // passwords holds every password that opened a file, starting with the empty one,
                // so later files are tried with known passwords before the user is asked. The ask
                // flags are the "remember choice" checkbox results with their saved answers. The
                // ignoreException flags record "ignore for all" for each kind of error.
                string password = string.Empty;
                HashSet<string> passwords = new HashSet<string> { string.Empty };
                List<Certificate> certificateList = new List<Certificate>();
                bool askCACertificateImportWarning = false;
                DialogResult importWarningAnswer = 0;
                bool askDuplicityImportWarning = false;
                DialogResult duplicityImportWarningAnswer = 0;
                bool ignoreExceptionFileLoadError = false;
                bool ignoreExceptionIsIllegal = false;
                bool ignoreExceptionCouldNotRead = false;
                bool ignoreExceptionCertificateError = false;
                bool ignoreExceptionCreationError = false;
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Each file is tried as PGP first. If that yields keys the file is finished;
                    // otherwise it goes to the X.509 retry loop below.
                    foreach (string file in ofd.FileNames)
                    {
                        bool needPassword = false;
                        bool passwordEntered = false;
                        HashSet<string>? list = null;
                        try
                        {
                            using FileStream fileStream = File.OpenRead(file);
                            // If at least one PGP key is parsed, the keys are handled here and the
                            // continue skips the X.509 attempt. A null or empty result falls
                            // through to the X.509 path, and the file stream is closed at the end
                            // of the try block.
                            var pgpCrts = Certificate.ManyFromPGP(fileStream);
                            if (pgpCrts?.Count > 0)
                            {
                                foreach (var pgpCrt in pgpCrts)
                                {
                                    // Once the user has answered Yes with "remember" ticked, the
                                    // duplicate check is skipped and every later duplicate is
                                    // accepted.
                                    if (!askDuplicityImportWarning
                                        || duplicityImportWarningAnswer != DialogResult.Yes)
                                    {
                                        if (CertificateHasValidDuplicity(pgpCrt, out string duplicitEmail))
                                        {
                                            // Asks only when no answer has been remembered, and
                                            // otherwise reuses the saved answer. No skips this
                                            // key, and Cancel abandons the whole import,
                                            // discarding keys already collected.
                                            if (!askDuplicityImportWarning)
                                            {
                                                duplicityImportWarningAnswer = DuplicityImportWarning(
                                                        Resources.UI.Security.CertificateKeypairAlreadyAvailable,
                                                    parentWindow, out askDuplicityImportWarning,
                                                    file, duplicitEmail);
                                            }

                                            if (duplicityImportWarningAnswer == DialogResult.No)
                                            {
                                                continue;
                                            }

                                            if (duplicityImportWarningAnswer == DialogResult.Cancel)
                                            {
                                                return null;
                                            }
                                        }
                                    }

                                    certificateList.Add(pgpCrt);
                                }

                                continue;
                            }
                        }
                        catch (Exception pgpex)
                        {
                            // A PGP parse error shows a dialog titled with the PGP import caption.
                            // Ignore, which is returned automatically once "ignore all" was
                            // ticked, skips the file. Any other answer falls through to the X.509
                            // attempt for the same file.
                            var ignoreException = pgpex.ShowExceptionDialog(
                                parentWindow, Resources.UI.Security.ErrorImportingPGPKeyFromFile,
                                              file,
                                              ref ignoreExceptionFileLoadError, Resources.UI_base.PGPKeyImport);

                            if (ignoreException == DialogResult.Ignore)
                            {
                                continue;
                            }
                        }

#pragma warning disable SYSLIB0057
                        // Retry loop for one file's X.509 import. break moves on to the next file,
                        // continue tries again, and return null ends the whole import. The first
                        // attempt uses whatever password is current, which may be carried over
                        // from the previous file.
                        while (true)
                        {
                            try
                            {
                                if (needPassword)
                                {
                                    // The first time a password is needed, the candidates are the
                                    // known passwords minus the one that just failed. For example,
                                    // with known {"", "p1"} and "" failing, "p1" is tried next,
                                    // and if that also fails the user is asked.
                                    if (list == null)
                                    {
                                        list = new HashSet<string>(passwords);
                                        list.Remove(password);
                                    }

                                    if (!list.IsEmpty())
                                    {
                                        password = list.First();
                                        list.Remove(password);
                                    }
                                    else 
                                    {
                                        using FormPasswordInputDialog passwordDialog = new FormPasswordInputDialog(
                                            string.Format(
                                                Resources.UI.Controls_base.EnterCertificatePassword,
                                                file));

                                        // The Skip button appears only when several files were
                                        // selected. Cancel ends the whole import, and Skip
                                        // (Ignore) moves to the next file.
                                        passwordDialog.SkipButtonVisible = ofd.FileNames.Length > 1;
                                        // Once the user has typed a password, later failures show
                                        // the error dialog instead of silently trying again.
                                        passwordEntered = true;
                                        DialogResult result =
                                            passwordDialog.ShowDialog(parentWindow);
                                        if (result == DialogResult.Cancel)
                                        {
                                            return null;
                                        }

                                        if (result == DialogResult.Ignore)
                                        {
                                            break;
                                        }

                                        password = passwordDialog.Password;
                                    }
                                }

                                X509Certificate2Collection fcCollection = new X509Certificate2Collection();
                                // An unrecognized or corrupt file also raises a
                                // CryptographicException here, so it too goes through the known
                                // passwords before the user is prompted.
                                fcCollection.Import(file, password,
                                                    Certificate.CERTIFICATE_FLAGS);
                                // A password that worked is remembered and tried first for the
                                // remaining files.
                                passwords.Add(password);

                                foreach (X509Certificate2 crt in fcCollection)
                                {
                                    var newCrt = Certificate.FromX509(crt);
                                    passwords.Add(password);
                                    var isDuplicit = CertificateHasValidDuplicity(newCrt, out string duplicitEmail);
                                    // A certificate that can sign other certificates and is not a
                                    // duplicate raises the CA warning. A remembered answer applies
                                    // to later CA certificates. No skips the certificate, and
                                    // Cancel ends the import.
                                    if (newCrt.CanSignCertificates && !isDuplicit)
                                    {
                                        if (!askCACertificateImportWarning)
                                        {
                                            importWarningAnswer = DuplicityImportWarning(
                                                    Resources.UI.Security.CACertificateImportWarning,
                                                parentWindow, out askCACertificateImportWarning, file);
                                        }

                                        if (importWarningAnswer == DialogResult.No)
                                        {
                                            continue;
                                        }

                                        if (importWarningAnswer == DialogResult.Cancel)
                                        {
                                            return null;
                                        }
                                    }

                                    // Duplicates are handled the same way as in the PGP path, and
                                    // share the same remembered answer.
                                    if (isDuplicit && (!askDuplicityImportWarning
                                            || duplicityImportWarningAnswer != DialogResult.Yes))
                                    {
                                        if (!askDuplicityImportWarning)
                                        {
                                            duplicityImportWarningAnswer = DuplicityImportWarning(
                                                    Resources.UI.Security.CertificateKeypairAlreadyAvailable,
                                                parentWindow, out askDuplicityImportWarning,
                                                file, duplicitEmail);
                                        }

                                        if (duplicityImportWarningAnswer == DialogResult.No)
                                        {
                                            continue;
                                        }

                                        if (duplicityImportWarningAnswer == DialogResult.Cancel)
                                        {
                                            return null;
                                        }
                                    }

                                    certificateList.Add(newCrt);
                                }

                                // The collection was handled, so the loop ends and the next file
                                // starts.
                                break;
                            }
                            catch (CryptographicException cryptographicException)
                            {
                                // Sets needPassword so the next pass draws a candidate password.
                                // Until the user has typed one, the retry happens silently.
                                needPassword = true;

                                if (!passwordEntered)
                                {
                                    continue;
                                }

                                // Abort ends the import and Ignore skips the file. Retry, or any
                                // other result, loops again; the candidate list is now empty but
                                // not null, so the user is prompted again.
                                DialogResult result = cryptographicException.ShowExceptionDialog(
                                    parentWindow, 
                                    Resources.UI.Controls_base.CertificateImportFailed,
                                    file,
                                    ref ignoreExceptionCertificateError, retry: true);
                                if (result == DialogResult.Abort)
                                {
                                    return null;
                                }

                                if (result == DialogResult.Ignore)
                                {
                                    break;
                                }
                            }
                            catch (ArgumentException argumentException)
                            {
                                // For an invalid path, an I/O error or an unsupported format,
                                // Ignore skips the file and any other answer ends the whole import
                                // with null.
                                var result = argumentException.ShowExceptionDialog(
                                    parentWindow,
                                    Resources.UI.Controls_base.InvalidFileName,
                                    file,
                                    ref ignoreExceptionIsIllegal);

                                if (result == DialogResult.Ignore)
                                {
                                    break;
                                }
                                
                                return null;
                            }
                            catch (IOException ioException)
                            {
                                var result = ioException.ShowExceptionDialog(
                                    parentWindow,
                                    Resources.UI.Controls_base.CouldNotReadFile,
                                    file,
                                    ref ignoreExceptionCouldNotRead);

                                if (result == DialogResult.Ignore)
                                {
                                    break;
                                }

                                return null;
                            }
                            catch (NotSupportedException notSupportedException)
                            {
                                var result = notSupportedException.ShowExceptionDialog(
                                    parentWindow,
                                    Resources.UI.Controls_base.CertificateImportErrorMessage,
                                    file,
                                    ref ignoreExceptionCreationError);
                                
                                if (result == DialogResult.Ignore)
                                {
                                    break;
                                }

                                return null;
                            }
#pragma warning restore SYSLIB0057
                        }
                    }

                    // Returned even when empty, which tells the caller that the dialog was
                    // confirmed but nothing was loaded.
                    return certificateList;
                }
            }

            // Reached only when the open dialog was not confirmed.
            return null;
        }
        #endregion Private methods

        /// <summary>
        /// Creates new PGP keypair for given email address certificate.
        /// </summary>
        /// <param name="emailAddress">Email address.</param>
        /// <param name="userName">Name of user.</param>
        /// <param name="password">Password.</param>
        /// <param name="bitSize">Bit size.</param>
        /// <returns>Newly created PGP certificate.</returns>
        public static Certificate CreatePGPCertificate(string emailAddress, string userName,
                                                       string password, int bitSize, bool asLongOperation = true)
        {
            // As a long operation, the key generation runs behind the progress UI under the
            // GeneratingPgpKeypair caption. Otherwise the caller's thread blocks until the key is
            // ready.
            if (asLongOperation)
            {
                return Program.LongOperationService.AwaitTaskAsLongOperation(
                    Resources.UI.Forms.GeneratingPgpKeypair,
                    SecurityOperations.CreatePGPCertificateAsync(emailAddress, userName,
                                                                 password, bitSize));
            }
            
            return SecurityOperations.CreatePGPCertificateAsync(emailAddress, userName, password, bitSize).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Binds the shared duplicate check to Program.SecurityManager. duplicitEmail fills the
        /// email placeholder of the duplicate warning.
        /// </summary>
        public static bool CertificateHasValidDuplicity(Certificate certificate, out string duplicitEmail)
        {
            return SecurityOperations.CertificateHasValidDuplicity(Program.SecurityManager, certificate,
                                                                   out duplicitEmail);
        }

        /// <summary>
        /// async void, so callers cannot await it. A null message shows the failure dialog.
        /// Otherwise a send form is created from the message and shown only if it is still usable,
        /// and an InvalidOperationException during this step is swallowed.
        /// </summary>
        public static async void SendPublicKeyByEmail(Certificate certificate)
        {
            MailItem? msg = SecurityOperations.CreateEmailWithPublicKey(certificate,
                                           (MailClient.Accounts.AccountManager)Program.AccountManager,
                                           Program.SecurityManager,
                                           BrandingUtils.BrandName, BrandingUtils.GeneralUrl);
            if (msg == null)
            {
                MessageBox.Show(
                    Resources.UI.Security.FailedToSendPublicKeyDescription,
                    Resources.UI.Security.FailedToSendPublicKeyTitle);
                return;
            }

            try
            {
                formSendMail? sendMailForm = await formSendMail.CreateFromExternalAsync(msg);
                if (sendMailForm != null && !sendMailForm.IsDisposed)
                {
                    sendMailForm.Show();
                }
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Asks for identity verification once, and only when the signature brought new
        /// certificates. After that, every new certificate is added without further prompts.
        /// </summary>
        public static void AddCertificateFromSignatureToStore(ISignatureInfo info, IWin32Window window)
        {
            if (info.NewCertificates.Count() > 0)
            {
                if (Program.BiometricProtection.VerifyUserAsync(window ?? UIUtils.FindTopLevelForm(),
                                                   Resources.UI.Security.AppNeedsToVerifyUserIdentityWhenImportingCertificates)
                           .GetAwaiter().GetResult() == UserVerificationResult.Failure)
                {
                    return;
                }


                foreach (Certificate c in info.NewCertificates)
                {
                    Program.SecurityManager.AddCertificate(c);
                }
            }
        }

        /// <summary>
        /// Collects PGP keys first and then S/MIME certificates. The kind of the first item decides
        /// which kind is imported, so if any PGP key is present the S/MIME certificates are
        /// skipped.
        /// </summary>
        public static void AddCertificateToStore(IMail mail, IWin32Window window)
        {
            IReadOnlyList<Certificate> publicKeys = GetPublicKeysToImportFromAttachments(mail);
            if (publicKeys.Count == 0)
            {
                return;
            }
            
            bool pgpCert = publicKeys[0].IsPgpCertificate;
            if (Program.BiometricProtection.VerifyUserAsync(window ?? UIUtils.FindTopLevelForm(),
                                               Resources.UI.Security.AppNeedsToVerifyUserIdentityWhenImportingCertificates)
                       .GetAwaiter().GetResult() == UserVerificationResult.Failure)
            {
                return;
            }


            // A key that has emails, from a mail whose sender address is known, and with no email
            // matching the sender (ignoring case), needs a Yes before it is added. Keys without
            // emails, or mails without a sender, are added without asking.
            foreach (Certificate c in publicKeys.Where(c => c.IsPgpCertificate == pgpCert))
            {
                if (c.Emails.Count() > 0)
                {
                    if (mail.Envelope.From?.Address != null)
                    {
                        if (c.Emails.Where(e => e != null).All(e => !e.Equals(mail.Envelope.From.Address, StringComparison.InvariantCultureIgnoreCase)))
                        {
                            if (MessageBox.Show(window, 
                                                string.Format(
                                                    pgpCert
                                                        ? Resources.UI.Security
                                                                   .PGPPublicKeyNotMachingSenderEmail
                                                        : Resources.UI.Security
                                                                   .SmimePublicKeyNotMachingSenderEmail,
                                                    c.FriendlyName, c.Emails.JoinElements(", "),
                                                    mail.Envelope.From.Address),
                                                pgpCert ? Resources.UI_base.PGPKeyImport : Resources.UI_base.SMimeKeyImport,
                                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                continue;
                            }
                        }
                    }
                }

                Program.SecurityManager.AddCertificate(c);
            }
        }

        /// <summary>
        /// Opens one display window per new certificate from the signature. Nothing is added to the
        /// store.
        /// </summary>
        public static void ViewCertificates(IWin32Window owner, ISignatureInfo info)
        {
            if (info.NewCertificates.Count() > 0)
            {
                foreach (Certificate c in info.NewCertificates)
                {
                    CertificateUI.DisplayCertificate(c, owner);
                }
            }
        }

        /// <summary>
        /// Shows every key found in the attachments, of both kinds, unlike AddCertificateToStore,
        /// which imports only one kind.
        /// </summary>
        public static void ViewCertificates(IWin32Window owner, IMail mail)
        {
            foreach (Certificate c in GetPublicKeysToImportFromAttachments(mail))
            {
                CertificateUI.DisplayCertificate(c, owner);
            }
        }

        /// <summary>
        /// The order matters: PGP keys come first, and AddCertificateToStore relies on the first
        /// item to choose the kind.
        /// </summary>
        public static IReadOnlyList<Certificate> GetPublicKeysToImportFromAttachments(IMail mail)
        {
            List<Certificate> attachmentPublicKeys = GetPGPPublicKeysToImportFromAttachments(mail);
            attachmentPublicKeys.AddRange(GetSmimePublicKeysToImportFromAttachments(mail));
            return attachmentPublicKeys;
        }

        private static List<Certificate> GetPGPPublicKeysToImportFromAttachments(IMail mail)
        {
            return SecurityOperations.GetPGPPublicKeysToImportFromAttachments(Program.SecurityManager, mail);
        }

        private static List<Certificate> GetSmimePublicKeysToImportFromAttachments(IMail mail)
        {
            return SecurityOperations.GetSmimePublicKeysToImportFromAttachments(Program.SecurityManager, mail);
        }

        /// <summary>
        /// Creates the default UI interaction when none is given, then delegates with the same
        /// arguments.
        /// </summary>
        public static Task<ICryptographicDecoder> CreateDecoderWithCallbacksAsync(IMail mail,
            SecurityManager securityManager, PassphraseSource passphraseSource,
            IPassphraseSourceUIInteraction? interaction = null, bool interactive = true)
        {
            interaction ??= new PassphraseSourceUIInteraction();
            return SecurityOperations.CreateDecoderWithCallbacksAsync(
                mail, securityManager, passphraseSource, interaction, interactive);
        }

        /// <summary>
        /// Extension method used by the import loop. If ignoreAll is already set, it returns Ignore
        /// at once without a dialog. Otherwise it shows Abort and Ignore, plus Retry when asked,
        /// with Ignore as default, and writes the checkbox state back to ignoreAll so later errors
        /// that share the flag are skipped. The content fills {0} with the item and {1} with the
        /// exception message.
        /// </summary>
        private static DialogResult ShowExceptionDialog(this Exception exception, IWin32Window parentWindow, 
                                                        string message, string item, 
                                                        ref bool ignoreAll, string? title = null, bool retry = false)
        {
            if (ignoreAll)
            {
                return DialogResult.Ignore;
            }

            TaskDialog taskDialog = new TaskDialog();
            taskDialog.WindowTitle = title ?? Resources.UI.Controls_base.CertificateImportErrorCaption;
            taskDialog.Content = string.Format(message, item, exception.Message);
            taskDialog.MainIcon = MessageBoxIcon.Error;
            taskDialog.CommonButtons = TaskDialogCommonButtons.Abort | TaskDialogCommonButtons.Ignore;
            taskDialog.DefaultButton = (int)DialogResult.Ignore;
            taskDialog.VerificationText = Resources.UI.Controls_base.IgnoreErrorForAllRemainingItems;
            if (retry)
            {
                taskDialog.CommonButtons |= TaskDialogCommonButtons.Retry;
            }

            return (DialogResult)taskDialog.Show(parentWindow, out ignoreAll);
        }

        /// <summary>
        /// Yes, No and Cancel, with No as the default. The checkbox comes back as ignore, which
        /// callers keep as the "remember this answer" flag. The message fills {0} with the file and
        /// {1} with the duplicate email, which may be null.
        /// </summary>
        private static DialogResult DuplicityImportWarning(string message, IWin32Window parentWindow, out bool ignore,
                                                           string item, string? item2 = null)
        {
            TaskDialog taskDialog = new TaskDialog();
            taskDialog.WindowTitle = Resources.UI.Security.CertificateWarning;
            taskDialog.Content = string.Format(message, item, item2);
            taskDialog.MainIcon = MessageBoxIcon.Warning;
            taskDialog.CommonButtons = TaskDialogCommonButtons.Yes | TaskDialogCommonButtons.No | TaskDialogCommonButtons.Cancel;
            taskDialog.DefaultButton = (int)DialogResult.No;
            taskDialog.VerificationText = Resources.UI.Controls_base.RememberChoiceForAllRemainingItems;
            return (DialogResult)taskDialog.Show(parentWindow, out ignore);
        }
    }
}
