/*
 * Draws a card lying face down or face up, and builds its face anew from CardContent each time it
 * turns up. A Word gives an Image of its picture file, a LetterSlot gives one large letter, and
 * anything else gives an empty TextBlock. Turn is the one place that sets the side, the background
 * and the child. CardContent reapplies the current side without animation, while IsTurned
 * animates. Clicks raise a bubbling Click routed event.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using Core;

namespace NorvoZo.Controls {
    /// <summary>
    /// A card that lies face down or face up. Face up it shows its content: the picture of a Word or
    /// the letter of a LetterSlot.
    /// </summary>
    public sealed class MemoryCard : UserControl {
        /// <summary>Occurs when the card is clicked.</summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MemoryCard));

        private readonly Border face = new Border();
        /// <summary>
        /// Horizontal scale of the face, animated from 0 to 1 so the card seems to open out from
        /// its middle line.
        /// </summary>
        private readonly ScaleTransform flip = new ScaleTransform();
        private object cardContent;
        private bool isTurned;

        public MemoryCard() {
            this.face.Width = this.face.Height = 120;
            this.face.Margin = new Thickness(4);
            this.face.Padding = new Thickness(4);
            this.face.BorderBrush = Brushes.SteelBlue;
            this.face.BorderThickness = new Thickness(2);
            this.face.CornerRadius = new CornerRadius(6);
            // With the origin at 0.5,0.5, the ScaleX animation grows about the vertical centre
            // line instead of the left edge.
            this.face.RenderTransformOrigin = new Point(0.5, 0.5);
            this.face.RenderTransform = this.flip;
            this.Content = this.face;
            // Starts face down without animation. cardContent is still null here, and no face is
            // built because the child is set to null.
            this.Turn(false, false);
        }

        public object CardContent {
            get { return this.cardContent; }
            // Reapplies the current side without animation, so a card that is face up shows the
            // new content at once.
            set { this.cardContent = value; this.Turn(this.isTurned, false); }
        }

        /// <summary>True while the card lies face up.</summary>
        public bool IsTurned {
            get { return this.isTurned; }
            // Goes through Turn with animation, so setting the same value again still replays the
            // flip.
            set { this.Turn(value, true); }
        }

        public event RoutedEventHandler Click {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Lays the card face up (turned) or face down, flipping it over when animated.
        /// </summary>
        public void Turn(bool turned, bool animated) {
            this.isTurned = turned;
            this.face.Background = turned ? Brushes.White : Brushes.SteelBlue;
            // Face down removes the child. The face is therefore built again, and a Word's picture
            // loaded again, each time the card turns up.
            this.face.Child = turned ? CreateFace(this.cardContent) : null;
            // Null removes any running ScaleX animation, so ScaleX returns at once to its base
            // value of 1. The animation runs from 0 to 1 over 0.25 seconds whether the card turns
            // up or down.
            this.flip.BeginAnimation(ScaleTransform.ScaleXProperty,
                animated ? new DoubleAnimation(0, 1, TimeSpan.FromSeconds(0.25)) : null);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
            base.OnMouseLeftButtonUp(e);
            this.RaiseEvent(new RoutedEventArgs(ClickEvent));
        }

        private static UIElement CreateFace(object content) {
            Word word = content as Word;
            if (word != null) {
                string path = word.ImagePath;
                // A missing file gives an Image with no source, so the face stays blank. The path
                // is made absolute because the Uri constructor needs an absolute path.
                return new Image { Source = File.Exists(path) ? new BitmapImage(new Uri(Path.GetFullPath(path))) : null };
            }
            TextBlock text = new TextBlock();
            text.FontSize = 64;
            text.HorizontalAlignment = HorizontalAlignment.Center;
            text.VerticalAlignment = VerticalAlignment.Center;
            // Any other content, including null, leaves the text null and so leaves the face
            // empty.
            text.Text = content is LetterSlot ? ((LetterSlot)content).Char : null;
            return text;
        }
    }
}
