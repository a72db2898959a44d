/*
 * Stacks in-app notification forms in the bottom-right corner of the screen's working area, one
 * above another, and slides them down when a form below them closes or shrinks. ShowNotification
 * lets the handler pick or create a form, places new ones on top of the stack and subscribes to
 * their Hidden and FormResize events. Those events queue FormMoveInfo records that timerMove_Tick
 * plays out a few pixels at a time. Application deactivation, or minimizing the main form, hides
 * forms flagged HideAfterAppDeactivated and reactivation shows them again. The per-type form lists
 * are locked whenever they are read or changed.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Timer = System.Windows.Forms.Timer;
using MailClient.UI.Forms;
using MailClient.UI.Forms.NotificationForms;
using WinApi;
using System.Linq;
using System;

#nullable disable
namespace MailClient.UI.Notifications;

internal class FormNotificationPresenter : INotificationPresenter {
    private const int TIMER_MOVING_INTERVAL = 15;
    private const int PIXELS_INCREMENT = 6;
    private const int FORMS_SPACE = 0xa;
    /// <summary>
    /// Cached working-area rectangle; each positioning call passes the previous value to
    /// Screen.GetWorkingArea, so the stack stays on the screen found last time.
    /// </summary>
    private Rectangle workAreaRectangle;
    private formMain mainForm;
    /// <summary>
    /// Set only when minimizing the main form hid the forms, so that restoring it reshows them
    /// once.
    /// </summary>
    private bool mainFormMinimized;
    /// <summary>
    /// ReShowOnMouseOver values saved before a deactivation hide turns the flag off, restored when
    /// the forms are shown again.
    /// </summary>
    private readonly Dictionary<FormGenericNotification, bool> originalReshowOnMouseOver
        = new Dictionary<FormGenericNotification, bool>();
    /// <summary>
    /// Forms currently hidden, or filled without being shown, because the application is inactive;
    /// they are left out of stack height and slide calculations.
    /// </summary>
    private readonly List<FormGenericNotification> applicationDeactivatedForms
        = new List<FormGenericNotification>();

    // there can be more forms of the same type displayed at the same time
    private readonly Dictionary<Type, List<FormGenericNotification>> notificationForms
        = new Dictionary<Type, List<FormGenericNotification>>();
    private readonly Timer timerMove = new Timer();
    /// <summary>
    /// Pending slide animations; at most one record per form, with extra distance added to an
    /// existing record.
    /// </summary>
    private readonly List<FormMoveInfo> formsToMove = new List<FormMoveInfo>();

    /// <summary>
    /// Builds one empty list per distinct form type named by the notifier's handlers, so several
    /// handlers with the same form type share a list.
    /// </summary>
    public FormNotificationPresenter(Notifier notifier) {
        foreach (Type formType in notifier.NotificationHandlers.Select(h => h.NotificationFormType))
            if (!this.notificationForms.ContainsKey(formType))
                this.notificationForms.Add(formType, new List<FormGenericNotification>());
        this.timerMove.Enabled = false;
        this.timerMove.Interval = 15;
        this.timerMove.Tick += this.timerMove_Tick;
        UIUtils.ApplicationActivated += this.UIUtils_ApplicationActivated;
        UIUtils.ApplicationDeactivated += this.UIUtils_ApplicationDeactivated;
    }

    /// <summary>
    /// Progress of one form's downward slide: the total distance and how much of it is already
    /// done.
    /// </summary>
    private class FormMoveInfo(FormGenericNotification form, int totalPixels)
    {
        public FormGenericNotification Form { get; set; } = form;
        public int TotalPixels { get; set; } = totalPixels;
		public int PixelsMoved { get; set; } = 0;
    }

    /// <summary>
    /// Stops animation and detaches from application and main-form events so the presenter no
    /// longer reacts after shutdown.
    /// </summary>
    public void Uninitialize() {
        this.timerMove.Stop();
        UIUtils.ApplicationActivated -= this.UIUtils_ApplicationActivated;
        UIUtils.ApplicationDeactivated -= this.UIUtils_ApplicationDeactivated;
        this.UnregisterMainFormHandlers();
        this.mainForm = null;
    }

    /// <summary>
    /// The handler's ChooseForm decides whether to reuse a form from the list or return a new one;
    /// null means nothing is shown and false is returned.
    /// </summary>
    public bool ShowNotification(INotificationHandler notHandler, Notification notification, string soundPath = null) {
        FormGenericNotification frm = null;
        this.notificationForms.TryGetValue(notHandler.NotificationFormType, out List<FormGenericNotification> similarForms);

        lock (similarForms)
        {
            frm = notHandler.ChooseForm(similarForms, notification);
            if (frm == null)
                return false;

            // Only new forms of exactly the handler's form type are positioned, hooked to Hidden
            // and FormResize, and added to the list; reused forms keep their place.
            if (!similarForms.Contains(frm) && frm.GetType() == notHandler.NotificationFormType)
            {
                frm.Location = this.getPositionForNewForm(frm);
                frm.Hidden += this.notificationForm_Hidden;
                frm.FormResize += this.notificationForm_FormResize;
                similarForms.Add(frm);
            }
        }

        // Control.FromHandle yields a Form only for windows of this process, so when another
        // application is in front the form is filled but not shown, and it is tracked to appear on
        // reactivation.
        if (frm.HideAfterAppDeactivated)
        {

            IntPtr foregroundHandle = Win32.GetForegroundWindow();
            if (foregroundHandle != IntPtr.Zero)
            {
                var fgCtrl = Control.FromHandle(foregroundHandle);

                if (!(fgCtrl is Form))
                {
                    this.applicationDeactivatedForms.Add(frm);
                    frm.ShowNotification(notification);
                    return true;
                }
            }
        }

		if (frm.IsDisposed)
		{
		    return false;
		}
        // A form already in its Appearing state is not shown again; the notification is still
        // added to it.
        if (frm.State != NotificationFormState.Appearing)
		{
			frm.Show();
        }

		frm.ShowNotification(notification);

		return true;
    }

    private void notificationForm_FormResize(object sender, FormResizeEventArgs e) {
        FormGenericNotification form = (FormGenericNotification) sender;
        // With an old height of 100 and a new height of 80 the delta is 20, so the affected forms
        // move 20 pixels down; growing gives a negative delta and moves them up.
        int pixelsDeltaChange = e.OldSize.Height - e.NewSize.Height; // to change forms by that amount of pixels

        foreach ((Type formType, List<FormGenericNotification> similarForms) in this.notificationForms) { // foreach all the existing similar forms
            lock (similarForms) {
                foreach (FormGenericNotification f in similarForms) {
                    // Only forms whose bottom is above the resized form's old bottom edge, that is
                    // forms stacked over it, are moved.
                    if (f.Bottom < form.Top + e.OldSize.Height) {
                        f.Top += pixelsDeltaChange;
                    }
                }
            }
        }
    }

    private void notificationForm_Hidden(object sender, EventArgs e) {
        FormGenericNotification closedForm = (FormGenericNotification) sender;
        // A hidden form must not keep animating, so its pending slide record is dropped first.
        for (int i = 0; i < this.formsToMove.Count; i++) {
            if (this.formsToMove[i].Form == closedForm) { // odstranit ze seznamu pohyblivých formulářů tento closedForm pokud zde je
                this.formsToMove.RemoveAt(i);
                break;
            }
        }

        bool applicationDeactivatedClosure =
            this.applicationDeactivatedForms.Contains(closedForm);

        // A closed form 120 pixels high frees 130 pixels, its height plus the 10-pixel gap, which
        // every form above it must slide down.
        int yChange = closedForm.Height + FORMS_SPACE; // tolik musí forms o kolik se změnila velikost zavřeného formu sečíst s FORM_SPACE
        foreach ((Type formType, List<FormGenericNotification> similarForms) in this.notificationForms) { // foreach all the existing similar forms
            lock (similarForms) {
                // The form leaves its list only when it is really hidden and not merely hidden by
                // deactivation, where it must stay listed so it can be reshown.
                if (!applicationDeactivatedClosure && closedForm.State == NotificationFormState.Hidden && similarForms.Contains(closedForm))
                    similarForms.Remove(closedForm);

                foreach (FormGenericNotification f in similarForms) {
                    // During a deactivation hide, other deactivation-hidden forms are not moved;
                    // every other form above the closed one is queued to slide.
                    if (!(this.applicationDeactivatedForms.Contains(f) && applicationDeactivatedClosure) &&
                        f.Bottom < closedForm.Bottom) { // je nad closedform
                        // označit jako pohyb v příští iteraci
                        bool existsMoveRecord = false;
                        // check if a record about this form exists - the decision here is to move
                        // all the topper forms, even then if interrupted with a lower form's vanishing
                        // and then add it to them
                        foreach (FormMoveInfo record in this.formsToMove) {
                            if (record.Form == f) {
                                existsMoveRecord = true;
                                // A form already sliding gets the new distance added, e.g. a
                                // remaining 80 plus 130 gives a total of 210, so it ends in the
                                // right place even when several lower forms vanish.
                                record.TotalPixels += yChange;
                            }
                        }
                        if (!existsMoveRecord)
                            this.formsToMove.Add(new FormMoveInfo(f, yChange));
                    }
                }
            }
            // Forms hidden by deactivation are kept open so reshowFormsAfterAppActivate can show
            // them again.
            if (!applicationDeactivatedClosure)
                closedForm.Close();
        }

        // The timer runs only while slides are pending.
        if (this.formsToMove.Count > 0) {
            this.timerMove.Start();
        }
        else {
            if (this.timerMove.Enabled)
                this.timerMove.Stop();
        }
    }

    /// <summary>
    /// With a working area right edge of 1920 and bottom of 1040, two listed forms 100 high
    /// (totalHeight 220) and a new form of 300×120, the result is (1610, 690): 10 pixels from the
    /// right edge, 10 pixels above the existing stack.
    /// </summary>
    private Point getPositionForNewForm(FormGenericNotification frm) {
        // zjisti pocet vsech zobrazenych formu a velikost celeho pracovniho prostoru obrazovky
        int totalHeight = 0;
        foreach ((Type formType, List<FormGenericNotification> similarForms) in this.notificationForms) { // foreach all the existing similar forms
            lock (similarForms) {
                foreach (FormGenericNotification f in similarForms) {
                    // The form being placed and forms hidden by deactivation take no space in the
                    // stack.
                    if (f != frm && !this.applicationDeactivatedForms.Contains(f))
                        totalHeight += f.Height + FORMS_SPACE;
                }
            }
        }

        this.workAreaRectangle = Screen.GetWorkingArea(this.workAreaRectangle);
        frm.Location = this.workAreaRectangle.Location;
        // The form is shown once at zero opacity and hidden again before its Size is read, so the
        // size used for placement is that of a displayed form, without it being seen.
        frm.Opacity = 0;
        frm.Visible = true;
        frm.Visible = false;
        Size ret = frm.Size;
        return new Point(this.workAreaRectangle.Right - ret.Width - FORMS_SPACE, this.workAreaRectangle.Bottom - totalHeight - FORMS_SPACE - ret.Height);
    }

    private void timerMove_Tick(object sender, EventArgs e) {
        // Iterates backwards because finished records are removed inside the loop.
        for (int i = this.formsToMove.Count - 1; i >= 0; i--) {
            FormMoveInfo ffmi = this.formsToMove[i];
            // Each 15 ms tick moves at most 6 pixels; a 130-pixel slide takes 21 steps of 6 and a
            // last step of 4.
            int pixelChange = Math.Min(PIXELS_INCREMENT, ffmi.TotalPixels - ffmi.PixelsMoved); // nesnižovat za required velikost do mínusu

            ffmi.Form.Top += pixelChange;

            ffmi.PixelsMoved += pixelChange;
            if (ffmi.PixelsMoved >= ffmi.TotalPixels) {
                this.formsToMove.Remove(ffmi);
            }
        }

        if (this.formsToMove.Count == 0) {
            this.timerMove.Stop();
        }
    }

    private void UIUtils_ApplicationDeactivated(object sender, EventArgs e) {
        this.hideFormsAfterAppDeactivate();
    }

    private void UIUtils_ApplicationActivated(object sender, EventArgs e) {
        // The main form is looked up lazily on the first activation and its Resize and FormClosed
        // events are hooked once.
        if (this.mainForm == null) {
            this.mainForm = UIUtils.FindMainForm();
            if (this.mainForm != null) {
                this.mainForm.Resize += this.mainForm_Resize;
                this.mainForm.FormClosed += this.mainForm_FormClosed;
            }
        }
        this.reshowFormsAfterAppActivate();
    }

    private void UnregisterMainFormHandlers() {
        if (this.mainForm != null) {
            this.mainForm.FormClosed -= this.mainForm_FormClosed;
            this.mainForm.Resize -= this.mainForm_Resize;
        }
    }

    private void hideFormsAfterAppDeactivate() {
        // State from an earlier deactivation is discarded, so only forms hidden now are reshown
        // later.
        this.applicationDeactivatedForms.Clear();
        this.originalReshowOnMouseOver.Clear();
        foreach ((Type formType, List<FormGenericNotification> similarForms) in this.notificationForms) { // foreach all the existing similar forms
            lock (similarForms) {
                foreach (FormGenericNotification f in similarForms) {
                    if (f.HideAfterAppDeactivated && f.NotificationsCount > 0) { // if the form is nonempty, it has to be displayed (hidden) after the app focus is lost
                        // Turning ReShowOnMouseOver off keeps the form from coming back on
                        // mouse-over while the application is inactive.
                        this.originalReshowOnMouseOver.Add(f, f.ReShowOnMouseOver);
                        f.ReShowOnMouseOver = false;
                        this.applicationDeactivatedForms.Add(f);
                        f.Hide();
                    }
                }
            }
        }
    }

    private void reshowFormsAfterAppActivate() {
        // Loops over a copy because each form is removed from applicationDeactivatedForms inside
        // the loop.
        foreach (FormGenericNotification frm in new List<FormGenericNotification>(this.applicationDeactivatedForms)) {
            if (this.originalReshowOnMouseOver.ContainsKey(frm))
                frm.ReShowOnMouseOver = this.originalReshowOnMouseOver[frm];
            // Disposed forms are skipped for positioning and showing but still removed from the
            // tracking list.
            if (!frm.IsDisposed)
            {
                frm.Location = this.getPositionForNewForm(frm);
                frm.Show();
            }
            this.applicationDeactivatedForms.Remove(frm);
        }
        this.originalReshowOnMouseOver.Clear();
    }

    private void mainForm_FormClosed(object sender, FormClosedEventArgs e) {
        this.UnregisterMainFormHandlers();
        this.mainForm = null;
    }

    private void mainForm_Resize(object sender, EventArgs e) {
        // Minimizing hides forms only when the main form is the sole open form and no deactivation
        // hide is active, so the two paths don't overwrite each other's saved state.
        if (this.mainForm.WindowState == FormWindowState.Minimized) {
            if (Application.OpenForms.Count == 1 /* The main form only */ &&
                this.applicationDeactivatedForms.Count == 0) {
                this.hideFormsAfterAppDeactivate();
                this.mainFormMinimized = true;
            }
        } else {
            if (this.mainFormMinimized) {
                this.mainFormMinimized = false;
                this.reshowFormsAfterAppActivate();
            }
        }
    }

    /// <summary>
    /// Every form of the handler's form type is asked to drop the notification.
    /// </summary>
    public void RemoveNotification(INotificationHandler notHandler, Notification notification) {
        if (this.notificationForms.TryGetValue(notHandler.NotificationFormType, out var similarForms)
            && similarForms != null) {
            lock (similarForms)
            {
                foreach (var form in similarForms)
                {
                    form.RemoveNotification(notification);
                }
            }
        }
    }

    public void RemoveNotificationForItem(object item) { }

    public void HideNotificationWindows() {
        foreach ((Type formType, List<FormGenericNotification> similarForms) in this.notificationForms) { // foreach all the existing similar forms
            List<FormGenericNotification> forms;
            lock (similarForms) {
                forms = new List<FormGenericNotification>(similarForms);
            }
            // note: formerly, the forms were alocked and Hide() and setting the z-order was called while lock occured,
            // but that caused a possible deadlock on form destroying
            foreach (FormGenericNotification f in forms) {
                f.Hide();
            }
        }
    }
}
