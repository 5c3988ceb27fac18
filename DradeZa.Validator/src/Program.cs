/*
 * Starts the validator. If the first argument is "/admin" (in any letter case), it opens the
 * signation window and runs a message loop that has no main form. Otherwise it runs the service
 * validation window as the main form, with its view model attached.
 */
using DradeZa.Validator.Checker.Forms;
using DradeZa.Validator.Checker.ViewModel;
using DradeZa.Validator.Signation.ViewModel;
using System;
using System.Windows.Forms;

namespace DradeZa.Validator
{
    internal static class Program
    {
        /// <summary>
        /// Opens the check window; with "/admin" the signation window instead.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length > 0 && args[0].Equals("/admin", StringComparison.OrdinalIgnoreCase))
            {
                var signation = new SignationViewModel();
                // With no main form, the message loop only ends when this handler exits the thread
                // after the signation view closes.
                signation.SignationViewClosed += Application.ExitThread;
                signation.ShowSignationView();
                Application.Run();
                return;
            }

            var view = new ServiceValidationView();
            // The view model is not stored here; its constructor is handed the view and is
            // expected to wire itself to it.
            new ServiceValidationViewModel(view);
            Application.Run(view);
        }
    }
}
