namespace MailClient.UI.Controls.RightSpine;

public class AggregatedCollectionView<T>
{
}
