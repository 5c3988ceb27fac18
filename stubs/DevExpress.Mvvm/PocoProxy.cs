// Stand-in for DevExpress.Mvvm's runtime POCO view model generator (ViewModelSource): builds, with
// System.Reflection.Emit, a subclass of a POCO view model whose virtual auto-properties raise
// PropertyChanged and call OnXxxChanging/OnXxxChanged, and which has an XxxCommand property for
// each public method Xxx (with CanXxx), like the DevExpress-generated class.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Mvvm.POCO;

namespace DevExpress.Mvvm.Native
{
    /// <summary>The per-instance state of a generated POCO class: its PropertyChanged handlers and its commands.</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class PocoState
    {
        private readonly object owner;
        private readonly PocoProxyBuilder.ProxyInfo info;
        private readonly Dictionary<string, ICommand> commands = new Dictionary<string, ICommand>();
        private PropertyChangedEventHandler propertyChanged;

        private PocoState(object owner, PocoProxyBuilder.ProxyInfo info = null)
        {
            this.owner = owner;
            this.info = info ?? PocoProxyBuilder.Infos[owner.GetType()];
        }

        /// <summary>Gives the commands of a view model base's [Command] methods, created on first use.</summary>
        internal static PocoState ForCommands(object owner, ref PocoState state) =>
            state ??= new PocoState(owner, PocoProxyBuilder.CommandMethods.GetOrAdd(owner.GetType(), PocoProxyBuilder.CommandMethodsOf));

        /// <summary>Gives the state of a generated instance, created on first use (the base constructor may already set properties).</summary>
        public static PocoState For(object owner, ref PocoState state) => state ??= new PocoState(owner);

        public static bool AreEqual<T>(T oldValue, T newValue) => EqualityComparer<T>.Default.Equals(oldValue, newValue);

        public void AddHandler(PropertyChangedEventHandler handler) => propertyChanged += handler;

        public void RemoveHandler(PropertyChangedEventHandler handler) => propertyChanged -= handler;

        public void RaisePropertyChanged(string propertyName)
        {
            if (info.BaseRaisePropertyChanged != null)
                info.BaseRaisePropertyChanged.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, new object[] { propertyName }, null);
            else
                propertyChanged?.Invoke(owner, new PropertyChangedEventArgs(propertyName));
        }

        internal IEnumerable<string> CommandNames => info.Commands.Keys;

        public ICommand GetCommand(string commandName)
        {
            lock (commands)
            {
                if (!commands.TryGetValue(commandName, out var command))
                    commands[commandName] = command = CreateCommand(info.Commands[commandName]);
                return command;
            }
        }

        private ICommand CreateCommand(PocoProxyBuilder.CommandInfo command)
        {
            var parameter = command.Method.GetParameters().SingleOrDefault();
            var isAsync = typeof(Task).IsAssignableFrom(command.Method.ReturnType);
            if (parameter == null)
            {
                Func<bool> canExecute = command.CanExecute == null ? null : () => (bool)Invoke(command.CanExecute);
                return isAsync
                    ? new AsyncCommand(() => (Task)Invoke(command.Method), canExecute, command.UseCommandManager)
                    : new DelegateCommand(() => Invoke(command.Method), canExecute, command.UseCommandManager);
            }
            var create = typeof(PocoState).GetMethod(isAsync ? nameof(CreateAsyncCommand) : nameof(CreateDelegateCommand), BindingFlags.NonPublic | BindingFlags.Instance);
            return (ICommand)create.MakeGenericMethod(parameter.ParameterType).Invoke(this, BindingFlags.DoNotWrapExceptions, null, new object[] { command }, null);
        }

        private ICommand CreateDelegateCommand<T>(PocoProxyBuilder.CommandInfo command)
        {
            Func<T, bool> canExecute = command.CanExecute == null ? null : p => (bool)Invoke(command.CanExecute, p);
            return new DelegateCommand<T>(p => Invoke(command.Method, p), canExecute, command.UseCommandManager);
        }

        private ICommand CreateAsyncCommand<T>(PocoProxyBuilder.CommandInfo command)
        {
            Func<T, bool> canExecute = command.CanExecute == null ? null : p => (bool)Invoke(command.CanExecute, p);
            return new AsyncCommand<T>(p => (Task)Invoke(command.Method, p), canExecute, command.UseCommandManager);
        }

