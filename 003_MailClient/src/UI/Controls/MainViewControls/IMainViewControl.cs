/*
 * Declares the contract for a main-view pane. The pane refreshes its data, view and groups, and is
 * told when it is activated or deactivated. It answers command-state queries, runs commands, and
 * exposes its sub-view query, view provider and search-box flag. Other parties learn what happens
 * in the pane through EventOccurred.
 */
using System;
using MailClient.Common.UI.Controls.ControlDataGrid;
using MailClient.Common.UI.Resources;
using MailClient.Storage;
using MailClient.Storage.Application;
using MailClient.Storage.Query;

namespace MailClient.UI.Controls.MainViewControls
{
    internal interface IMainViewControl
    {
        event EventHandler<MainViewControlEventArgs> EventOccurred;

        void RefreshData();

        void RefreshView();
        
        void RefreshGroups();

        void Activated();

        void Deactivated();

        CommandArgs QueryCommandState(FormMainCommand command);

        /// <summary>
        /// value defaults to null, so commands without a payload need no second argument.
        /// </summary>
        void PerformCommand(FormMainCommand command, object value = null);

        void BeginUpdate();

        void EndUpdate();

        void SetHeaderHeight(int value);

        QueryCondition SubViewQuery { get; }

        void SetViewModifiers(ViewModifiers viewModifiers);
        
        IViewProvider ViewProvider { get; }
        
        bool ShowSearchBox { get; }
    }
}
