namespace Core {
    using System.Windows;

    using NorvoZo.Controls;


    /// <summary>
    /// Carries the chosen word's ID with Crossword.SelectionConfirmedEvent.
    /// </summary>
    public sealed class WordRoutedEventArgs : RoutedEventArgs {
        public WordRoutedEventArgs(int wordID)
            : base(Crossword.SelectionConfirmedEvent) {
            this.WordID = wordID;
        }

        public int WordID { get; private set; }
    }
}