        private object Invoke(MethodInfo method, params object[] arguments)
        {
            return method.Invoke(owner, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : arguments, null);
        }
    }

    /// <summary>Emits the generated subclass of a POCO view model type.</summary>
    internal static class PocoProxyBuilder
    {
        internal sealed class CommandInfo
        {
            public MethodInfo Method;
            public MethodInfo CanExecute;
            public bool UseCommandManager;
        }

        internal sealed class ProxyInfo
        {
            public MethodInfo BaseRaisePropertyChanged;
            public readonly Dictionary<string, CommandInfo> Commands = new Dictionary<string, CommandInfo>();
        }

        internal static readonly ConcurrentDictionary<Type, ProxyInfo> Infos = new ConcurrentDictionary<Type, ProxyInfo>();
        internal static readonly ConcurrentDictionary<Type, ProxyInfo> CommandMethods = new ConcurrentDictionary<Type, ProxyInfo>();
        private static readonly ConcurrentDictionary<Type, Type> Proxies = new ConcurrentDictionary<Type, Type>();
        private static readonly ModuleBuilder Module = AssemblyBuilder
            .DefineDynamicAssembly(new AssemblyName("DevExpress.Mvvm.POCOProxies"), AssemblyBuilderAccess.Run)
            .DefineDynamicModule("DevExpress.Mvvm.POCOProxies");

        private const BindingFlags InstanceMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static Type GetProxyType(Type type)
        {
            if (type.IsSealed || type.IsAbstract || !IsVisible(type) || Infos.ContainsKey(type))
                return type;
            lock (Module)
                return Proxies.GetOrAdd(type, Build);
        }

        private static bool IsVisible(Type type) => type.IsPublic || type.IsNestedPublic && IsVisible(type.DeclaringType);

        private static bool IsCallable(MethodBase method) => method != null && (method.IsPublic || method.IsFamily || method.IsFamilyOrAssembly);

        private static Type Build(Type type)
        {
            var info = new ProxyInfo();
            var builder = Module.DefineType($"{type.Namespace}.{type.Name}_{Guid.NewGuid():N}", TypeAttributes.Public | TypeAttributes.Class, type);
            var state = builder.DefineField("__pocoState", typeof(PocoState), FieldAttributes.Private);
            var stateFor = typeof(PocoState).GetMethod(nameof(PocoState.For));

            void LoadState(ILGenerator il)
            {
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldarg_0);
                il.Emit(OpCodes.Ldflda, state);
                il.Emit(OpCodes.Call, stateFor);
            }

            DefineConstructors(type, builder);
            if (typeof(INotifyPropertyChanged).IsAssignableFrom(type))
                info.BaseRaisePropertyChanged = FindMethod(type, "RaisePropertyChanged", typeof(string));
            else
                DefinePropertyChangedEvent(builder, LoadState);

            // Only IPOCOViewModel (and, when the base type lacks it, INotifyPropertyChanged) is
            // added here. Unlike DevExpress, the generated class implements neither
            // ISupportServices nor ISupportParentViewModel, so GetService and GetServiceContainer
            // fall back to ServiceContainer.Default unless the base type supplies its own
            // container.
            builder.AddInterfaceImplementation(typeof(IPOCOViewModel));
            var raise = builder.DefineMethod(typeof(IPOCOViewModel).FullName + ".RaisePropertyChanged",
                MethodAttributes.Private | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot,
                typeof(void), new[] { typeof(string) });
            var raiseIl = raise.GetILGenerator();
            LoadState(raiseIl);
            raiseIl.Emit(OpCodes.Ldarg_1);
            raiseIl.Emit(OpCodes.Callvirt, typeof(PocoState).GetMethod(nameof(PocoState.RaisePropertyChanged)));
            raiseIl.Emit(OpCodes.Ret);
            builder.DefineMethodOverride(raise, typeof(IPOCOViewModel).GetMethod(nameof(IPOCOViewModel.RaisePropertyChanged)));

            foreach (var property in type.GetProperties(InstanceMembers).Where(IsBindable))
                DefineBindableSetter(type, builder, property, LoadState);
            DefineCommands(type, builder, info, LoadState);

            var proxy = builder.CreateType();
            Infos[proxy] = info;
            return proxy;
        }

        private static void DefineConstructors(Type type, TypeBuilder builder)
        {
            foreach (var baseConstructor in type.GetConstructors(InstanceMembers).Where(IsCallable))
            {
                var parameters = baseConstructor.GetParameters();
                var constructor = builder.DefineConstructor(MethodAttributes.Public | MethodAttributes.HideBySig, CallingConventions.Standard,
                    parameters.Select(p => p.ParameterType).ToArray());
                foreach (var parameter in parameters)
                {
                    // A struct parameter defaulting to default(T) has no constant to copy.
                    var hasConstant = parameter.HasDefaultValue && (parameter.DefaultValue != null || !parameter.ParameterType.IsValueType
                        || Nullable.GetUnderlyingType(parameter.ParameterType) != null);
                    var attributes = hasConstant ? parameter.Attributes : parameter.Attributes & ~ParameterAttributes.HasDefault;
                    var defined = constructor.DefineParameter(parameter.Position + 1, attributes, parameter.Name);
                    if (hasConstant)
                        defined.SetConstant(parameter.DefaultValue);
                }
                var il = constructor.GetILGenerator();
                for (var i = 0; i <= parameters.Length; i++)
                    il.Emit(OpCodes.Ldarg, i);
                il.Emit(OpCodes.Call, baseConstructor);
                il.Emit(OpCodes.Ret);
            }
        }

        private static void DefinePropertyChangedEvent(TypeBuilder builder, Action<ILGenerator> loadState)
        {
            builder.AddInterfaceImplementation(typeof(INotifyPropertyChanged));
            var propertyChanged = builder.DefineEvent(nameof(INotifyPropertyChanged.PropertyChanged), EventAttributes.None, typeof(PropertyChangedEventHandler));
            foreach (var (accessor, target) in new[] { ("add", nameof(PocoState.AddHandler)), ("remove", nameof(PocoState.RemoveHandler)) })
            {
                var method = builder.DefineMethod(accessor + "_PropertyChanged",
                    MethodAttributes.Public | MethodAttributes.Virtual | MethodAttributes.Final | MethodAttributes.HideBySig | MethodAttributes.NewSlot | MethodAttributes.SpecialName,
                    typeof(void), new[] { typeof(PropertyChangedEventHandler) });
                var il = method.GetILGenerator();
                loadState(il);
                il.Emit(OpCodes.Ldarg_1);
                il.Emit(OpCodes.Callvirt, typeof(PocoState).GetMethod(target));
                il.Emit(OpCodes.Ret);
                builder.DefineMethodOverride(method, typeof(INotifyPropertyChanged).GetMethod(accessor + "_PropertyChanged"));
                if (accessor == "add")
                    propertyChanged.SetAddOnMethod(method);
                else
                    propertyChanged.SetRemoveOnMethod(method);
            }
        }

        /// <summary>A virtual, overridable auto-property with a getter and a non-private setter, unless [BindableProperty(false)].</summary>
        private static bool IsBindable(PropertyInfo property)
        {
            var getter = property.GetGetMethod(true);
            var setter = property.GetSetMethod(true);
            var attribute = property.GetCustomAttribute<BindablePropertyAttribute>();
            if (attribute != null && !attribute.IsBindable || property.GetIndexParameters().Length > 0)
                return false;
            // A property marked [BindableProperty] whose setter is non-virtual or not accessible
            // is skipped here without any error, so it raises no notifications. DevExpress throws
            // when it cannot make such a property bindable.
            return IsCallable(getter) && IsCallable(setter) && setter.IsVirtual && !setter.IsFinal && !setter.IsAbstract
                && (attribute != null || getter.IsDefined(typeof(CompilerGeneratedAttribute)));
        }

        private static void DefineBindableSetter(Type type, TypeBuilder builder, PropertyInfo property, Action<ILGenerator> loadState)
        {
            var baseSetter = property.GetSetMethod(true);
            var attribute = property.GetCustomAttribute<BindablePropertyAttribute>();
            var changing = FindMethod(type, attribute?.OnPropertyChangingMethodName ?? $"On{property.Name}Changing", property.PropertyType)
                ?? FindMethod(type, attribute?.OnPropertyChangingMethodName ?? $"On{property.Name}Changing");
            var changed = FindMethod(type, attribute?.OnPropertyChangedMethodName ?? $"On{property.Name}Changed", property.PropertyType)
                ?? FindMethod(type, attribute?.OnPropertyChangedMethodName ?? $"On{property.Name}Changed");

            var setter = builder.DefineMethod(baseSetter.Name,
                baseSetter.Attributes & MethodAttributes.MemberAccessMask | MethodAttributes.Virtual | MethodAttributes.HideBySig | MethodAttributes.SpecialName,
                typeof(void), new[] { property.PropertyType });
            var il = setter.GetILGenerator();
            var oldValue = il.DeclareLocal(property.PropertyType);
            var differs = il.DefineLabel();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, property.GetGetMethod(true));
            il.Emit(OpCodes.Stloc, oldValue);
            il.Emit(OpCodes.Ldloc, oldValue);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, typeof(PocoState).GetMethod(nameof(PocoState.AreEqual)).MakeGenericMethod(property.PropertyType));
            il.Emit(OpCodes.Brfalse, differs);
            il.Emit(OpCodes.Ret);
            il.MarkLabel(differs);
            EmitCallback(il, changing, OpCodes.Ldarg_1, null);
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Ldarg_1);
            il.Emit(OpCodes.Call, baseSetter);
            EmitCallback(il, changed, OpCodes.Ldloc, oldValue);
            loadState(il);
            il.Emit(OpCodes.Ldstr, property.Name);
            il.Emit(OpCodes.Callvirt, typeof(PocoState).GetMethod(nameof(PocoState.RaisePropertyChanged)));
            il.Emit(OpCodes.Ret);
        }

        private static void EmitCallback(ILGenerator il, MethodInfo callback, OpCode loadArgument, LocalBuilder local)
        {
            if (callback == null)
                return;
            il.Emit(OpCodes.Ldarg_0);
            if (callback.GetParameters().Length == 1)
            {
                if (local == null)
                    il.Emit(loadArgument);
                else
                    il.Emit(loadArgument, local);
            }
            il.Emit(callback.IsVirtual ? OpCodes.Callvirt : OpCodes.Call, callback);
        }

        private static MethodInfo FindMethod(Type type, string name, params Type[] parameterTypes)
        {
            for (var current = type; current != null; current = current.BaseType)
            {
                var method = current.GetMethod(name, InstanceMembers | BindingFlags.DeclaredOnly, null, parameterTypes, null);
                if (method != null)
                    return IsCallable(method) ? method : null;
            }
            return null;
        }

        /// <summary>The commands of a view model base: one for each public method marked [Command], with at most one parameter.</summary>
        internal static ProxyInfo CommandMethodsOf(Type type)
        {
            var info = new ProxyInfo();
            foreach (var method in type.GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = method.GetCustomAttribute<CommandAttribute>();
                if (attribute == null || !attribute.IsCommand || method.GetParameters().Length > 1)
                    continue;
                info.Commands[attribute.Name ?? method.Name + "Command"] = CreateCommandInfo(type, method, attribute);
            }
            return info;
        }

        /// <summary>A command for the method, with its CanXxx (or the attribute's can-execute method) where one returns bool.</summary>
        private static CommandInfo CreateCommandInfo(Type type, MethodInfo method, CommandAttribute attribute)
        {
            var canExecute = FindMethod(type, attribute?.CanExecuteMethodName ?? "Can" + method.Name, method.GetParameters().Select(p => p.ParameterType).ToArray());
            return new CommandInfo
            {
                Method = method,
                CanExecute = canExecute?.ReturnType == typeof(bool) ? canExecute : null,
                UseCommandManager = attribute?.UseCommandManager ?? true
            };
        }

        /// <summary>An XxxCommand property for each public void or Task method Xxx with at most one parameter.</summary>
        private static void DefineCommands(Type type, TypeBuilder builder, ProxyInfo info, Action<ILGenerator> loadState)
        {
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.DeclaringType != typeof(object) && !m.IsSpecialName && !m.IsGenericMethodDefinition
                    && (m.ReturnType == typeof(void) || typeof(Task).IsAssignableFrom(m.ReturnType))
                    && m.GetParameters().Length <= 1 && !m.GetParameters().Any(p => p.ParameterType.IsByRef));
            foreach (var method in methods)
            {
                var attribute = method.GetCustomAttribute<CommandAttribute>();
                if (attribute != null && !attribute.IsCommand)
                    continue;
                var commandName = attribute?.Name ?? method.Name + "Command";
                if (info.Commands.ContainsKey(commandName) || type.GetProperty(commandName, InstanceMembers) != null)
                    continue;
                info.Commands[commandName] = CreateCommandInfo(type, method, attribute);

                var property = builder.DefineProperty(commandName, PropertyAttributes.None, typeof(ICommand), Type.EmptyTypes);
                var getter = builder.DefineMethod("get_" + commandName, MethodAttributes.Public | MethodAttributes.HideBySig | MethodAttributes.SpecialName, typeof(ICommand), Type.EmptyTypes);
                var il = getter.GetILGenerator();
                loadState(il);
                il.Emit(OpCodes.Ldstr, commandName);
                il.Emit(OpCodes.Callvirt, typeof(PocoState).GetMethod(nameof(PocoState.GetCommand)));
                il.Emit(OpCodes.Ret);
                property.SetGetMethod(getter);
            }
        }
    }
}
