/*
 * Wraps a date editor in a headered control and exposes the date value, an editor style and an
 * input mask as dependency properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MelbeVex.Ui.Infrastructure.Views
{
    public partial class HeaderedDateTimePicker : HeaderedContentControl
    {
        public HeaderedDateTimePicker()
        {
            InitializeComponent();
        }

        #region PROPERTIES

        public DateTime? DateTime
        {
            get => (DateTime?) GetValue(DateTimeProperty);
            set => SetValue(DateTimeProperty, value);
        }

        public Style DateTimePickerStyle
        {
            get => (Style) GetValue(DateTimePickerStyleProperty);
            set => SetValue(DateTimePickerStyleProperty, value);
        }

        public string Mask
        {
            get => (string) GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }

        public static readonly DependencyProperty DateTimePickerStyleProperty =
            DependencyProperty.Register("DateTimePickerStyle", typeof (Style), typeof (HeaderedDateTimePicker),
                new PropertyMetadata(null));

        /// <summary>
        /// Registered with plain PropertyMetadata, so bindings to DateTime default to one way and
        /// need an explicit TwoWay mode to receive edits. The default value is null, meaning no
        /// date.
        /// </summary>
        public static readonly DependencyProperty DateTimeProperty =
            DependencyProperty.Register("DateTime", typeof (DateTime?), typeof (HeaderedDateTimePicker),
                new PropertyMetadata(null));

        /// <summary>
        /// Shares the DevExpress TextEdit mask property instead of registering a new one. Its
        /// default is day, month and four-digit year separated by dots.
        /// </summary>
        public static readonly DependencyProperty MaskProperty =
            DevExpress.Xpf.Editors.TextEdit.MaskProperty.AddOwner(typeof (HeaderedDateTimePicker),
                new FrameworkPropertyMetadata("dd.MM.yyyy"));

        #endregion
    }

}
