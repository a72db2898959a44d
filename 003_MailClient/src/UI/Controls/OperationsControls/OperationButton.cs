namespace MailClient.UI.Controls.OperationsControls
{
    /// <summary>
    /// Immutable pairing of a button ID with its label text.
    /// </summary>
    public class OperationButton
    {
        /// <summary>
        /// Unique ID of the button.
        /// </summary>
        public readonly int ButtonId;

        /// <summary>
        /// The button's text.
        /// </summary>
        public readonly string ButtonText;

        /// <summary>
        /// Initializes a new instance of the <see cref="OperationButton"/> class.
        /// </summary>
        /// <param name="buttonId"><see cref="ButtonId"/></param>
        /// <param name="buttonText"><see cref="ButtonText"/></param>
        public OperationButton(int buttonId, string buttonText)
        {
            // Both values are stored exactly as given: the ID is not checked for uniqueness and
            // the text may be null.
            ButtonId = buttonId;
            ButtonText = buttonText;
        }
    }
}
