namespace MailClient.UI.Controls.TextBox;

/// <summary>
/// Sorted by descending score, then caption, detail and Value text, all compared ordinally.
/// </summary>
public class Suggestion : IComparable<Suggestion>
{
    private string caption;
    private string detail;
    private object value;
    private double score;

    #region Properties

    public string Caption
    {
        get { return caption; }
    }

    public string Detail
    {
        get { return detail; }
        set { detail = value; }
    }

    public object Value
    {
        get { return value; }
    }

    public double Score
    {
        get { return score; }
    }

    #endregion

    /// <summary>
    /// A suggestion without a score; <paramref name="data"/> is what choosing it stands for.
    /// </summary>
    public Suggestion(string caption, string details = null, object data = null)
        : this(caption, details, data, 0)
    {
    }

    public Suggestion(string caption, string details, object value, double score)
    {
        this.caption = caption;
        // A null detail becomes an empty string, so it can be measured and compared.
        this.detail = details ?? string.Empty;
        this.value = value;
        this.score = score;
    }

    // Implementation of the IComparable interface, to support sorting.
    public int CompareTo(Suggestion other)
    {
        // A null argument should be considered greater than this object.
        if (other == null)
        {
            return 1;
        }

        // Primary sort criteria is by descending score, which is what we sort by to determine which items appear at the top of the autocomplete list.
        // If scores are equal, then sort by caption.
        // If caption is the same, then sort by detail.
        // If detail is the same, then sort by value (converted to string).

        int result;

        if ((result = Score.CompareTo(other.Score) * -1) != 0) // note: compareTo() returns the opposite of what you want for score so you must multiply by -1.
        {
            return result;
        }

        if ((result = String.CompareOrdinal(Caption, other.Caption)) != 0)
        {
            return result;
        }

        if ((result = String.CompareOrdinal(Detail, other.Detail)) != 0)
        {
            return result;
        }

        // Value must not be null for two suggestions that tie on score, caption and detail.
        return string.CompareOrdinal(Value.ToString(), other.Value.ToString());
    }
}
