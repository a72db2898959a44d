/*
 * Shows one instant-messaging file transfer as a panel with the file icon, the file name, a
 * progress bar, a status line, and stop and open-folder buttons. The constructor subscribes to the
 * transfer's events and mirrors its current state. Each event handler runs its update through
 * SafeInvoke, changes the buttons or the progress bar, and invalidates the panel. A one-second
 * timer and the first progress event call calculateSpeedAndTime. That method derives speed and
 * remaining time from the bytes received since the last sample, which is kept in oldTime and
 * oldBytesReceived. The table's Paint handler then renders these values according to the transfer
 * state.
 */
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using MailClient.Accounts.IM;
using MailClient.Common.UI.Controls;
using MailClient.Common.UI.Controls.ControlToolStrip;
using MailClient.UI.Themes;
using MailClient.Utils;
using MailClient.Accounts;
using MailClient.Common.UI;
using MailClient.Resources.UI;

namespace MailClient.UI.Controls;

public class ControlIMFileTransferPanel : UserControl
{
    private readonly Image icon;

    /// <summary>
    /// Time of the last speed sample; together with oldBytesReceived it forms the baseline for the
    /// next measurement.
    /// </summary>
    private DateTime oldTime;

    private long oldBytesReceived;

    /// <summary>
    /// Transfer rate in KiB per second, because calculateSpeedAndTime divides bytes per second by
    /// 1024.
    /// </summary>
    private double speed;

    /// <summary>
    /// Set after the first progress event, so only that event forces an immediate speed
    /// calculation; later ones just move the bar.
    /// </summary>
    private bool progress;

    /// <summary>
    /// TimeSpan.MinValue marks an unknown remaining time, and the painter shows "?" for it.
    /// </summary>
    private TimeSpan remainingTime = TimeSpan.MinValue;

    private Font fileNameFont;

    private readonly IMFileTransfer fileTransfer;

    private IContainer components;

    private System.Windows.Forms.Timer timerSpeed;

    private TableLayoutPanelEx tableLayoutPanel;

    private ProgressBar progressBar;

    private ControlToolStripButton toolStripLookButtonStop;

    private ControlToolStripButton toolStripLookButtonOpenFolder;

    public IMFileTransfer FileTransfer => fileTransfer;

    public ControlIMFileTransferPanel(IMFileTransfer fileTransfer)
    {
        InitializeComponent();
        // The baseline starts at construction with zero bytes, so bytes already received count
        // toward the first speed sample.
        oldTime = DateTime.Now;
        DoubleBuffered = true;
        this.fileTransfer = fileTransfer;
        progressBar.Value = fileTransfer.PercentCompleted;
        icon = IconReader.GetFileIcon(fileTransfer.FileName, IconReader.IconSize.Large, false);
        fileTransfer.ProgressChanged += fileTransfer_ProgressChanged;
        fileTransfer.Completed += fileTransfer_Completed;
        fileTransfer.Canceled += fileTransfer_Canceled;
        fileTransfer.Declined += fileTransfer_Declined;
        fileTransfer.ErrorOccurred += fileTransfer_ErrorOccurred;
        // A transfer that is already finished when the panel is built gets the matching buttons at
        // once; the Preparing and Transfering states keep the designer's defaults.
        switch (fileTransfer.State)
        {
            case IMFileTransfer.FileTransferState.Completed:
                progressBar.Value = 100;
                toolStripLookButtonStop.Visible = false;
                toolStripLookButtonOpenFolder.Visible = fileTransfer.Direction == FileTransferDirection.Download;

                break;
            case IMFileTransfer.FileTransferState.Canceled:
            case IMFileTransfer.FileTransferState.Declined:
            case IMFileTransfer.FileTransferState.CanNotConnect:
            case IMFileTransfer.FileTransferState.ErrorOccurred:
                toolStripLookButtonStop.Visible = false;
                toolStripLookButtonOpenFolder.Visible = false;

                break;
        }
        // In design mode the theming, image lists and semibold font are skipped, and the plain
        // control font is used for the file name.
        if (!UIUtils.DesignMode)
        {
            ThemeSetter.SetThemeForControl(toolStripLookButtonStop);
            ThemeSetter.SetThemeForControl(toolStripLookButtonOpenFolder);
            toolStripLookButtonStop.ImageList = MailClient.Common.UI.ImageResources.Cross;
            toolStripLookButtonOpenFolder.ImageList = MailClient.MultiResImageResources.OpenFile;
            fileNameFont = FontCache.TryCreateSemiboldFont(Font);
        }
        else
        {
            fileNameFont = Font;
        }
    }

    protected override void OnFontChanged(EventArgs e)
    {
        base.OnFontChanged(e);
        // The semibold font is rebuilt from the new font so that the file name follows font
        // changes.
        fileNameFont = FontCache.TryCreateSemiboldFont(Font);
    }

