/*
 * Table selection state whose properties can be set only at creation: whether a table is selected,
 * plus cell color, alignments and borders.
 */
using System.Drawing;

namespace HtmlEditorControl
{
    public struct TableSelectionProperty
    {
        public bool TableSelected { get; init; }
        public Color CellBgColor { get; init; }
        public string AlignmentV { get; init; }
        public string AlignmentH { get; init; }
        public string Borders { get; init; }
    }
}
