/*
 * Keeps two PasswordBoxes in step with the view model's ApiKey and ResultsApiKey properties,
 * because PasswordBox.Password cannot be data-bound. Typing flows to the view model through
 * PasswordChanged handlers. View model changes flow back through a PropertyChanged subscription,
 * which is moved on DataContextChanged and refreshed on Loaded. A shared flag stops the box's own
 * PasswordChanged event from writing a value straight back while code is setting it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MelbeVex.Ui.RestApi.ViewModels;

namespace MelbeVex.Ui.RestApi.Views
{
    /// <summary>
    /// Interaction logic for RestApiView.xaml
    /// </summary>
    public partial class RestApiView : UserControl
    {
        /// <summary>
        /// One flag serves both boxes; it is true only while code is assigning a Password on the UI
        /// thread.
        /// </summary>
        private bool _isUpdatingPasswordBox;

        public RestApiView()
        {
            InitializeComponent();
            DataContextChanged += RestApiView_DataContextChanged;
        }

        private void RestApiView_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Detaching the old view model stops a replaced view model from writing into this
            // view.
            if (e.OldValue is RestApiViewModel oldVm)
            {
                oldVm.PropertyChanged -= ViewModel_PropertyChanged;
            }

            if (e.NewValue is RestApiViewModel newVm)
            {
                newVm.PropertyChanged += ViewModel_PropertyChanged;
                // Pushes the new view model's current keys at once instead of waiting for a
                // property change.
                UpdatePasswordBoxFromViewModel(newVm);
                UpdateResultsPasswordBoxFromViewModel(newVm);
            }
        }

        /// <summary>
        /// Repeats the sync when the view loads, using whatever DataContext is set then.
        /// </summary>
        private void RestApiView_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is RestApiViewModel vm)
            {
                UpdatePasswordBoxFromViewModel(vm);
                UpdateResultsPasswordBoxFromViewModel(vm);
            }
        }

        /// <summary>
        /// Only the two key properties are handled; all other property changes are ignored.
        /// </summary>
        private void ViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is not RestApiViewModel vm)
                return;

            if (e.PropertyName == nameof(RestApiViewModel.ApiKey))
            {
                UpdatePasswordBoxFromViewModel(vm);
            }
            else if (e.PropertyName == nameof(RestApiViewModel.ResultsApiKey))
            {
                UpdateResultsPasswordBoxFromViewModel(vm);
            }
        }

        /// <summary>
        /// Keeps the caret and the scroll position at the end, so the newest output stays visible.
        /// </summary>
        private void ResponseTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Scroll to show the new content
            ResponseTextBox.CaretIndex = ResponseTextBox.Text.Length;
            ResponseTextBox.ScrollToEnd();
        }

        /// <summary>
        /// Returns early while the flag is set, so a value just pushed from the view model is not
        /// written back to it.
        /// </summary>
        private void ApiKeyPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_isUpdatingPasswordBox)
                return;

            if (DataContext is RestApiViewModel vm)
            {
                vm.ApiKey = ApiKeyPasswordBox.Password;
            }
        }

        private void UpdatePasswordBoxFromViewModel(RestApiViewModel viewModel)
        {
            // With no box or no view model there is nothing to sync.
            if (ApiKeyPasswordBox == null || viewModel == null)
                return;

            // Ensure we're on the UI thread
            if (!Dispatcher.CheckAccess())
            {
                // BeginInvoke queues the same call on the UI thread and returns at once, so the
                // update happens later.
                Dispatcher.BeginInvoke(new Action(() => UpdatePasswordBoxFromViewModel(viewModel)));
                return;
            }

            // Only update if the values are different to avoid recursion
            if (ApiKeyPasswordBox.Password == viewModel.ApiKey)
                return;

            // The assignment raises PasswordChanged synchronously, and the flag makes that handler
            // return; finally clears the flag even if the setter throws.
            _isUpdatingPasswordBox = true;
            try
            {
                ApiKeyPasswordBox.Password = viewModel.ApiKey ?? string.Empty;
            }
            finally
            {
                _isUpdatingPasswordBox = false;
            }
        }

        /// <summary>
        /// Mirrors ApiKeyPasswordBox_PasswordChanged for the results key and shares the same flag.
        /// </summary>
        private void ResultsApiKeyPasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            if (_isUpdatingPasswordBox)
                return;

            if (DataContext is RestApiViewModel vm)
            {
                vm.ResultsApiKey = ResultsApiKeyPasswordBox.Password;
            }
        }

        /// <summary>
        /// Mirrors UpdatePasswordBoxFromViewModel for ResultsApiKey, including the dispatcher retry
        /// and the equality check.
        /// </summary>
        private void UpdateResultsPasswordBoxFromViewModel(RestApiViewModel viewModel)
        {
            if (ResultsApiKeyPasswordBox == null || viewModel == null)
                return;

            // Ensure we're on the UI thread
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.BeginInvoke(new Action(() => UpdateResultsPasswordBoxFromViewModel(viewModel)));
                return;
            }

            // Only update if the values are different to avoid recursion
            if (ResultsApiKeyPasswordBox.Password == viewModel.ResultsApiKey)
                return;

            // Same guard as for the first box, so the results box's PasswordChanged does not echo
            // the value back.
            _isUpdatingPasswordBox = true;
            try
            {
                ResultsApiKeyPasswordBox.Password = viewModel.ResultsApiKey ?? string.Empty;
            }
            finally
            {
                _isUpdatingPasswordBox = false;
            }
        }
    }
}
