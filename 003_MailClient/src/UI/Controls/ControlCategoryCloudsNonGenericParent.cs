/*
 * Makes ControlItemClouds over ControlCategoryClouds.CategoryCloud a non-generic class that adds
 * only an empty public constructor.
 */
namespace MailClient.UI.Controls
{
    public class ControlCategoryCloudsNonGenericParent : ControlItemClouds<ControlCategoryClouds.CategoryCloud>
    {
        public ControlCategoryCloudsNonGenericParent()
        {
        }
    } // class ControlCategoryCloudsNonGenericParent

} // namespace MailClient.UI.Controls