    protected override void OnLayout(LayoutEventArgs e)
    {
        base.OnLayout(e);
        // Keeps the table 49 DPI-scaled pixels narrower than the panel, leaving room for the icon
        // that ControlIMFileTransferPanel_Paint draws at the left edge.
        tableLayoutPanel.Width = base.Width - ScaleUtils.Scale(this, 49);
    }

    private void fileTransfer_Declined(object sender, EventArgs e)
    {
        // The control changes go through SafeInvoke so that they run on the control's thread.
        this.SafeInvoke(delegate
        {
            toolStripLookButtonStop.Visible = false;
            toolStripLookButtonOpenFolder.Visible = false;
            base.Invalidate();
        });
    }

    private void fileTransfer_Completed(object sender, EventArgs e)
    {
        this.SafeInvoke(delegate
        {
            progressBar.Value = 100;
            toolStripLookButtonStop.Visible = false;
            // Open-folder is offered only for downloads.
            toolStripLookButtonOpenFolder.Visible = fileTransfer.Direction == FileTransferDirection.Download;
            base.Invalidate();
        });
    }

    private void fileTransfer_Canceled(object sender, EventArgs e)
    {
        this.SafeInvoke(delegate
        {
            toolStripLookButtonStop.Visible = false;
            toolStripLookButtonOpenFolder.Visible = false;
            base.Invalidate();
        });
    }

    private void fileTransfer_ErrorOccurred(object sender, EventArgs e)
    {
        this.SafeInvoke(delegate
        {
            toolStripLookButtonStop.Visible = false;
            toolStripLookButtonOpenFolder.Visible = false;
            base.Invalidate();
        });
    }

    private void fileTransfer_ProgressChanged(object sender, FileTransferProgressEventArgs e)
    {
        this.SafeInvoke(delegate
        {
            if (!progress)
            {
                // The first progress event fills in speed and time right away instead of waiting
                // up to a second for the timer.
                calculateSpeedAndTime();
                progress = true;
            }
            progressBar.Value = e.FileTransfer.PercentCompleted;
            Invalidate();
        });
    }

    private void toolStripLookButtonStop_ButtonClicked(object sender, EventArgs e)
    {
        fileTransfer.Stop();
        toolStripLookButtonStop.Visible = false;
        Invalidate();
    }

    private void toolStripLookButtonOpenFolder_ButtonClicked(object sender, EventArgs e)
    {
        Utils.Utils.OpenFolderWithFileSelect(fileTransfer.FileName);
    }

