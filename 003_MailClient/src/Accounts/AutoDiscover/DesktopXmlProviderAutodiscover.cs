/*
 * Gives the desktop XML provider autodiscovery an SCP URI step that always returns an empty
 * sequence.
 */
using System;
using System.Collections.Generic;

namespace MailClient.Accounts.AutoDiscover;

public class DesktopXmlProviderAutodiscover : XmlProviderAutodiscover
{
    protected override IEnumerable<Uri> GetScpUris(string domainName, string ldapPath, int maxHops)
    {
        yield break;
    }
}
