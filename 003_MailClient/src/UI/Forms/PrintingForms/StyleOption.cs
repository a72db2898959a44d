/*
 * Describes one selectable print style: a display name, a tag that identifies it, optional paper
 * size and address offsets, a click action and optional child styles.
 */
using System;
using System.Collections.Generic;

namespace MailClient.UI.Forms.PrintingForms
{
    public class StyleOption
    {
        public string Name { get; set; }
        public object Tag { get; set; }

        /// <summary>
        /// int.MinValue marks the size as not set, and the four address offsets use the same
        /// marker.
        /// </summary>
        public int PaperWidth { get; set; } = int.MinValue;

        public int PaperHeight { get; set; } = int.MinValue;

        public int SenderAddressTopOffset { get; set; } = int.MinValue;

        public int SenderAddressRightOffset { get; set; } = int.MinValue;

        public int ReceiverAddressTopOffset { get; set; } = int.MinValue;

        public int ReceiverAddressRightOffset { get; set; } = int.MinValue;

        public Action OnClick { get; set; }

        public List<StyleOption> Children { get; set; }

        public StyleOption(string name, object tag)
        {
            Name = name;
            Tag = tag;
        }
    }
}
