/*
 * Defines a headered content control that only adds bindable settings for its header and
 * collapsing: brush, height, collapsed state, whether an expand button shows, and the expand
 * direction. None of the properties has a change callback, so setting one runs no code here; any
 * visible effect comes from a style or template bound to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace MelbeVex.Ui.Infrastructure
{
    public class DetailContainer: HeaderedContentControl
    {
        public static readonly DependencyProperty HeaderBrushProperty =
            DependencyProperty.Register("HeaderBrush", typeof(Brush), typeof(DetailContainer), new PropertyMetadata(null));

        /// <summary>
        /// The default 44d must be a double literal, because a dependency property rejects a
        /// default value whose type differs from the registered type.
        /// </summary>
        public static readonly DependencyProperty HeaderHeightProperty =
            DependencyProperty.Register("HeaderHeight", typeof(double), typeof(DetailContainer), new PropertyMetadata(44d));

        /// <summary>
        /// Both bool properties default to false, so a container starts not collapsed and without
        /// an expand button.
        /// </summary>
        public static readonly DependencyProperty IsCollapsedProperty =
            DependencyProperty.Register("IsCollapsed", typeof(bool), typeof(DetailContainer), new PropertyMetadata(false));        

        public static readonly DependencyProperty ShowExpandButtonProperty =
            DependencyProperty.Register("ShowExpandButton", typeof(bool), typeof(DetailContainer), new PropertyMetadata(false));

        /// <summary>
        /// ExpandDirection is the WPF enum also used by Expander; it defaults to Left.
        /// </summary>
        public static readonly DependencyProperty ExpandDirectionProperty =
            DependencyProperty.Register("ExpandDirection", typeof(ExpandDirection), typeof(DetailContainer),
                                        new PropertyMetadata(ExpandDirection.Left));

        public ExpandDirection ExpandDirection
        {
            get { return (ExpandDirection) GetValue(ExpandDirectionProperty); }
            set { SetValue(ExpandDirectionProperty, value); }
        }

        public Brush HeaderBrush
        {
            get { return (Brush) GetValue(HeaderBrushProperty); }
            set { SetValue(HeaderBrushProperty, value); }
        }

        public double HeaderHeight
        {
            get { return (double) GetValue(HeaderHeightProperty); }
            set { SetValue(HeaderHeightProperty, value); }
        }

        public bool IsCollapsed
        {
            get { return (bool) GetValue(IsCollapsedProperty); }
            set { SetValue(IsCollapsedProperty, value); }
        }

        public bool ShowExpandButton
        {
            get { return (bool) GetValue(ShowExpandButtonProperty); }
            set { SetValue(ShowExpandButtonProperty, value); }
        }

    }
}
