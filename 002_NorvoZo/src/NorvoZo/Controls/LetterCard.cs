/*
 * Shows one letter on a clickable square card. Releasing the left mouse button raises a bubbling
 * Click routed event. Each setter of Letter, IsSelected and IsLetterHidden redraws the face
 * through UpdateFace, which takes the text from the hidden flag and the background from the
 * selection.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Core;

namespace NorvoZo.Controls {
    /// <summary>
    /// A card with one letter on it. A selected card is highlighted; a hidden letter leaves the card
    /// blank until it is revealed.
    /// </summary>
    public sealed class LetterCard : UserControl {
        /// <summary>Occurs when the card is clicked.</summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(LetterCard));

        private readonly Border face = new Border();
        private readonly TextBlock text = new TextBlock();
        private LetterSlot letter;
        private bool isSelected;
        /// <summary>
        /// Unlike LetterBox, this starts false, so the card shows its letter unless a caller hides
        /// it.
        /// </summary>
        private bool isLetterHidden;

        public LetterCard() {
            this.text.FontSize = 36;
            this.text.HorizontalAlignment = HorizontalAlignment.Center;
            this.text.VerticalAlignment = VerticalAlignment.Center;
            // A fixed 56 by 56 square. Its border colour is set here once and never changes, while
            // UpdateFace changes only the background.
            this.face.Width = this.face.Height = 56;
            this.face.BorderBrush = Brushes.SteelBlue;
            this.face.BorderThickness = new Thickness(2);
            this.face.CornerRadius = new CornerRadius(6);
            this.face.Child = this.text;
            this.Content = this.face;
            this.UpdateFace();
        }

        internal LetterSlot Letter {
            get { return this.letter; }
            set { this.letter = value; this.UpdateFace(); }
        }

        public bool IsSelected {
            get { return this.isSelected; }
            set { this.isSelected = value; this.UpdateFace(); }
        }

        public bool IsLetterHidden {
            get { return this.isLetterHidden; }
            set { this.isLetterHidden = value; this.UpdateFace(); }
        }

        /// <summary>
        /// The custom add and remove go through the routed event system, so a parent element can
        /// also listen for Click as it bubbles up from the card.
        /// </summary>
        public event RoutedEventHandler Click {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// The base handler runs first. Click is then raised on every left button release over the
        /// card, with no check of where the press began.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
            base.OnMouseLeftButtonUp(e);
            this.RaiseEvent(new RoutedEventArgs(ClickEvent));
        }

        /// <summary>
        /// A hidden letter gives an empty string. A selected card turns Gold and any other card
        /// turns White.
        /// </summary>
        private void UpdateFace() {
            this.text.Text = this.isLetterHidden ? "" : this.letter.Char;
            this.face.Background = this.isSelected ? Brushes.Gold : Brushes.White;
        }
    }
}
