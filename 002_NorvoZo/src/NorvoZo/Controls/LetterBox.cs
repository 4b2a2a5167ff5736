/*
 * Draws one letter of a word as a white box with a coloured bottom line. Each of the three setters
 * stores its value and calls UpdateBox, which works out the text and the line colour again from
 * all three fields.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Core;

namespace NorvoZo.Controls {
    /// <summary>
    /// A box for one letter of a word. The letter starts hidden and is shown once it is revealed; the
    /// active box is framed in another colour.
    /// </summary>
    public sealed class LetterBox : UserControl {
        private readonly Border frame = new Border();
        private readonly TextBlock text = new TextBlock();
        private LetterSlot letter;
        private bool isActive;
        /// <summary>
        /// Starts true, so the box is blank until a caller clears it. While the letter is hidden,
        /// UpdateBox never reads it.
        /// </summary>
        private bool isLetterHidden = true;

        public LetterBox() {
            this.text.FontSize = 36;
            this.text.HorizontalAlignment = HorizontalAlignment.Center;
            this.text.VerticalAlignment = VerticalAlignment.Center;
            this.frame.MinWidth = 40;
            this.frame.Height = 52;
            this.frame.Background = Brushes.White;
            // Only the bottom edge is drawn, 3 pixels thick, so the box reads as an underline
            // whose colour UpdateBox picks.
            this.frame.BorderThickness = new Thickness(0, 0, 0, 3);
            this.frame.Child = this.text;
            this.Content = this.frame;
            // Applies the starting state: the letter is hidden, so the text is empty, and the box
            // is inactive, so the line is SteelBlue.
            this.UpdateBox();
        }

        internal LetterSlot Letter {
            get { return this.letter; }
            set { this.letter = value; this.UpdateBox(); }
        }

        public bool IsActive {
            get { return this.isActive; }
            set { this.isActive = value; this.UpdateBox(); }
        }

        public bool IsLetterHidden {
            get { return this.isLetterHidden; }
            set { this.isLetterHidden = value; this.UpdateBox(); }
        }

        /// <summary>
        /// Sets both text and colour from the current fields on every call, so the setters may run
        /// in any order.
        /// </summary>
        private void UpdateBox() {
            this.text.Text = this.isLetterHidden ? "" : this.letter.Char;
            this.frame.BorderBrush = this.isActive ? Brushes.OrangeRed : Brushes.SteelBlue;
        }
    }
}
