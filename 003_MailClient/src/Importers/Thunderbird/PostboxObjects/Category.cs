/*
 * Immutable record of a category's key, tag and color.
 */
namespace MailClient.Importers.Thunderbird.PostboxObjects
{
   
        internal record Category(string key, string tag, string color);
        
}
