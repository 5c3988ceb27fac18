/*
 * Splash window that can be dragged by a thumb. CmdDragDelta is created before InitializeComponent
 * so XAML bindings find it set, and each drag delta shifts Left and Top by the reported offsets.
 */
using System.Windows;
using System.Windows.Input;
using MelbeVex.Ui.Infrastructure;
using Prism.Commands;

namespace MelbeVex.Ui.Shell.Views;

public partial class MelbeVexSplashScreen
{
    public MelbeVexSplashScreen()
    {
        CmdDragDelta = new DelegateCommand<ThumbDragDelta>(OnDragDelta);
        InitializeComponent();
    }

    public ICommand CmdDragDelta { get; }

    private void OnDragDelta(ThumbDragDelta thumbDragDelta)
    {
        Left += thumbDragDelta.HorizontalDelta;
        Top += thumbDragDelta.VerticalDelta;
    }
}
