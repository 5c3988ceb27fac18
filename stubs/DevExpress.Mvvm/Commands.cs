// Stand-in for DevExpress.Mvvm's DelegateCommand, DelegateCommand<T>, AsyncCommand and AsyncCommand<T>.
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm.Native;

namespace DevExpress.Mvvm
{
    public interface IDelegateCommand : ICommand
    {
        void RaiseCanExecuteChanged();
    }

    public interface ICommand<T> : ICommand
    {
        bool CanExecute(T param);

        void Execute(T param);
    }

    public abstract class CommandBase<T> : BindableBase, IDelegateCommand, ICommand<T>
    {
        private readonly Func<T, bool> canExecuteMethod;
        private readonly bool useCommandManager;
        private EventHandler canExecuteChanged;

        /// <summary>With useCommandManager (the default), WPF asks CanExecute again on each CommandManager.RequerySuggested.</summary>
        protected CommandBase(Func<T, bool> canExecuteMethod, bool? useCommandManager = null)
        {
            this.canExecuteMethod = canExecuteMethod;
            this.useCommandManager = useCommandManager ?? true;
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                canExecuteChanged += value;
                if (useCommandManager)
                    CommandManager.RequerySuggested += value;
            }
            remove
            {
                canExecuteChanged -= value;
                if (useCommandManager)
                    CommandManager.RequerySuggested -= value;
            }
        }

        public virtual bool CanExecute(T parameter) => canExecuteMethod == null || canExecuteMethod(parameter);

        public abstract void Execute(T parameter);

        /// <summary>
        /// This stub calls its own handlers at once, even when useCommandManager is set, so those
        /// handlers run both here and on each RequerySuggested; DevExpress instead calls
        /// CommandManager.InvalidateRequerySuggested in that case and leaves the requery to WPF.
        /// </summary>
        public void RaiseCanExecuteChanged() => canExecuteChanged?.Invoke(this, EventArgs.Empty);

        bool ICommand.CanExecute(object parameter) => CanExecute(Convert(parameter));

        void ICommand.Execute(object parameter) => Execute(Convert(parameter));

        private static T Convert(object parameter)
        {
            if (parameter == null)
                return default(T);
            if (parameter is T value)
                return value;
            var target = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            return target.IsEnum ? (T)Enum.Parse(target, parameter.ToString()) : (T)System.Convert.ChangeType(parameter, target);
        }
    }

    public class DelegateCommand<T> : CommandBase<T>
    {
        private readonly Action<T> executeMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action<T> executeMethod, bool useCommandManager) : this(executeMethod, null, useCommandManager)
        {
        }

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod, bool? useCommandManager = null) : base(canExecuteMethod, useCommandManager)
        {
            this.executeMethod = executeMethod;
        }

        public override void Execute(T parameter)
        {
            if (CanExecute(parameter))
                executeMethod(parameter);
        }
    }

    public class DelegateCommand : DelegateCommand<object>
    {
        public DelegateCommand(Action executeMethod) : this(executeMethod, null)
        {
        }

        public DelegateCommand(Action executeMethod, bool useCommandManager) : this(executeMethod, null, useCommandManager)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod, bool? useCommandManager = null)
            : base(_ => executeMethod(), canExecuteMethod == null ? (Func<object, bool>)null : _ => canExecuteMethod(), useCommandManager)
        {
        }

        public void Execute() => Execute(null);

        public bool CanExecute() => CanExecute(null);
    }

    /// <summary>Runs a task; cannot run again while it runs; CancelCommand cancels its token.</summary>
    public class AsyncCommand<T> : CommandBase<T>, IAsyncCommand
    {
        private readonly Func<T, Task> executeMethod;
        private bool isExecuting;

        public AsyncCommand(Func<T, Task> executeMethod) : this(executeMethod, null)
        {
        }

        public AsyncCommand(Func<T, Task> executeMethod, Func<T, bool> canExecuteMethod, bool? useCommandManager = null) : base(canExecuteMethod, useCommandManager)
        {
            this.executeMethod = executeMethod;
            CancelCommand = new DelegateCommand(() => CancellationTokenSource?.Cancel(), () => IsExecuting);
        }

        public bool AllowMultipleExecution { get; set; }

        public bool IsExecuting
        {
            get => isExecuting;
            private set
            {
                isExecuting = value;
                RaisePropertyChanged(nameof(IsExecuting));
                RaiseCanExecuteChanged();
            }
        }

        public CancellationTokenSource CancellationTokenSource { get; private set; }

        public bool IsCancellationRequested => CancellationTokenSource?.IsCancellationRequested ?? false;

        public ICommand CancelCommand { get; }

        public override bool CanExecute(T parameter) => (AllowMultipleExecution || !IsExecuting) && base.CanExecute(parameter);

        public override void Execute(T parameter) => _ = ExecuteAsync(parameter);

        public async Task ExecuteAsync(T parameter)
        {
            if (!CanExecute(parameter))
                return;
            CancellationTokenSource = new CancellationTokenSource();
            IsExecuting = true;
            try
            {
                await executeMethod(parameter);
            }
            finally
            {
                IsExecuting = false;
            }
        }

        Task IAsyncCommand.ExecuteAsync(object parameter) => ExecuteAsync((T)parameter);
    }

    public class AsyncCommand : AsyncCommand<object>
    {
        public AsyncCommand(Func<Task> executeMethod) : this(executeMethod, null)
        {
        }

        public AsyncCommand(Func<Task> executeMethod, Func<bool> canExecuteMethod, bool? useCommandManager = null)
            : base(_ => executeMethod(), canExecuteMethod == null ? (Func<object, bool>)null : _ => canExecuteMethod(), useCommandManager)
        {
        }

        public Task ExecuteAsync() => ExecuteAsync(null);
    }
}

namespace DevExpress.Mvvm.Native
{
    public interface IAsyncCommand : IDelegateCommand
    {
        bool IsExecuting { get; }

        bool IsCancellationRequested { get; }

        CancellationTokenSource CancellationTokenSource { get; }

        ICommand CancelCommand { get; }

        Task ExecuteAsync(object parameter);
    }
}
