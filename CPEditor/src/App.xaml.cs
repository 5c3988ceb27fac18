using System.Text;
using System.Windows;

namespace CPEditor
{
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            // .cp files are read as ANSI (code page 1252), which .NET only offers through this provider.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            base.OnStartup(e);
        }
    }
}
