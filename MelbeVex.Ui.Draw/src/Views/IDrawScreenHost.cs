using System.Windows;

namespace MelbeVex.Ui.Draw.Views
{
    /// <summary>
    /// The window that shows a draw screen on one monitor: placed and sized by the screen wrapper,
    /// shown, and closed again.
    /// </summary>
    public interface IDrawScreenHost
    {
        double Left { get; set; }

        double Top { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        Window Window { get; }

        void Close();

        void Show();
    }
}
