/*
 * Shows modal popups through Prism interaction requests: each call builds a fresh request,
 * attaches a trigger carrying a centred, modal CustomPopupWindowAction to a window, then raises
 * the request.
 */
using MelbeVex.Ui.Infrastructure.Common;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Windows;
using System.Windows.Interactivity;

namespace MelbeVex.Ui.Infrastructure.BasicComponents
{
    public class PrismMessageBox : IPrismMessageBox
    {
        public bool AskUserConfirmation(string title, string message, Action callback = null)
        {
            var request = new InteractionRequest<Confirmation>();

            var trigger = new InteractionRequestTrigger
            {
                SourceObject = request
            };

            trigger.Actions.Add(new CustomPopupWindowAction { CenterOverAssociatedObject = true, IsModal = true });
            trigger.Attach(Application.Current.MainWindow);
            // Stays false unless the raise callback has set it before Raise returns, so a popup
            // that never reports back counts as declined.
            var interactionResult = false;

            request.Raise(new Confirmation { Title = title, Content = message }, c =>
            {
                interactionResult = c.Confirmed;
            });

            // The callback runs only after a confirmed answer; a declined or unanswered popup
            // skips it.
            if (interactionResult && callback != null)
            {
                callback.Invoke();
            }

            return interactionResult;
        }

        public void ShowUserNotification(string title, string message, Window window = null)
        {
            var request = new InteractionRequest<Notification>();

            var trigger = new InteractionRequestTrigger
            {
                SourceObject = request
            };

            trigger.Actions.Add(new CustomPopupWindowAction { CenterOverAssociatedObject = true, IsModal = true });
            // Falls back to the main window when no window is passed.
            trigger.Attach(window ?? Application.Current.MainWindow);

            request.Raise(new Notification { Title = title, Content = message });
        }
    }
}
