// Stand-in for Prism's Prism.Interactivity (InteractionRequest, Notification, Confirmation, InteractionRequestTrigger, PopupWindowAction).
using System;
using System.Windows;
using System.Windows.Interactivity;
using Prism.Interactivity.InteractionRequest;

namespace Prism.Interactivity.InteractionRequest
{
    public interface INotification
    {
        string Title { get; set; }

        object Content { get; set; }
    }

    public interface IConfirmation : INotification
    {
        bool Confirmed { get; set; }
    }

    public class Notification : INotification
    {
        public string Title { get; set; }

        public object Content { get; set; }
    }

    public class Confirmation : Notification, IConfirmation
    {
        public bool Confirmed { get; set; }
    }

    public interface IInteractionRequestAware
    {
        INotification Notification { get; set; }

        Action FinishInteraction { get; set; }
    }

    public class InteractionRequestedEventArgs : EventArgs
    {
        public InteractionRequestedEventArgs(INotification context, Action callback)
        {
            Context = context;
            Callback = callback;
        }

        public INotification Context { get; }

        public Action Callback { get; }
    }

    public interface IInteractionRequest
    {
        event EventHandler<InteractionRequestedEventArgs> Raised;
    }

    public class InteractionRequest<T> : IInteractionRequest where T : INotification
    {
        public event EventHandler<InteractionRequestedEventArgs> Raised;

        public void Raise(T context) => Raise(context, _ => { });

        public void Raise(T context, Action<T> callback)
        {
            Raised?.Invoke(this, new InteractionRequestedEventArgs(context, () => callback?.Invoke(context)));
        }
    }

    public class InteractionRequestTrigger : System.Windows.Interactivity.EventTrigger
    {
        protected override string GetEventName() => nameof(IInteractionRequest.Raised);
    }
}

namespace Prism.Interactivity
{
    /// <summary>Shows the raised notification in a window; a modal window blocks until it is closed.</summary>
    public class PopupWindowAction : TriggerAction<FrameworkElement>
    {
        public bool IsModal { get; set; }

        public bool CenterOverAssociatedObject { get; set; }

        public FrameworkElement WindowContent { get; set; }

        public Style WindowStyle { get; set; }

        protected override void Invoke(object parameter)
        {
            if (!(parameter is InteractionRequestedEventArgs args))
                return;
            var window = GetWindow(args.Context);
            EventHandler handler = null;
            handler = (o, e) =>
            {
                // This stub leaves the window's content in place on close. Prism's handler also
                // sets the window's Content to null, which frees a shared WindowContent element so
                // the next raised request can host it in a new window.
                window.Closed -= handler;
                args.Callback?.Invoke();
            };
            window.Closed += handler;
            if (CenterOverAssociatedObject && AssociatedObject != null)
            {
                window.Owner = AssociatedObject as Window ?? Window.GetWindow(AssociatedObject);
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }
            if (IsModal)
                window.ShowDialog();
            else
                window.Show();
        }

        protected virtual Window GetWindow(INotification notification)
        {
            // Without WindowContent, this stub shows the notification's Content as it is. Prism
            // instead builds its default notification or confirmation window in that case.
            var window = new Window
            {
                Title = notification.Title,
                Content = WindowContent ?? (object)notification.Content,
                DataContext = notification,
                SizeToContent = SizeToContent.WidthAndHeight
            };
            if (WindowStyle != null)
                window.Style = WindowStyle;
            if (WindowContent is IInteractionRequestAware aware)
            {
                aware.Notification = notification;
                aware.FinishInteraction = window.Close;
            }
            return window;
        }
    }
}
