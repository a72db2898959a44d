/*
 * Decides whether an autodiscover provider entry should be offered. CanDisplay requires the
 * entry's declared account types to cover the requested type and the entry to pass InCurrentBrand.
 * It then walks the current culture and its parents against the Yes and No culture lists.
 * InCurrentBrand compares the application's brand name with the entry's brand lists.
 */
using System;
using System.Threading;
using MailClient.Accounts;
using MailClient.Accounts.AutoDiscover.Xml;


namespace MailClient
{
    internal static class ProviderXmlExtensions
    {
        public static bool CanDisplay(this ProviderXml providerXml, AccountType accountType)
        {
            System.Globalization.CultureInfo culture = Thread.CurrentThread.CurrentCulture;

            if (providerXml.Display != null)
            {
                // Flags from each listed type name are ORed together; an unparseable name stops
                // parsing and keeps the flags gathered so far.
                AccountType type = 0;
                if (providerXml.Display.Type != null)
                {
                    try
                    {
                        foreach (string t in providerXml.Display.Type)
                        {
                            type |= (AccountType)Enum.Parse(typeof(AccountType), t);
                        }
                    }
                    catch (ArgumentException)
                    {
                        // Do nothing
                    }
                }
                else
                {
                    // With no type list, the entry counts as IMAP only.
                    type = AccountType.IMAP;
                }

                // Every bit of accountType must be present, so a combined request needs all of its
                // types declared.
                if ((type & accountType) != accountType)
                {
                    return false;
                }

                if (!providerXml.InCurrentBrand())
                {
                    return false;
                }

                // Checks the culture and then each parent up to the invariant culture, for example
                // de-AT, then de, then invariant. At each step Yes is tested before No, so a
                // culture in both lists is shown. No match anywhere returns false, and so does a
                // missing Display.
                for (;;)
                {
                    string cultureName = culture.Name;

                    if (providerXml.Display.Yes != null)
                    {
                        foreach (string ccc in providerXml.Display.Yes)
                        {
                            if (cultureName.Equals(ccc, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return true;
                            }
                        }
                    }

                    if (providerXml.Display.No != null)
                    {
                        foreach (string ccc in providerXml.Display.No)
                        {
                            if (cultureName.Equals(ccc, StringComparison.InvariantCultureIgnoreCase))
                            {
                                return false;
                            }
                        }
                    }

                    if (culture.Equals(System.Globalization.CultureInfo.InvariantCulture))
                    {
                        break;
                    }

                    culture = culture.Parent;
                }
            }

            return false;
        }

        public static bool InCurrentBrand(this ProviderXml providerXml)
        {
            if (providerXml.Brand != null)
            {
                if (providerXml.Brand.Yes != null)
                {
                    // A Yes list, when present, must contain the brand name, compared without
                    // regard to case.
                    bool found = false;
                    foreach (var brand in providerXml.Brand.Yes)
                    {
                        if (BrandingUtils.BrandName.Equals(brand, StringComparison.InvariantCultureIgnoreCase))
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        return false;
                    }
                }
                if (providerXml.Brand.No != null)
                {
                    foreach (var brand in providerXml.Brand.No)
                    {
                        if (BrandingUtils.BrandName.Equals(brand, StringComparison.InvariantCultureIgnoreCase))
                        {
                            return false;
                        }
                    }
                }
            }
            else if ((BrandingUtils.Features & ApplicationFeatures.ExplicitProviderBrandMatch) != 0)
            {
                // When there is no Brand element at all, the ExplicitProviderBrandMatch feature
                // makes the entry fail; otherwise the entry passes.
                return false;
            }

            return true;
        }
    }
}
