/*
 * Builds the fixed, ordered set of account auto-discovery providers and gives the desktop UI hooks
 * that discovery calls back into. The static constructor creates the shared provider instances
 * once, including an XML provider loaded from the first providers.xml found in the updatable
 * config folder or the resource folder. ReloadProvidersXml later swaps that XML provider in place,
 * so readers of Providers and XmlProviderServices see the new file. CreateController returns a
 * Controller that shows credential and confirmation dialogs on the parent form's thread. Each
 * dialog reports its answer back through local variables captured by the lambda.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using MailClient;
using MailClient.Accounts.AutoDiscover;
using MailClient.Common.UI;
using MailClient.Common.UI.TaskDialog;
using MailClient.Storage;
using MailClient.Updates;
using MailClient.UI;
using MailClient.UI.Forms;
using Resources = MailClient.Resources;

namespace MailClient.Accounts.AutoDiscover
{
    internal class DesktopAutoDiscover : AutoDiscover
    {
        /// <summary>
        /// The array itself never changes, but its slots can: ReloadProvidersXml overwrites the
        /// XmlProviderServices slot.
        /// </summary>
        private static readonly Provider[] providers;

        public static Provider[] Providers
        {
            get
            {
                return providers;
            }
        }

        public static XmlProviderServices XmlProviderServices { get; private set; }

        public static DesktopXmlProviderAutodiscover XmlProviderAutodiscover { get; }

        public static Office365Provider Office365Provider { get; }

        static DesktopAutoDiscover()
        {
            // Checks ConfigFilesUpdater.ConfigFilesPath before Program.ResourcePath, so an updated
            // providers.xml wins over the one that ships with the program. If neither file exists,
            // FirstOrDefault passes null to XmlProviderServices.
            XmlProviderServices = new XmlProviderServices(new[] { ConfigFilesUpdater.ConfigFilesPath, Program.ResourcePath }.Select(f => Path.Combine(f, "providers.xml")).FirstOrDefault(File.Exists));
            XmlProviderAutodiscover = new DesktopXmlProviderAutodiscover();
            Office365Provider = new Office365Provider();
            // The entries keep this order. The same XmlProviderServices, XmlProviderAutodiscover
            // and Office365Provider instances are also exposed through the static properties.
            providers =
            [
                new DomainVerifier(),
                XmlProviderServices,
                XmlProviderAutodiscover,
                Office365Provider,
                new XmlProviderAutodiscoverHost(),
                new MailSettingsProvider()
            ];
        }

        /// <summary>
        /// Replaces only the first XmlProviderServices entry, so the provider keeps its position in
        /// the array. The property is then pointed at the same new instance, which keeps the two in
        /// step.
        /// </summary>
        public static void ReloadProvidersXml(string fileName)
        {
            XmlProviderServices xmlProviderServices = new XmlProviderServices(fileName);
            for (int i = 0; i < providers.Length; ++i)
            {
                if (providers[i] is XmlProviderServices)
                {
                    providers[i] = xmlProviderServices;
                    break;
                }
            }
            XmlProviderServices = xmlProviderServices;
        }

        public static IAutoDiscoverUIController CreateController(Form parentForm)
        {
            return new Controller(parentForm);
        }

        private class Controller : IAutoDiscoverUIController
        {
            private readonly Form parentForm;

            public Controller(Form parentForm)
            {
                this.parentForm = parentForm;
            }

            public AutoDiscoverProgress GetProgressRunning(Provider provider)
            {
                return new AutoDiscoverProgress(provider, Resources.UI.Forms.Running, Resources.UI.Forms.Running);
            }

            /// <summary>
            /// Returns proceed as false with empty credentials when the token was already cancelled
            /// or the dialog closed without OK. The fields are pre-filled from the initial values,
            /// and the results are read from captured locals after SafeInvoke.
            /// </summary>
            public (bool proceed, string username, string password, bool savePassword) OnRequestCredentials(string initialUsername, bool initialSavePassword, CancellationToken cancellationToken)
            {
                bool abort = false;
                string username = string.Empty;
                string password = string.Empty;
                bool savePassword = false;
                parentForm.SafeInvoke(() =>
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        abort = true;
                        return;
                    }
                    using (formLogin formLogin = new(Resources.UI.Forms.Autodiscover, null))
                    {
                        formLogin.SavePassword = initialSavePassword;
                        formLogin.UserName = initialUsername;
                        if (formLogin.ShowDialog(parentForm) == DialogResult.OK)
                        {
                            abort = false;
                            username = formLogin.UserName;
                            password = formLogin.Password;
                            savePassword = formLogin.SavePassword;
                        }
                        else
                        {
                            abort = true;
                        }
                    }
                });
                return (!abort, username, password, savePassword);
            }

            /// <summary>
            /// Returns true only when the user answers Yes. Cancellation or No leave it false.
            /// </summary>
            public bool OnRetryWithDifferentCredentials(CancellationToken cancellationToken)
            {
                bool retry = false;

                parentForm.SafeInvoke(() =>
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    if (Common.UI.MessageBox.Show(parentForm, Resources.UI.Forms.AutoconfigurationServerDetectedCredentialsRejectedText, Resources.UI.Forms.AutoconfigurationServerDetectedCredentialsRejectedCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        retry = true;
                    }
                });

                return retry;
            }

            /// <summary>
            /// With the default values, a cancelled token gives (Cancel, false) without showing
            /// anything.
            /// </summary>
            public (IAutoDiscoverUIController.SendCredentialsResult sendCredentials, bool verify) OnSendCredentialsPrompt(string host, CancellationToken cancellationToken)
            {
                IAutoDiscoverUIController.SendCredentialsResult result = IAutoDiscoverUIController.SendCredentialsResult.Cancel;
                bool verify = false;

                parentForm.SafeInvoke(() =>
                {
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    TaskDialog dialog = new()
                    {
                        WindowTitle = Resources.UI.Forms.AuthenticationRequiredTitle,
                        Content = string.Format(Resources.UI.Forms.AuthenticationRequiredContent, host),
                        MainIcon = MessageBoxIcon.Question,
                        CommonButtons = TaskDialogCommonButtons.YesNoCancel,
                        DefaultButton = 6,
                        VerificationFlagChecked = false,
                        VerificationText = Resources.UI.Forms.AuthenticationRequiredVerification
                    };
                    // Yes maps to Always, No to Never and Cancel to Cancel. Any other dialog
                    // result throws NotImplementedException inside the invoked lambda.
                    result = (DialogResult)dialog.Show(parentForm) switch
                    {
                        DialogResult.Yes => IAutoDiscoverUIController.SendCredentialsResult.Always,
                        DialogResult.No => IAutoDiscoverUIController.SendCredentialsResult.Never,
                        DialogResult.Cancel => IAutoDiscoverUIController.SendCredentialsResult.Cancel,
                        _ => throw new NotImplementedException()
                    };
                    // Reports whether the verification checkbox was ticked, whatever button was
                    // chosen.
                    verify = dialog.VerificationFlagChecked;
                });

                return (result, verify);
            }
        }
    }
}
