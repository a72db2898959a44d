using System.Windows.Forms;

namespace MailClient.Utils;

/// <summary>A control holding localizable controls outside its Controls collection (e.g. in drop-downs).</summary>
public interface ILocalizableControlsContainer
{
	IEnumerable<Control> ExtraLocalizableControls { get; }
}
