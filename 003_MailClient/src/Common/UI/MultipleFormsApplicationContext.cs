using System.Windows.Forms;

namespace MailClient.Common.UI;

/// <summary>
/// The application context: its main form can be replaced (splash screen, then the main window),
/// the application ends when the last open form is closed, and it tells when the first form after
/// Reset was loaded and shown.
/// </summary>
public class MultipleFormsApplicationContext : ApplicationContext
{
	private bool firstLoadedRaised;
	private bool firstShownRaised;
	private Form hookedForm;

	public event EventHandler FirstFormLoaded;

	public event EventHandler FirstFormShown;

	public new Form MainForm
	{
		get => base.MainForm;
		set
		{
			base.MainForm = value;
			Hook(value);
		}
	}

	/// <summary>
	/// Makes the next main form raise FirstFormLoaded and FirstFormShown again.
	/// </summary>
	public void Reset()
	{
		firstLoadedRaised = false;
		firstShownRaised = false;
		Hook(base.MainForm);
	}

	/// <summary>
	/// When the main form closes while other forms are open, one of them becomes the main form.
	/// </summary>
	protected override void OnMainFormClosed(object sender, EventArgs e)
	{
		Form next = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != sender && !f.IsDisposed && f.Visible && f.Owner == null);
		if (next != null)
		{
			MainForm = next;
			return;
		}
		base.OnMainFormClosed(sender, e);
	}

	private void Hook(Form form)
	{
		if (hookedForm != null)
		{
			hookedForm.Load -= Form_Load;
			hookedForm.Shown -= Form_Shown;
			hookedForm = null;
		}
		if (form == null)
		{
			return;
		}
		hookedForm = form;
		form.Load += Form_Load;
		form.Shown += Form_Shown;
	}

	private void Form_Load(object sender, EventArgs e)
	{
		if (!firstLoadedRaised)
		{
			firstLoadedRaised = true;
			FirstFormLoaded?.Invoke(sender, e);
		}
	}

	private void Form_Shown(object sender, EventArgs e)
	{
		if (!firstShownRaised)
		{
			firstShownRaised = true;
			FirstFormShown?.Invoke(sender, e);
		}
	}
}
