/*
 * Wraps user rules for the clipboard: the rule list under a private format, plus plain text with
 * each rule's name and, for rules editable in the UI, a preview built as HTML and converted to
 * text. IsRuleDataObject and GetRules read that list back.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MailClient.Filters.UserRules;
using MailClient.Utils.Text;
using System.Text;
using MailClient.UI.Forms;
using MailClient.HtmlConversion;

namespace MailClient.UI.DataObjects
{
    class RuleDataObject : BaseDataObject
    {
        const string DataObjectKey = "UIRules";

        RuleDataObject(IEnumerable<UIRule> items)
        {
            SetData(DataObjectKey, new List<UIRule>(items));

            var sb = new StringBuilder();
            foreach (var rule in items)
            {
                sb.AppendLine(rule.name);
                // Rules that cannot be edited in the UI get only their name and a blank line.
                if (rule.CanBeEditedInUI)
                {
                    // The builder comes from a cache and goes back to it in GetStringAndRelease,
                    // so it must not be used after that call.
                    var html = StringBuilderCache.Acquire();
                    wizardRule.BuildRulePreviewHtml(rule, null, html);
                    sb.AppendLine(HtmlConversion.HtmlConversion.MakePlainTextWithoutLinks(StringBuilderCache.GetStringAndRelease(html)).Trim());
                }
                sb.AppendLine();
            }
            SetText(sb.ToString());
        }

        public static RuleDataObject Create(IEnumerable<UIRule> items)
        {
            return new RuleDataObject(items);
        }

        public static bool IsRuleDataObject(IDataObject dataObject)
        {
            if (dataObject.GetDataPresent(DataObjectKey))
                return true;

            return false;
        }

        /// <summary>
        /// Yields nothing when the format is absent or holds something other than a List of UIRule.
        /// </summary>
        public static IEnumerable<UIRule> GetRules(IDataObject dataObject)
        {
            var rules = dataObject.GetData(DataObjectKey) as List<UIRule>;
            if (rules != null)
            {
                foreach (var rule in rules)
                {
                    yield return rule;
                }
            }
        }
    }
}
