using System;
using System.Windows.Controls;

namespace CPEditor.Interfaces
{
    /// <summary>
    /// Raised by a tab's header or content to ask the owner to close that tab.
    /// </summary>
    public interface IAdditionalTabActions
    {
        event Action<TabItem> RequestClose;
    }
}
