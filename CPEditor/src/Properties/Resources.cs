using System.Drawing;

namespace CPEditor.Properties
{
    /// <summary>
    /// The editor's menu images are missing from the part: each one is a blank 16x16 placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap document_save_all
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap project_development_close_all_red
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap project_development_close_red
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap document_open_4
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap document_open_recent_3_grey
        {
            get { return new Bitmap(16, 16); }
        }
    }
}
