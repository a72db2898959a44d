/*
 * Settable value describing the current selection: the current word, a position inside that word,
 * and the table selection state.
 */
namespace HtmlEditorControl;

public struct HtmlSelectionProperty
{
    private string currentWord;
    private TableSelectionProperty tableSelection;
    /// <summary>
    /// A default struct holds 0 here and null in CurrentWord.
    /// </summary>
    private int positionInsideWord;

    public string CurrentWord
    {
        get { return currentWord; }
        set { currentWord = value; }
    }

    public TableSelectionProperty TableSelection
    {
        get { return tableSelection; }
        set { tableSelection = value; }
    }

    public int PositionInsideWord
    {
        get { return positionInsideWord; }
        set { positionInsideWord = value; }
    }
}