    private void tableLayoutPanel_Paint(object sender, PaintEventArgs e)
    {
        // The file name is drawn in a strip exactly one semibold line high directly above the
        // progress bar; a long name is truncated with an ellipsis.
        e.Graphics.DrawText(fileTransfer.Name, fileNameFont, new Rectangle(0, progressBar.Top - fileNameFont.Height, tableLayoutPanel.Width, fileNameFont.Height), ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

        string text = string.Empty;
        switch (fileTransfer.State)
        {
            case IMFileTransfer.FileTransferState.Transfering:
                {
                    text = string.Format(Controls_base.KBcompleted01, BaseTextHelpers.SizeToString(fileTransfer.BytesReceived, false), BaseTextHelpers.SizeToString(fileTransfer.Size, false));
                    // The remaining time is shown as total minutes and seconds, so minutes can
                    // exceed 59: 125 s gives "02:05" and 3700 s gives "61:40".
                    string value = ((!(remainingTime == TimeSpan.MinValue)) ? $"{(int)remainingTime.TotalMinutes:00}:{remainingTime.Seconds:00}" : "?");
                    string value2 = speed.ToString("0.##");
                    // Speed and time are right-aligned across the width from the progress bar's
                    // left edge to the stop button's right edge. They share the row below the bar
                    // with the left-aligned status text drawn at the end of this method.
                    e.Graphics.DrawText(string.Format(Controls_base.SpeedAndTime, value2, value), Font, new Rectangle(0, progressBar.Bottom, toolStripLookButtonStop.Right - progressBar.Left, Font.Height), ForeColor, TextFormatFlags.NoPrefix | TextFormatFlags.Right);
                    break;
                }
            case IMFileTransfer.FileTransferState.Preparing:
                text = Controls_base.Preparing;
                break;
            case IMFileTransfer.FileTransferState.Canceled:
                text = Controls_base.TransferCanceled;
                break;
            case IMFileTransfer.FileTransferState.Completed:
                text = Controls_base.TransferCompleted;
                break;
            case IMFileTransfer.FileTransferState.Declined:
                text = Controls_base.TransferDeclined;
                break;
            case IMFileTransfer.FileTransferState.CanNotConnect:
                text = Controls_base.TransferCouldNotConnect;
                break;
            case IMFileTransfer.FileTransferState.ErrorOccurred:
                text = Controls_base.TransferErrorOccurred;
                break;
        }
        // States without a case leave the status text empty.
        e.Graphics.DrawText(text, Font, new Rectangle(0, progressBar.Bottom, tableLayoutPanel.Width, Font.Height), ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
    }

    private void ControlIMFileTransferPanel_Paint(object sender, PaintEventArgs e)
    {
        if (icon != null)
        {
            // The icon is drawn at its native size and centred vertically against the panel's left
            // edge.
            e.Graphics.DrawImage(icon, new Rectangle(0, (base.Height - icon.Height) / 2, icon.Width, icon.Height), new Rectangle(0, 0, icon.Width, icon.Height), GraphicsUnit.Pixel);
        }
    }

    private void ControlIMFileTransferPanel_DoubleClick(object sender, EventArgs e)
    {
        // Double-click opens the file only after the transfer has completed.
        if (fileTransfer.State == IMFileTransfer.FileTransferState.Completed)
        {
            UIUtils.OpenFileInDefaultApp(fileTransfer.FileName);
        }
    }

    private void timerSpeed_Tick(object sender, EventArgs e)
    {
        calculateSpeedAndTime();
    }

    private void calculateSpeedAndTime()
    {
        TimeSpan timeSpan = DateTime.Now.Subtract(oldTime);
        // Bytes per second since the last sample. For example, 51,200 new bytes over 2 s gives
        // 25,600 B/s and a speed of 25 KiB/s.
        double num = (double)(fileTransfer.BytesReceived - oldBytesReceived) / timeSpan.TotalSeconds;
        speed = num / 1024.0;
        // The baseline moves forward only when new bytes arrived. During a stall the speed comes
        // out as 0, the time becomes unknown, and the next sample still spans the whole stall.
        if (fileTransfer.BytesReceived > oldBytesReceived)
        {
            oldBytesReceived = fileTransfer.BytesReceived;
            oldTime = DateTime.Now;
            if (num > 0.0)
            {
                // Continuing the example: with a size of 1,048,576 and 512,000 bytes received,
                // 536,576 / 25,600 gives about 21 s remaining.
                remainingTime = TimeSpan.FromSeconds((double)(fileTransfer.Size - fileTransfer.BytesReceived) / num);
            }
        }
        else
        {
            remainingTime = TimeSpan.MinValue;
        }
        Invalidate();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            // The container owns the speed timer, so disposing it also stops the ticks.
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The speed timer is enabled here with a 1000 ms interval, so sampling starts as soon as the
    /// panel is constructed.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ControlIMFileTransferPanel));
        timerSpeed = new System.Windows.Forms.Timer(components);
        toolStripLookButtonOpenFolder = new ControlToolStripButton();
        toolStripLookButtonStop = new ControlToolStripButton();
        progressBar = new ProgressBar();
        tableLayoutPanel = new TableLayoutPanelEx();
        tableLayoutPanel.SuspendLayout();
        SuspendLayout();
        // 
        // timerSpeed
        // 
        timerSpeed.Enabled = true;
        timerSpeed.Interval = 1000;
        timerSpeed.Tick += timerSpeed_Tick;
        // 
        // toolStripLookButtonOpenFolder
        // 
        resources.ApplyResources(toolStripLookButtonOpenFolder, "toolStripLookButtonOpenFolder");
        toolStripLookButtonOpenFolder.Name = "toolStripLookButtonOpenFolder";
        toolStripLookButtonOpenFolder.Style = default;
        toolStripLookButtonOpenFolder.Click += toolStripLookButtonOpenFolder_ButtonClicked;
        // 
        // toolStripLookButtonStop
        // 
        resources.ApplyResources(toolStripLookButtonStop, "toolStripLookButtonStop");
        toolStripLookButtonStop.Name = "toolStripLookButtonStop";
        toolStripLookButtonStop.Style = default;
        toolStripLookButtonStop.Click += toolStripLookButtonStop_ButtonClicked;
        // 
        // progressBar
        // 
        resources.ApplyResources(progressBar, "progressBar");
        progressBar.Name = "progressBar";
        // 
        // tableLayoutPanel
        // 
        resources.ApplyResources(tableLayoutPanel, "tableLayoutPanel");
        tableLayoutPanel.Controls.Add(progressBar, 0, 1);
        tableLayoutPanel.Controls.Add(toolStripLookButtonOpenFolder, 1, 1);
        tableLayoutPanel.Controls.Add(toolStripLookButtonStop, 2, 1);
        tableLayoutPanel.Name = "tableLayoutPanel";
        tableLayoutPanel.Paint += tableLayoutPanel_Paint;
        // 
        // ControlIMFileTransferPanel
        // 
        Controls.Add(tableLayoutPanel);
        Name = "ControlIMFileTransferPanel";
        resources.ApplyResources(this, "$this");
        Paint += ControlIMFileTransferPanel_Paint;
        DoubleClick += ControlIMFileTransferPanel_DoubleClick;
        tableLayoutPanel.ResumeLayout(false);
        tableLayoutPanel.PerformLayout();
        ResumeLayout(false);
    }
}
