namespace Core {
    using System.Windows;

    using NorvoZo.Controls;


    /// <summary>
    /// Carries the chosen word's ID with Crossword.SelectActivityEvent.
    /// </summary>
    public sealed class WordRoutedEventArgs : RoutedEventArgs {
        public WordRoutedEventArgs(int wordID)
            : base(Crossword.SelectActivityEvent) {
            this.WordID = wordID;
        }

        public int WordID { get; private set; }
    }
}
