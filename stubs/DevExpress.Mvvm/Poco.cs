// Stand-in for DevExpress.Mvvm's POCO view model support (attributes, ViewModelSource, extension methods).
// ViewModelSource creates the generated subclass that PocoProxy.cs builds.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.POCO;

namespace DevExpress.Mvvm.DataAnnotations
{
    /// <summary>
    /// Nothing in the proxy builder reads either flag, so a generated class implements neither
    /// IDataErrorInfo nor INotifyPropertyChanging. DevExpress adds those interfaces when the flags
    /// are set.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class POCOViewModelAttribute : Attribute
    {
        public bool ImplementIDataErrorInfo { get; set; }

        public bool ImplementINotifyPropertyChanging { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class BindablePropertyAttribute : Attribute
    {
        public BindablePropertyAttribute()
        {
        }

        public BindablePropertyAttribute(bool isBindable)
        {
            IsBindable = isBindable;
        }

        public bool IsBindable { get; } = true;

        public string OnPropertyChangedMethodName { get; set; }

        public string OnPropertyChangingMethodName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public CommandAttribute()
        {
        }

        public CommandAttribute(bool isCommand)
        {
            IsCommand = isCommand;
        }

        public bool IsCommand { get; } = true;

        public string Name { get; set; }

        public string CanExecuteMethodName { get; set; }

        public bool UseCommandManager { get; set; } = true;
    }

    /// <summary>
    /// The proxy builder here never reads this attribute, so a marked property keeps its own
    /// getter. DevExpress instead generates that property to return the service from the view
    /// model's service container.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ServicePropertyAttribute : Attribute
    {
    }
}

namespace DevExpress.Mvvm.POCO
{
    public interface IPOCOViewModel
    {
        void RaisePropertyChanged(string propertyName);
    }

    public static class ViewModelSource
    {
        public static T Create<T>() where T : class, new() => (T)Create(typeof(T));

        public static T Create<T>(Expression<Func<T>> constructorExpression) where T : class
        {
            var newExpression = (NewExpression)constructorExpression.Body;
            var arguments = newExpression.Arguments.Select(a => Expression.Lambda(a).Compile().DynamicInvoke()).ToArray();
            var types = newExpression.Constructor.GetParameters().Select(p => p.ParameterType).ToArray();
            return (T)GetPOCOType(typeof(T)).GetConstructor(types).Invoke(arguments);
        }

        /// <summary>
        /// A sealed type comes back from GetProxyType unchanged, so it is created plainly, with no
        /// generated notifications or commands. DevExpress throws for a sealed POCO type instead.
        /// </summary>
        public static object Create(Type type) => Activator.CreateInstance(ViewModelSourceHelper.GetProxyType(type));

        public static Type GetPOCOType(Type type) => ViewModelSourceHelper.GetProxyType(type);
    }

    public static class POCOViewModelExtensions
    {
        public static void RaisePropertyChanged<T, TProperty>(this T viewModel, Expression<Func<T, TProperty>> propertyExpression)
        {
            var name = BindableBase.GetPropertyNameFast(propertyExpression);
            switch ((object)viewModel)
            {
                case IPOCOViewModel poco:
                    poco.RaisePropertyChanged(name);
                    break;
                case BindableBase bindable:
                    bindable.RaisePropertyChangedInternal(name);
                    break;
            }
        }

        public static void RaisePropertiesChanged<T>(this T viewModel)
        {
            if ((object)viewModel is IPOCOViewModel poco)
                poco.RaisePropertyChanged(string.Empty);
            else if ((object)viewModel is BindableBase bindable)
                bindable.RaisePropertyChangedInternal(string.Empty);
        }

        public static void RaiseCanExecuteChanged<T>(this T viewModel, Expression<Action<T>> methodExpression)
        {
            var method = ((MethodCallExpression)methodExpression.Body).Method;
            // The command is found only by the method name plus "Command". A command renamed
            // through CommandAttribute.Name is not found, so nothing is raised for it. DevExpress
            // resolves the generated command for the method either way.
            var command = viewModel?.GetType().GetProperty(method.Name + "Command")?.GetValue(viewModel) as IDelegateCommand;
            command?.RaiseCanExecuteChanged();
        }

        public static T GetService<T>(this object viewModel) where T : class
        {
            return (viewModel as ISupportServices)?.ServiceContainer.GetService<T>() ?? ServiceContainer.Default.GetService<T>();
        }

        public static IServiceContainer GetServiceContainer(this object viewModel)
        {
            return (viewModel as ISupportServices)?.ServiceContainer ?? ServiceContainer.Default;
        }

        /// <summary>
        /// This stub always returns false, while DevExpress reports whether the view model runs
        /// inside a designer.
        /// </summary>
        public static bool IsInDesignMode(this object viewModel) => false;
    }
}

namespace DevExpress.Mvvm.Native
{
    public static class ViewModelSourceHelper
    {
        public static Type GetProxyType(Type type) => PocoProxyBuilder.GetProxyType(type);
    }

    public static class LinqExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source)
                action(item);
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T, int> action)
        {
            var index = 0;
            foreach (var item in source)
                action(item, index++);
        }
    }
}
