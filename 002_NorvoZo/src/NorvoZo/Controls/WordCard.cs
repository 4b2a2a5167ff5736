/*
 * Shows the picture of a word on a fixed 120 by 120 white card with a rounded SteelBlue frame. It
 * raises a bubbling Click routed event on a left button release. Setting Word loads the image at
 * once; the card keeps no other state.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Core;

namespace NorvoZo.Controls {
    /// <summary>
    /// A card with the picture of one word. A word whose picture file is missing leaves the card
    /// empty.
    /// </summary>
    public sealed class WordCard : UserControl {
        /// <summary>Occurs when the card is clicked.</summary>
        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            "Click", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(WordCard));

        /// <summary>
        /// The only element that changes after construction. The frame is built once in the
        /// constructor and is not kept in a field.
        /// </summary>
        private readonly Image picture = new Image();
        private Word word;

        public WordCard() {
            Border frame = new Border();
            frame.Width = frame.Height = 120;
            frame.Margin = new Thickness(4);
            frame.Padding = new Thickness(4);
            frame.Background = Brushes.White;
            frame.BorderBrush = Brushes.SteelBlue;
            frame.BorderThickness = new Thickness(2);
            frame.CornerRadius = new CornerRadius(6);
            frame.Child = this.picture;
            this.Content = frame;
        }

        internal Word Word {
            get { return this.word; }
            set {
                this.word = value;
                string path = value == null ? null : value.ImagePath;
                // A null word, a null path or a file that does not exist all clear the picture.
                // GetFullPath turns a relative path into the absolute one the Uri constructor
                // needs.
                this.picture.Source = path != null && File.Exists(path) ? new BitmapImage(new Uri(Path.GetFullPath(path))) : null;
            }
        }

        public event RoutedEventHandler Click {
            add { this.AddHandler(ClickEvent, value); }
            remove { this.RemoveHandler(ClickEvent, value); }
        }

        /// <summary>
        /// Raised on each left button release over the card, after the base handler has run.
        /// </summary>
        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
            base.OnMouseLeftButtonUp(e);
            this.RaiseEvent(new RoutedEventArgs(ClickEvent));
        }
    }
}
