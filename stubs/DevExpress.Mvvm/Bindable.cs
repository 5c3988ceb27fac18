// Stand-in for DevExpress.Mvvm's BindableBase and ViewModelBase (property change notification, services,
// and an XxxCommand property, seen by bindings, for each method Xxx marked [Command]).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace DevExpress.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> propertyBag = new Dictionary<string, object>();

        public event PropertyChangedEventHandler PropertyChanged;

        public static string GetPropertyName<T>(Expression<Func<T>> expression) => GetPropertyNameFast(expression);

        internal static string GetPropertyNameFast(LambdaExpression expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }

        protected T GetProperty<T>(Expression<Func<T>> expression) => GetValue<T>(GetPropertyName(expression));

        protected T GetValue<T>([CallerMemberName] string propertyName = null)
        {
            return propertyBag.TryGetValue(propertyName, out var value) ? (T)value : default(T);
        }

        protected bool SetProperty<T>(Expression<Func<T>> expression, T value) => SetValue(value, GetPropertyName(expression));

        protected bool SetProperty<T>(Expression<Func<T>> expression, T value, Action changedCallback)
        {
            var changed = SetValue(value, GetPropertyName(expression));
            if (changed)
                changedCallback?.Invoke();
            return changed;
        }

        protected bool SetValue<T>(T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(GetValue<T>(propertyName), value))
                return false;
            propertyBag[propertyName] = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected bool SetValue<T>(ref T storage, T value, [CallerMemberName] string propertyName = null) => SetProperty(ref storage, value, propertyName);

        protected bool SetProperty<T>(ref T storage, T value, string propertyName)
        {
            return SetProperty(ref storage, value, propertyName, null);
        }

        protected bool SetProperty<T>(ref T storage, T value, string propertyName, Action changedCallback)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value))
                return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            changedCallback?.Invoke();
            return true;
        }

        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression) => SetProperty(ref storage, value, GetPropertyName(expression), null);

        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression, Action changedCallback) => SetProperty(ref storage, value, GetPropertyName(expression), changedCallback);

        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void RaisePropertyChanged() => RaisePropertiesChanged();

        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression) => RaisePropertyChanged(GetPropertyName(expression));

        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            if (propertyNames == null || propertyNames.Length == 0)
            {
                RaisePropertyChanged(string.Empty);
                return;
            }
            foreach (var name in propertyNames)
                RaisePropertyChanged(name);
        }

        protected void RaisePropertiesChanged<T1, T2>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2)
        {
            RaisePropertiesChanged(GetPropertyName(expression1), GetPropertyName(expression2));
        }

        protected void RaisePropertiesChanged<T1, T2, T3>(Expression<Func<T1>> expression1, Expression<Func<T2>> expression2, Expression<Func<T3>> expression3)
        {
            RaisePropertiesChanged(GetPropertyName(expression1), GetPropertyName(expression2), GetPropertyName(expression3));
        }

        internal void RaisePropertyChangedInternal(string propertyName) => RaisePropertyChanged(propertyName);
    }

    public interface ISupportServices
    {
        IServiceContainer ServiceContainer { get; }
    }

    public interface ISupportParameter
    {
        object Parameter { get; set; }
    }

    public interface ISupportParentViewModel
    {
        object ParentViewModel { get; set; }
    }

    public abstract class ViewModelBase : BindableBase, ISupportServices, ISupportParameter, ISupportParentViewModel, ICustomTypeDescriptor
    {
        private IServiceContainer serviceContainer;
        private Native.PocoState commands;
        private object parameter;
        private object parentViewModel;

        /// <summary>
        /// Always false in this stub, unlike DevExpress, where it reports whether the view model
        /// runs inside a designer.
        /// </summary>
        public static bool IsInDesignMode => false;

        IServiceContainer ISupportServices.ServiceContainer => ServiceContainer;

        protected IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));

        public object Parameter
        {
            get => parameter;
            set
            {
                if (Equals(parameter, value))
                    return;
                parameter = value;
                OnParameterChanged(value);
            }
        }

        object ISupportParentViewModel.ParentViewModel
        {
            get => parentViewModel;
            set
            {
                if (Equals(parentViewModel, value))
                    return;
                parentViewModel = value;
                OnParentViewModelChanged(value);
            }
        }

        protected virtual void OnParameterChanged(object parameter)
        {
        }

        protected virtual void OnParentViewModelChanged(object parentViewModel)
        {
        }

        protected virtual T GetService<T>() where T : class => ServiceContainer.GetService<T>();

        protected virtual T GetService<T>(string key) where T : class => ServiceContainer.GetService<T>(key);

        AttributeCollection ICustomTypeDescriptor.GetAttributes() => TypeDescriptor.GetAttributes(this, true);
        string ICustomTypeDescriptor.GetClassName() => TypeDescriptor.GetClassName(this, true);
        string ICustomTypeDescriptor.GetComponentName() => TypeDescriptor.GetComponentName(this, true);
        TypeConverter ICustomTypeDescriptor.GetConverter() => TypeDescriptor.GetConverter(this, true);
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => TypeDescriptor.GetDefaultEvent(this, true);
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => TypeDescriptor.GetDefaultProperty(this, true);
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => TypeDescriptor.GetEditor(this, editorBaseType, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => TypeDescriptor.GetEvents(this, true);
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => TypeDescriptor.GetEvents(this, attributes, true);
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties() => ((ICustomTypeDescriptor)this).GetProperties(null);
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;

        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
        {
            var properties = TypeDescriptor.GetProperties(this, attributes, true).Cast<PropertyDescriptor>().ToList();
            properties.AddRange(Native.PocoState.ForCommands(this, ref commands).CommandNames
                .Where(name => properties.All(p => p.Name != name)).Select(name => new CommandDescriptor(name)));
            return new PropertyDescriptorCollection(properties.ToArray());
        }

        private sealed class CommandDescriptor : PropertyDescriptor
        {
            public CommandDescriptor(string name) : base(name, null)
            {
            }

            public override Type ComponentType => typeof(ViewModelBase);
            public override bool IsReadOnly => true;
            public override Type PropertyType => typeof(System.Windows.Input.ICommand);
            public override object GetValue(object component) =>
                Native.PocoState.ForCommands(component, ref ((ViewModelBase)component).commands).GetCommand(Name);
            public override bool CanResetValue(object component) => false;
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) => throw new NotSupportedException();
            public override bool ShouldSerializeValue(object component) => false;
        }
    }
}
