/*
 * Immutable record of a signature's key, name and body.
 */
namespace MailClient.Importers.Thunderbird.PostboxObjects
{
  
        internal record Signature(string key, string name, string body);
     
}
