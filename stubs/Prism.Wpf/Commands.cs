// Stand-in for Prism's Prism.Commands (DelegateCommand, DelegateCommand<T>, CompositeCommand).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Prism.Commands
{
    public abstract class DelegateCommandBase : ICommand, IActiveAware
    {
        private bool isActive;

        public virtual event EventHandler CanExecuteChanged;

        public event EventHandler IsActiveChanged;

        public bool IsActive
        {
            get => isActive;
            set
            {
                if (isActive == value)
                    return;
                isActive = value;
                IsActiveChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// This stub raises CanExecuteChanged directly on the calling thread. Prism's
        /// DelegateCommandBase posts it to the synchronization context captured at construction
        /// when it is raised from another thread.
        /// </summary>
        protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        public void RaiseCanExecuteChanged() => OnCanExecuteChanged();

        /// <summary>Raises CanExecuteChanged whenever the owner of the property reports it changed.</summary>
        protected internal void ObservesPropertyInternal(LambdaExpression propertyExpression)
        {
            var member = (MemberExpression)(propertyExpression.Body is UnaryExpression unary ? unary.Operand : propertyExpression.Body);
            var owner = member.Expression == null ? null : Expression.Lambda(member.Expression).Compile().DynamicInvoke();
            if (owner is System.ComponentModel.INotifyPropertyChanged notifier)
            {
                notifier.PropertyChanged += (s, e) =>
                {
                    if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == member.Member.Name)
                        RaiseCanExecuteChanged();
                };
            }
        }

        void ICommand.Execute(object parameter) => Execute(parameter);

        bool ICommand.CanExecute(object parameter) => CanExecute(parameter);

        protected abstract void Execute(object parameter);

        protected abstract bool CanExecute(object parameter);
    }

    public class DelegateCommand : DelegateCommandBase
    {
        private readonly Action executeMethod;
        private Func<bool> canExecuteMethod;

        public DelegateCommand(Action executeMethod) : this(executeMethod, () => true)
        {
        }

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public DelegateCommand ObservesProperty<TType>(Expression<Func<TType>> propertyExpression)
        {
            ObservesPropertyInternal(propertyExpression);
            return this;
        }

        public DelegateCommand ObservesCanExecute(Expression<Func<bool>> canExecuteExpression)
        {
            canExecuteMethod = canExecuteExpression.Compile();
            ObservesPropertyInternal(canExecuteExpression);
            return this;
        }

        public void Execute() => executeMethod();

        public bool CanExecute() => canExecuteMethod();

        protected override void Execute(object parameter) => Execute();

        protected override bool CanExecute(object parameter) => CanExecute();
    }

    public class DelegateCommand<T> : DelegateCommandBase
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        public DelegateCommand(Action<T> executeMethod) : this(executeMethod, _ => true)
        {
        }

        /// <summary>
        /// Any T is accepted here, while Prism's DelegateCommand&lt;T&gt; throws
        /// InvalidCastException when T is a non-nullable value type. With such a T, a null
        /// parameter makes the casts in Execute(object) and CanExecute(object) throw
        /// NullReferenceException.
        /// </summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
        {
            this.executeMethod = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            this.canExecuteMethod = canExecuteMethod ?? throw new ArgumentNullException(nameof(canExecuteMethod));
        }

        public DelegateCommand<T> ObservesProperty<TType>(Expression<Func<TType>> propertyExpression)
        {
            ObservesPropertyInternal(propertyExpression);
            return this;
        }

        public void Execute(T parameter) => executeMethod(parameter);

        public bool CanExecute(T parameter) => canExecuteMethod(parameter);

        protected override void Execute(object parameter) => Execute((T)parameter);

        protected override bool CanExecute(object parameter) => CanExecute((T)parameter);
    }

    /// <summary>Runs every registered command; can execute while all of them can.</summary>
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> registeredCommands = new List<ICommand>();

        public CompositeCommand()
        {
        }

        /// <summary>
        /// The monitorCommandActivity argument is ignored here. In Prism, true makes CanExecute and
        /// Execute consider only registered commands whose IActiveAware.IsActive is true. Under
        /// this stub, inactive commands still run and still gate CanExecute.
        /// </summary>
        public CompositeCommand(bool monitorCommandActivity)
        {
        }

        public virtual event EventHandler CanExecuteChanged;

        public IList<ICommand> RegisteredCommands
        {
            get
            {
                lock (registeredCommands)
                    return registeredCommands.ToList();
            }
        }

        public virtual void RegisterCommand(ICommand command)
        {
            if (command == this)
                throw new ArgumentException("Cannot register a CompositeCommand in itself.");
            lock (registeredCommands)
            {
                if (registeredCommands.Contains(command))
                    throw new InvalidOperationException("Cannot register the same command twice in the same CompositeCommand.");
                registeredCommands.Add(command);
            }
            command.CanExecuteChanged += OnRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
        }

        public virtual void UnregisterCommand(ICommand command)
        {
            bool removed;
            lock (registeredCommands)
                removed = registeredCommands.Remove(command);
            if (!removed)
                return;
            command.CanExecuteChanged -= OnRegisteredCommandCanExecuteChanged;
            OnCanExecuteChanged();
        }

        public virtual bool CanExecute(object parameter)
        {
            var commands = RegisteredCommands;
            return commands.Count > 0 && commands.All(c => c.CanExecute(parameter));
        }

        public virtual void Execute(object parameter)
        {
            foreach (var command in RegisteredCommands)
                command.Execute(parameter);
        }

        protected virtual void OnCanExecuteChanged() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);

        private void OnRegisteredCommandCanExecuteChanged(object sender, EventArgs e) => OnCanExecuteChanged();
    }
}
