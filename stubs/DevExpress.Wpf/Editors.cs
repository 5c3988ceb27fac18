// Stand-in for the DevExpress WPF editors (DevExpress.Xpf.Editors): a text editor with an input mask
// and a password editor whose Password can be bound.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register(nameof(EditValue), typeof(object), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }
    }

    public class TextEdit : BaseEdit
    {
        public static readonly DependencyProperty MaskProperty =
            DependencyProperty.Register(nameof(Mask), typeof(string), typeof(TextEdit), new FrameworkPropertyMetadata(string.Empty));

        public string Mask
        {
            get => (string)GetValue(MaskProperty);
            set => SetValue(MaskProperty, value);
        }
    }

    /// <summary>A WPF PasswordBox whose text is kept in the bindable Password.</summary>
    public class PasswordBoxEdit : BaseEdit
    {
        public static readonly DependencyProperty PasswordProperty =
            DependencyProperty.Register(nameof(Password), typeof(string), typeof(PasswordBoxEdit),
                new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnPasswordChanged));

        private PasswordBox box;

        static PasswordBoxEdit()
        {
            TemplateProperty.OverrideMetadata(typeof(PasswordBoxEdit),
                new FrameworkPropertyMetadata(new ControlTemplate(typeof(PasswordBoxEdit)) { VisualTree = new FrameworkElementFactory(typeof(PasswordBox), "PART_Box") }));
        }

        public string Password
        {
            get => (string)GetValue(PasswordProperty);
            set => SetValue(PasswordProperty, value);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            box = GetTemplateChild("PART_Box") as PasswordBox;
            if (box == null)
                return;
            box.Password = Password ?? string.Empty;
            box.PasswordChanged += (s, e) => SetCurrentValue(PasswordProperty, box.Password);
        }

        private static void OnPasswordChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = ((PasswordBoxEdit)d).box;
            if (box != null && box.Password != (string)e.NewValue)
                box.Password = (string)e.NewValue ?? string.Empty;
        }
    }
}
