/*
 * Creates print views and disposes them when they are no longer needed.
 */
namespace MelbeVex.Ui.Print.PreviewWindow
{
   public interface IPrintViewFactory
   {
      IPrintView Create();

      void Dispose(IPrintView view);
   }
}
