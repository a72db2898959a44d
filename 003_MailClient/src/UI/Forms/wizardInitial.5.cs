/*
 * Chooses the preview illustrations on the wizard's pages from the option buttons that are
 * currently checked and from the active theme. Each choice group maps to a light or dark resource
 * image, and running the method again reassigns the previews from the current state.
 */
using System.Drawing;
using System.Windows.Forms;
using MailClient.Abstractions;
using MailClient.Attachments;
using MailClient.Common.UI;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.Common.UI.Themes;
using MailClient.UI.Controls;
using ControlOptionButton = MailClient.Common.UI.Controls.ControlOptionButton;

namespace MailClient.UI.Forms;

public partial class wizardInitial : BorderlessBaseForm,
    IAccountConfigurationSource
{
    /// <summary>
    /// Reads the theme and button states fresh on each call and keeps no state of its own.
    /// </summary>
    private void updateWhatsNewImages()
    {
        // The theme is resolved for this form, and this one flag picks the dark or light variant
        // in every branch below.
        var isDarkMode = ThemeManager.Instance.GetActiveTheme(this).IsDarkTheme;

        // If none of the three layout buttons is checked, no branch runs and the layout picture
        // keeps the image it already had.
        if (optionButton_Layout_MessagesRight.Checked)
        {
            pictureBox_Layout.Image = isDarkMode
                ? Properties.Resources.wizard_layout_right_dark
                : Properties.Resources.wizard_layout_right;
        }
        else if (optionButton_Layout_MessagesBottom.Checked)
        {
            pictureBox_Layout.Image = isDarkMode
                ? Properties.Resources.wizard_layout_bottom_dark
                : Properties.Resources.wizard_layout_bottom;
        }
        else if (optionButton_Layout_MessagesOff.Checked)
        {
            pictureBox_Layout.Image = isDarkMode
                ? Properties.Resources.wizard_layout_messageoff_dark
                : Properties.Resources.wizard_layout_messageoff;
        }

        // Same rule as the layout group: when no conversation option is checked, this image is
        // left unchanged.
        if (optionButton_InAllViews.Checked)
        {
            pictureBox_Conversations.Image = isDarkMode
                ? Properties.Resources.wizard_conversations_everywhere_dark
                : Properties.Resources.wizard_conversations_everywhere;
        }
        else if (optionButton_InMessageDetail.Checked)
        {
            pictureBox_Conversations.Image = isDarkMode
                ? Properties.Resources.wizard_conversations_inmessagedetail_dark
                : Properties.Resources.wizard_conversations_inmessagedetail;
        }
        else if (optionButton_DisableConversations.Checked)
        {
            pictureBox_Conversations.Image = isDarkMode
                ? Properties.Resources.wizard_conversations_disabled_dark
                : Properties.Resources.wizard_conversations_disabled;
        }

        // Badges have an else branch, so this picture is assigned on every call, and any state
        // other than enabled shows the disabled image.
        if (optionButton_EnableBadges.Checked)
        {
            pictureBox_Badges.Image = isDarkMode
                ? Properties.Resources.wizard_badges_dark
                : Properties.Resources.wizard_badges;
        }
        else
        {
            pictureBox_Badges.Image = isDarkMode
                ? Properties.Resources.wizard_badges_disabled_dark
                : Properties.Resources.wizard_badges_disabled;
        }

        // The AI preview depends only on the theme, not on any option.
        pictureBox_Ai.Image = isDarkMode
            ? Properties.Resources.wizard_ai_dark
            : Properties.Resources.wizard_ai;
    }
}
