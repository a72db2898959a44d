namespace MailClient.Common.UI;

public interface ICollectionView<T>
{
}
