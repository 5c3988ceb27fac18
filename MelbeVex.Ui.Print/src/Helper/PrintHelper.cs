/*
 * Holds two WPF helpers used from XAML: a markup extension that turns an enum type into a list of
 * display strings, and an attached property that changes a PDF viewer's scroll bars once it loads.
 * The markup extension sorts members by their integer value and shows each member's Description
 * attribute text, falling back to the member name. The attached behavior has no effect unless it
 * is set on a PdfViewerControl.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using DevExpress.Xpf.PdfViewer;
using DevExpress.Mvvm.UI;

namespace MelbeVex.Ui.Print.Helper
{
    public class EnumToCollectionOrderedByIntegerExtension : MarkupExtension
    {
        public Type EnumType { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Without EnumType there is no list to build, so the extension fails when XAML asks
            // for its value instead of returning an empty list.
            if (EnumType == null)
            {
                throw new ArgumentNullException("EnumType");
            }
            // Cast<int> unboxes each value, so the enum must be int-based or an
            // InvalidCastException follows. The order is by numeric value, not declaration order:
            // with members A = 3 and B = 1, B's text comes first.
            return ((IEnumerable)Enum.GetValues(EnumType)).Cast<int>().OrderBy(i => i).Select(EnumToDescriptionOrString);
        }

        private string EnumToDescriptionOrString(int intValue)
        {
            object value = Enum.ToObject(EnumType, intValue);
            // Finds the field named after the value and takes its first DescriptionAttribute; a
            // member without one yields its plain name.
            return (from item in ((IEnumerable)value.GetType().GetField(value.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), inherit: false)).Cast<DescriptionAttribute>()
                    select item).FirstOrDefault()?.Description ?? value.ToString();
        }
    }

    public class HideScrollBarBehavior
    {
        public static readonly DependencyProperty EnableProperty = DependencyProperty.RegisterAttached("Enable", typeof(bool), typeof(HideScrollBarBehavior), new PropertyMetadata(false, OnChanged));
        public static bool GetEnable(DependencyObject element)
        {
            return (bool)element.GetValue(EnableProperty);
        }
        public static void SetEnable(DependencyObject element, bool value)
        {
            element.SetValue(EnableProperty, value);
        }

        /// <summary>
        /// A new Loaded handler is attached on every change of Enable, whatever the new value is,
        /// and the scroll bars change only when Loaded later fires.
        /// </summary>
        private static void OnChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PdfViewerControl viewerControl)
            {
                viewerControl.Loaded += (sender, args) =>
                {
                    // Takes the first DXScrollViewer among the viewer's visual children; if none
                    // is found, the viewer is left unchanged.
                    var scrollViewer = LayoutTreeHelper.GetVisualChildren(sender as PdfViewerControl).OfType<DXScrollViewer>().FirstOrDefault();
                    if(scrollViewer == null) return;
                    scrollViewer.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                    scrollViewer.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto;
                };
            }
        }
    }
}
