/*
 * Binding converter that turns a ListBoxItem container into its one-based row number within the
 * owning ListBox, and can be used directly as a markup extension in XAML.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

namespace MelbeVex.Ui.Draw
{
    public class ListBoxItemIndexConverter : MarkupExtension, IValueConverter
    {
        #region Private Fields

        /// <summary>
        /// The cache is per extension object, not static: each XAML use creates its own extension,
        /// which builds one separate converter on its first ProvideValue.
        /// </summary>
        private ListBoxItemIndexConverter _instance;

        #endregion Private Fields

        #region Public Methods

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Returns null when the value is not a ListBoxItem or its owner is not a ListBox.
            var item = value as ListBoxItem;
            var ownerListBox = item == null ? null : ItemsControl.ItemsControlFromItemContainer(item) as ListBox;

            // IndexFromContainer is zero-based, so the third item yields 3, and a container it
            // cannot find (-1) yields 0; a null owner makes the whole lifted addition null.
            return ownerListBox?.ItemContainerGenerator.IndexFromContainer(item) + 1;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return _instance ?? (_instance = new ListBoxItemIndexConverter());
        }
        #endregion Public Methods
    }
}
