/*
 * Contract for asking a user to confirm something, with an optional callback, and for showing user
 * notifications.
 */
using System;
using System.Windows;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    public interface IPrismMessageBox
    {
        bool AskUserConfirmation(string title, string message, Action confirmationCallback = null);
        void ShowUserNotification(string title, string message, Window window = null);
    }
}
