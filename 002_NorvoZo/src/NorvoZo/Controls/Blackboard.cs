/*
 * Builds a framed board in code: a title area stacked above a content area, both ContentControls
 * whose contents BoardTitle and BoardContent read and write directly.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NorvoZo.Controls {
    /// <summary>
    /// A framed board with an optional title above its content.
    /// </summary>
    public sealed class Blackboard : UserControl {
        private readonly ContentControl title = new ContentControl();
        private readonly ContentControl board = new ContentControl();

        public Blackboard() {
            StackPanel panel = new StackPanel();
            this.title.HorizontalAlignment = HorizontalAlignment.Center;
            this.title.FontSize = 24;
            panel.Children.Add(this.title);
            panel.Children.Add(this.board);
            Border frame = new Border();
            frame.Background = new SolidColorBrush(Color.FromRgb(38, 70, 52));
            frame.BorderBrush = Brushes.SaddleBrown;
            frame.BorderThickness = new Thickness(8);
            frame.CornerRadius = new CornerRadius(4);
            frame.Padding = new Thickness(16);
            frame.Child = panel;
            // White foreground and size 18 set on the control pass down to both areas, so plain
            // text shows white on the dark green; the title keeps its own local size 24.
            this.Foreground = Brushes.White;
            this.FontSize = 18;
            this.Content = frame;
        }

        /// <summary>
        /// While this is null the title area shows nothing, so the content sits at the top of the
        /// frame.
        /// </summary>
        public object BoardTitle {
            get { return this.title.Content; }
            set { this.title.Content = value; }
        }

        public object BoardContent {
            get { return this.board.Content; }
            set { this.board.Content = value; }
        }
    }
}
