// Stand-in for Prism's Prism.Mvvm (BindableBase, ViewModelLocationProvider, ViewModelLocator) and IActiveAware.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Prism
{
    public interface IActiveAware
    {
        bool IsActive { get; set; }

        event EventHandler IsActiveChanged;
    }
}

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected virtual bool SetProperty<T>(ref T storage, T value, Action onChanged, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            onChanged?.Invoke();
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null) => OnPropertyChanged(propertyName);

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null) => OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs args) => PropertyChanged?.Invoke(this, args);

        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // A lambda whose body is not a member access fails here with an InvalidCastException,
            // and a field is accepted. Prism checks the expression and throws an ArgumentException
            // unless it names a property.
            OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
    }

    public static class ViewModelLocationProvider
    {
        private static Func<Type, object> defaultViewModelFactory = Activator.CreateInstance;
        private static Func<Type, Type> defaultViewTypeToViewModelTypeResolver = viewType =>
        {
            var viewName = viewType.FullName.Replace(".Views.", ".ViewModels.");
            var suffix = viewName.EndsWith("View") ? "Model" : "ViewModel";
            return Type.GetType($"{viewName}{suffix}, {viewType.Assembly.FullName}");
        };

        public static void SetDefaultViewModelFactory(Func<Type, object> viewModelFactory) => defaultViewModelFactory = viewModelFactory;

        public static void SetDefaultViewTypeToViewModelTypeResolver(Func<Type, Type> resolver) => defaultViewTypeToViewModelTypeResolver = resolver;

        public static void AutoWireViewModelChanged(object view, Action<object, object> setDataContextCallback)
        {
            var viewModelType = defaultViewTypeToViewModelTypeResolver(view.GetType());
            if (viewModelType == null)
                return;
            setDataContextCallback(view, defaultViewModelFactory(viewModelType));
        }
    }

    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty =
            DependencyProperty.RegisterAttached("AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, OnAutoWireViewModelChanged));

        public static bool GetAutoWireViewModel(DependencyObject obj) => (bool)obj.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject obj, bool value) => obj.SetValue(AutoWireViewModelProperty, value);

        private static void OnAutoWireViewModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue is true)
                ViewModelLocationProvider.AutoWireViewModelChanged(d, (view, viewModel) => ((FrameworkElement)view).DataContext = viewModel);
        }
    }
}
