// Stand-in for DevExpress.Mvvm's service container and service interfaces (dialogs, file and folder dialogs, message boxes).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace DevExpress.Mvvm
{
    public enum ServiceSearchMode
    {
        PreferLocal,
        LocalOnly,
        PreferParents
    }

    public interface IServiceContainer
    {
        void RegisterService(object service, bool yieldToParent = false);

        void RegisterService(string key, object service, bool yieldToParent = false);

        T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;

        T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
    }

    public class ServiceContainer : IServiceContainer
    {
        private readonly object owner;
        private readonly List<KeyValuePair<string, object>> services = new List<KeyValuePair<string, object>>();

        public ServiceContainer(object owner)
        {
            this.owner = owner;
        }

        public static IServiceContainer Default { get; set; } = new ServiceContainer(null);

        public void RegisterService(object service, bool yieldToParent = false) => RegisterService(null, service, yieldToParent);

        /// <summary>
        /// yieldToParent is ignored in this stub. In DevExpress, a service registered with it gives
        /// way to a service of the same type found in a parent.
        /// </summary>
        public void RegisterService(string key, object service, bool yieldToParent = false)
        {
            services.RemoveAll(s => s.Key == key && ReferenceEquals(s.Value, service));
            services.Add(new KeyValuePair<string, object>(key, service));
        }

        /// <summary>
        /// searchMode is only passed on in this stub, so the local services are always searched
        /// first. LocalOnly still falls back to the parent and Default, and PreferParents never
        /// tries the parent first. In DevExpress, LocalOnly stays in the local container and
        /// PreferParents asks the parent before the local services.
        /// </summary>
        public T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class
        {
            var local = services.Select(s => s.Value).OfType<T>().LastOrDefault();
            if (local != null || ReferenceEquals(this, Default))
                return local;
            if ((owner as ISupportParentViewModel)?.ParentViewModel is ISupportServices parent)
                return parent.ServiceContainer.GetService<T>(searchMode) ?? Default.GetService<T>(searchMode);
            return Default.GetService<T>(searchMode);
        }

        /// <summary>
        /// For a keyed lookup this stub never asks the parent view model's container; it goes
        /// straight from the local services to Default. DevExpress searches parents for keyed
        /// services too.
        /// </summary>
        public T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class
        {
            return services.Where(s => s.Key == key).Select(s => s.Value).OfType<T>().LastOrDefault()
                ?? (ReferenceEquals(this, Default) ? null : Default.GetService<T>(key, searchMode));
        }
    }

    public enum MessageButton
    {
        OK,
        OKCancel,
        YesNoCancel,
        YesNo
    }

    public enum MessageResult
    {
        None,
        OK,
        Cancel,
        Yes,
        No
    }

    public enum MessageIcon
    {
        None,
        Error,
        Question,
        Warning,
        Information
    }

    public class UICommand : BindableBase
    {
        public UICommand()
        {
        }

        public UICommand(object id, object caption, ICommand command, bool isDefault, bool isCancel, object tag = null)
        {
            Id = id;
            Caption = caption;
            Command = command;
            IsDefault = isDefault;
            IsCancel = isCancel;
            Tag = tag;
        }

        public object Id { get; set; }

        public object Caption { get; set; }

        public ICommand Command { get; set; }

        public bool IsDefault { get; set; }

        public bool IsCancel { get; set; }

        public object Tag { get; set; }

        public static List<UICommand> GenerateFromMessageButton(MessageButton dialogButtons, Func<MessageResult, string> getCaption)
        {
            MessageResult[] results;
            switch (dialogButtons)
            {
                case MessageButton.OKCancel:
                    results = new[] { MessageResult.OK, MessageResult.Cancel };
                    break;
                case MessageButton.YesNo:
                    results = new[] { MessageResult.Yes, MessageResult.No };
                    break;
                case MessageButton.YesNoCancel:
                    results = new[] { MessageResult.Yes, MessageResult.No, MessageResult.Cancel };
                    break;
                default:
                    results = new[] { MessageResult.OK };
                    break;
            }
            return results.Select((r, i) => new UICommand(r, getCaption(r), null, i == 0, r == MessageResult.Cancel || (r == MessageResult.No && dialogButtons == MessageButton.YesNo))).ToList();
        }
    }

    public interface IDialogService
    {
        UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, string documentType, object viewModel, object parameter, object parentViewModel);
    }

    public static class DialogServiceExtensions
    {
        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, object viewModel)
        {
            return ShowDialog(service, dialogButtons, title, null, viewModel);
        }

        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, string documentType, object viewModel)
        {
            var result = service.ShowDialog(UICommand.GenerateFromMessageButton(dialogButtons, r => r.ToString()), title, documentType, viewModel, null, null);
            return result?.Id is MessageResult messageResult ? messageResult : MessageResult.None;
        }

        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, string documentType, object parameter, object parentViewModel)
        {
            var result = service.ShowDialog(UICommand.GenerateFromMessageButton(dialogButtons, r => r.ToString()), title, documentType, null, parameter, parentViewModel);
            return result?.Id is MessageResult messageResult ? messageResult : MessageResult.None;
        }

        public static UICommand ShowDialog(this IDialogService service, IEnumerable<UICommand> dialogCommands, string title, object viewModel)
        {
            return service.ShowDialog(dialogCommands, title, null, viewModel, null, null);
        }

        public static UICommand ShowDialog(this IDialogService service, IEnumerable<UICommand> dialogCommands, string title, string documentType, object viewModel)
        {
            return service.ShowDialog(dialogCommands, title, documentType, viewModel, null, null);
        }
    }

    public interface IMessageBoxService
    {
        MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult);
    }

    public interface IFileInfo
    {
        string Name { get; }

        string DirectoryName { get; }

        bool Exists { get; }

        long Length { get; }

        System.IO.Stream OpenRead();

        System.IO.Stream OpenWrite();

        System.IO.FileInfo CopyTo(string destFileName, bool overwrite);
    }

    public static class FileInfoExtensions
    {
        public static string GetFullName(this IFileInfo fileInfo) => fileInfo == null ? null : System.IO.Path.Combine(fileInfo.DirectoryName, fileInfo.Name);

        public static string GetFullFileName(this IOpenFileDialogService service) => service.File.GetFullName();

        public static string GetFullFileName(this ISaveFileDialogService service) => service.File.GetFullName();
    }

    public interface IFileDialogServiceBase
    {
        string Filter { get; set; }

        int FilterIndex { get; set; }

        string Title { get; set; }

        string InitialDirectory { get; set; }
    }

    public interface IOpenFileDialogService : IFileDialogServiceBase
    {
        bool Multiselect { get; set; }

        IFileInfo File { get; }

        IEnumerable<IFileInfo> Files { get; }

        bool ShowDialog(Action<System.ComponentModel.CancelEventArgs> fileOK = null, string directoryName = null);
    }

    public interface ISaveFileDialogService : IFileDialogServiceBase
    {
        string DefaultExt { get; set; }

        string DefaultFileName { get; set; }

        IFileInfo File { get; }

        bool ShowDialog(Action<System.ComponentModel.CancelEventArgs> fileOK = null, string directoryName = null, string fileName = null);
    }

    public interface IFolderBrowserDialogService
    {
        string StartPath { get; set; }

        string ResultPath { get; }

        bool ShowDialog();
    }
}
