// Stand-in for DevExpress.Mvvm.UI's view services: a behaviour that registers itself in the
// view model's service container, and the file, folder and message box services.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Mvvm.UI.Interactivity;

[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm.UI")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm.UI.Interactivity")]
[assembly: XmlnsDefinition("http://schemas.devexpress.com/winfx/2008/xaml/mvvm", "DevExpress.Mvvm.POCO")]

namespace DevExpress.Mvvm.UI
{
    [RuntimeNameProperty("Name")]
    public abstract class ServiceBase : Behavior<FrameworkElement>
    {
        public string Name { get; set; }

        public bool YieldToParent { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            base.OnDetaching();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => Register(e.NewValue);

        private void Register(object dataContext)
        {
            if (dataContext is ISupportServices supportServices)
                supportServices.ServiceContainer.RegisterService(Name, this, YieldToParent);
        }

        protected Window GetOwnerWindow() => AssociatedObject == null ? null : Window.GetWindow(AssociatedObject);
    }

    internal class FileInfoWrapper : IFileInfo
    {
        private readonly FileInfo fileInfo;

        public FileInfoWrapper(string fileName)
        {
            fileInfo = new FileInfo(fileName);
        }

        public string Name => fileInfo.Name;

        public string DirectoryName => fileInfo.DirectoryName;

        public bool Exists => fileInfo.Exists;

        public long Length => fileInfo.Length;

        public Stream OpenRead() => fileInfo.OpenRead();

        public Stream OpenWrite() => fileInfo.OpenWrite();

        public FileInfo CopyTo(string destFileName, bool overwrite) => fileInfo.CopyTo(destFileName, overwrite);
    }

    public abstract class FileDialogServiceBase : ServiceBase, IFileDialogServiceBase
    {
        public string Filter { get; set; }

        public int FilterIndex { get; set; } = 1;

        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        public string DefaultFileName { get; set; }

        protected bool Show(Microsoft.Win32.FileDialog dialog, Action<CancelEventArgs> fileOK, string directoryName, out IEnumerable<IFileInfo> files)
        {
            dialog.Filter = Filter ?? string.Empty;
            dialog.FilterIndex = FilterIndex;
            dialog.Title = Title ?? string.Empty;
            dialog.InitialDirectory = directoryName ?? InitialDirectory ?? string.Empty;
            if (fileOK != null)
                dialog.FileOk += (s, e) => fileOK(e);
            var result = dialog.ShowDialog(GetOwnerWindow()) == true;
            files = result ? dialog.FileNames.Select(n => (IFileInfo)new FileInfoWrapper(n)).ToList() : Enumerable.Empty<IFileInfo>();
            return result;
        }
    }

    public class OpenFileDialogService : FileDialogServiceBase, IOpenFileDialogService
    {
        public bool Multiselect { get; set; }

        public IFileInfo File => Files.FirstOrDefault();

        public IEnumerable<IFileInfo> Files { get; private set; } = Enumerable.Empty<IFileInfo>();

        public bool ShowDialog(Action<CancelEventArgs> fileOK = null, string directoryName = null)
        {
            var result = Show(new Microsoft.Win32.OpenFileDialog { Multiselect = Multiselect }, fileOK, directoryName, out var files);
            Files = files;
            return result;
        }
    }

    public class SaveFileDialogService : FileDialogServiceBase, ISaveFileDialogService
    {
        public string DefaultExt { get; set; }

        public IFileInfo File { get; private set; }

        public bool ShowDialog(Action<CancelEventArgs> fileOK = null, string directoryName = null, string fileName = null)
        {
            var dialog = new Microsoft.Win32.SaveFileDialog { DefaultExt = DefaultExt ?? string.Empty, FileName = fileName ?? DefaultFileName ?? string.Empty };
            var result = Show(dialog, fileOK, directoryName, out var files);
            File = files.FirstOrDefault();
            return result;
        }
    }

    public class FolderBrowserDialogService : ServiceBase, IFolderBrowserDialogService
    {
        public string StartPath { get; set; }

        public string ResultPath { get; private set; }

        public string Description { get; set; }

        public bool ShowDialog()
        {
            var dialog = new Microsoft.Win32.OpenFolderDialog { InitialDirectory = StartPath ?? string.Empty, Title = Description ?? string.Empty };
            var result = dialog.ShowDialog(GetOwnerWindow()) == true;
            if (result)
                ResultPath = dialog.FolderName;
            return result;
        }
    }

    public class MessageBoxService : ServiceBase, IMessageBoxService
    {
        public MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult)
        {
            var result = MessageBox.Show(messageBoxText, caption, (MessageBoxButton)(int)button, MessageBoxImage.None);
            switch (result)
            {
                case MessageBoxResult.OK:
                    return MessageResult.OK;
                case MessageBoxResult.Cancel:
                    return MessageResult.Cancel;
                case MessageBoxResult.Yes:
                    return MessageResult.Yes;
                case MessageBoxResult.No:
                    return MessageResult.No;
                default:
                    return MessageResult.None;
            }
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    public static class LayoutTreeHelper
    {
        /// <summary>All visual descendants, depth first.</summary>
        public static IEnumerable<DependencyObject> GetVisualChildren(DependencyObject parent)
        {
            if (parent == null)
                yield break;
            var count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                yield return child;
                foreach (var descendant in GetVisualChildren(child))
                    yield return descendant;
            }
        }
    }
}
