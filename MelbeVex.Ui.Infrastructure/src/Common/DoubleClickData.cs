/*
 * Holds the item that was double-clicked together with the mouse event arguments, so both can be
 * passed on as a single object.
 */
namespace MelbeVex.Ui.Infrastructure.Common {
    using System.Windows.Input;

    public class DoubleClickData {
        public MouseButtonEventArgs DoubleClickedEventArgs { get; set; }

        public object DoubleClickedItem { get; set; }

        public DoubleClickData(object doubleClickedItem, MouseButtonEventArgs doubleClickedEventArgs) {
            DoubleClickedItem = doubleClickedItem;
            DoubleClickedEventArgs = doubleClickedEventArgs;
        }
    }
}
