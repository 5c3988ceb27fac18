/*
 * Adds an attached "Enable" property for a DevExpress TableView that links the start-list grid to
 * events. Setting it stores the view, subscribes to SelectNextCompetitorEvent, and publishes
 * StartNumberEnteredEvent whenever Return is pressed in the view. A published competitor then gets
 * its row focused with the editor open, and a null competitor clears the selection.
 */
using System;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Microsoft.Practices.ServiceLocation;
using Prism.Events;

namespace MelbeVex.Ui.Competition.ViewModels.StartList
{
    public class StartListGridEnterBehavior
    {
        public static readonly DependencyProperty EnableProperty =
            DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(StartListGridEnterBehavior),
                new PropertyMetadata(false, OnEnable));
        /// <summary>
        /// Static and shared: each OnEnable call replaces it, so events act on the last view the
        /// property was set on.
        /// </summary>
        private static TableView _tableView;

        public static bool GetEnable(DependencyObject element)
        {
            return (bool)element.GetValue(EnableProperty);
        }

        public static void SetEnable(DependencyObject element, bool value)
        {
            element.SetValue(EnableProperty, value);
        }

        private static void OnEnable(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Anything other than a TableView is ignored and also clears the stored view.
            _tableView = d as TableView;

            if (_tableView == null)
            {
                return;
            }

            // Resolved through the service locator because this static behavior has no constructor
            // to inject into.
            var aggregator =
                ServiceLocator.Current.GetInstance<IEventAggregator>();

            aggregator.GetEvent<SelectNextCompetitorEvent>()
                .Subscribe(OnNextSkaterSelectedEvent);


            _tableView.PreviewKeyDown += (sender, args) =>
            {
                if (args.Key == Key.Return || args.Key == Key.Return)
                {
                    aggregator.GetEvent<StartNumberEnteredEvent>().Publish(true);
                }
            };
        }

        private static void OnNextSkaterSelectedEvent(StartListCompetitorViewModel competitor)
        {
            // Work is invoked on the application dispatcher because it touches the grid. FindRow
            // looks up the row bound to that view model instance.
            Application.Current.Dispatcher?.Invoke(
                () =>
                {
                    if (competitor != null)
                    {
                        _tableView.FocusedRowHandle = _tableView.DataControl.FindRow(competitor);
                        _tableView.ShowEditor();
                    }
                    else
                    {
                        _tableView.Grid.UnselectAll();
                    }
                });
        }
    }
}
