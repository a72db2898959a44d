namespace MailClient.UI.Forms;

public class ListCollectionView<T>
{
}
