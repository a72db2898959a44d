using System;
using System.Collections.Generic;

namespace MailClient.Updates;

public partial class NullUpdateManager : IUpdateManager
{
    /// <summary>
    /// Subscribing does nothing, so handlers are never called.
    /// </summary>
    public event Action RemoteSettingsUpdated
    {
        add
        {
            // Null implementation, do nothing
        }
        remove
        {
            // Null implementation, do nothing
        }
    }

    /// <summary>
    /// Subscriptions are dropped, so callers never receive an update result.
    /// </summary>
    public event EventHandler<UpdateCheckFinishedEventArgs> UpdateCheckFinished
    {
        add
        {
            // Null implementation, do nothing
        }
        remove
        {
            // Null implementation
        }
    }

    /// <summary>
    /// Reports that no check is pending and that the server was reached, so the UI shows no update
    /// error.
    /// </summary>
    public bool UpdateCheckPending => false;
    
    public bool UpdateServerReached => true;
    
    /// <summary>
    /// Empty strings stand in for null, so callers do not need null checks.
    /// </summary>
    public string UpdateServerError => string.Empty;
    
    public string LicensingData => string.Empty;
    
    public string ClientTag => string.Empty;
    
    /// <summary>
    /// Whatever the arguments, no check is started.
    /// </summary>
    public void CheckAsync(bool userInvoked, bool silent, UpdateReason reason)
    {
        // Null implementation, do nothing
    }

    public void UpdateByService()
    {
        // Null implementation, do nothing
    }
    
    public string GetUpdateURL()
    {
        // Null implementation, return empty string
        return string.Empty;
    }
    
    public void CleanupUpdateFiles(IEnumerable<UpdateFileItem> files)
    {
        // Null implementation, do nothing
    }
    
    /// <summary>
    /// Even when exit is true, the application does not close.
    /// </summary>
    public void RunSetup(IEnumerable<UpdateFileItem> files, bool fullUI, bool exit = true)
    {
        // Null implementation, do nothing
    }
    
    /// <summary>
    /// Returns the text form of UpdateFinishedEvent, or an empty string if that is null.
    /// </summary>
    public string Dummy()
    {
        return UpdateFinishedEvent.ToString() ?? string.Empty;
    }
    
    public string GetBasicUpdateRequestParams(bool skipFieldsFromDb = false)
    {
        return string.Empty;
    }
}
