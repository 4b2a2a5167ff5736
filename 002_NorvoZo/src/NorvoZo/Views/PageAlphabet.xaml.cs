/*
 * Shows one card per alphabet letter and, in a word panel, up to six words that start with the
 * selected letter, with a second page of words reachable through the info bookmark. A letter click
 * or an info bookmark press sets State to Animating and starts the hide storyboard.
 * AnimHideWords_Completed then refills the word cards through UpdateWords and starts the show
 * storyboard, and AnimShowWords_Completed sets State back to Running. UpdateWords also adds or
 * removes the info bookmark and notifies the main window when the bookmark set changes. The
 * selected card, the page index and the slide flag are shared by these handlers and must be set
 * before the hide animation starts.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media.Animation;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Core;

using App = NorvoZo.App;
using MainWindow = NorvoZo.MainWindow;

namespace NorvoZo.Views {
    /// <summary>
    /// UI page to display all alphabet letters and words starts with this letter
    /// </summary>
    public sealed partial class PageAlphabet : UserControl, IPage, INotifyPropertyChanged
    {
        #region Data

        /// <summary>
        /// Number of word card slots filled per page; page 0 reads words from index 0 and page 1
        /// from index 6.
        /// </summary>
        private const int CARDS_PER_PAGE = 6;

        /// <summary>
        /// Backing field of EnabledBookmarks; it holds Back, Help and Exit, and gains InfoBookmark
        /// only while the selected letter has more than six words.
        /// </summary>
        private MainWindow.BookmarkFlags enabledBookmarks;
        /// <summary>
        /// Current page of words to be displayed
        /// </summary>
        private int wordPage;
        /// <summary>
        /// Next displayed words should be swipe using slideleft animation (like right arrow has pressed)
        /// </summary>
        private bool slideLeft;
        // Animations
        private Storyboard animHideWords;
        private Storyboard animShowWords;
        /// <summary>
        /// The letter card currently marked IsSelected. UpdateWords reads its letter, so it is set
        /// in the constructor before the first word update.
        /// </summary>
        private Controls.LetterCard selectedCard;

        /// <summary>
        /// While Animating, LetterCard_Click and WordCard_Click return without doing anything; only
        /// Running accepts card clicks.
        /// </summary>
        private PageState state;

        #endregion


        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the named property only if a handler is attached.
        /// </summary>
        private void NotifyChanged(string propertyName) {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Properties

        public PageState State { get { return state; } set { state = value; } }
        public MainWindow.BookmarkFlags EnabledBookmarks {
            get { return enabledBookmarks; }
            // Notifies only when the flag set actually differs, so assigning the same value again
            // raises nothing.
            private set {
                if (enabledBookmarks != value) {
                    enabledBookmarks = value;
                    NotifyChanged("EnabledBookmarks");
                }
            }
        }
        public bool AccessValidLicenseOnly { get { return true; } }
        public App.HelpContext HelpContextID { get { return App.HelpContext.Alphabet; } }
        #endregion



        #region Constructors

        /// <summary>Default .ctor</summary>
        public PageAlphabet() {
            InitializeComponent();

            animHideWords = (Storyboard)FindResource("animHideWords");
            animShowWords = (Storyboard)FindResource("animShowWords");


            // Default buttons; UpdateWords adds or removes InfoBookmark per letter.
            EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;

            // Create letter cards
            Controls.LetterCard card;
            // Creates one card per letter in ContentState.Letters order, each routing its Click to
            // LetterCard_Click.
            foreach (Letter letter in ContentState.Letters) {
                card = new Controls.LetterCard();
                {
                    card.Letter = new LetterSlot(letter);
                    card.AddHandler(Controls.LetterCard.ClickEvent, new RoutedEventHandler(this.LetterCard_Click));
                }
                this.letterPanel.Children.Add(card);
            }

            // Make first letter card to be selected
            {
                // Expects at least one letter. The first card is selected and its words are shown
                // directly, with no animation.
                Controls.LetterCard card2 = (Controls.LetterCard)this.letterPanel.Children[0];

                card2.IsSelected = true;
                this.selectedCard = card2;

                this.UpdateWords();
            }
        }

        #endregion

        #region Methods - IPage

        public void OnShown() { }
        /// <summary>
        /// Returns true for every tag. Only InfoBookmark has a side effect: it flips the word page
        /// and animates the word panel out.
        /// </summary>
        public bool IsEnableBookmark(MainWindow.BookmarkFlags tag) {
            switch (tag) {
                case MainWindow.BookmarkFlags.InfoBookmark:
                    // Blocks card clicks until AnimShowWords_Completed restores Running.
                    this.State = PageState.Animating;
                    ++this.wordPage;
                    // Masking with 1 alternates the page between 0 and 1: from 0 the increment
                    // gives 1, and from 1 it gives 2, which the mask turns into 0.
                    this.wordPage = this.wordPage & 1;
                    // Tells AnimHideWords_Completed to keep the new page and to bring wordPanel,
                    // not wordsGrid, back in.
                    this.slideLeft = true;
                    this.animHideWords.Begin(this.wordPanel);
                    break;
            }
            return true;
        }

        #endregion

        #region Event handlers

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }

        private void LetterCard_Click(object sender, RoutedEventArgs e) {
            if (this.State != PageState.Running) return;

            Controls.LetterCard card = (Controls.LetterCard)sender;
            // The letter sound plays on every accepted click, including one on the already
            // selected card, which changes nothing else.
            AudioPlayer.Play(card.Letter.Letter.SoundPath, AudioPlayer.PlaybackMode.Default);

            if (card.IsSelected)
                return;

            // Selection moves before the animation starts, so UpdateWords, which runs when the
            // hide completes, reads the new letter.
            this.selectedCard.IsSelected = false;
            this.selectedCard = card;
            this.selectedCard.IsSelected = true;

            this.State = PageState.Animating;
            // A letter change hides the whole words grid, while a page flip hides only wordPanel.
            this.animHideWords.Begin(this.wordsGrid);
        }

        private void WordCard_Click(object sender, RoutedEventArgs e) {
            if (this.State != PageState.Running) return;

            Controls.WordCard card = (Controls.WordCard)sender;

            // Fills the shared sync package with the word spoken with its article, then plays that
            // package.
            card.Word.Pronounce(Word.WordKind.WithArticle, false, App.CommonAudioSyncPackage);
            AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default);
        }

        private void AnimHideWords_Completed(object sender, EventArgs e) {
            // A letter change always starts on the first page; a page flip keeps the wordPage
            // value set in IsEnableBookmark.
            if (!this.slideLeft)
                this.wordPage = 0;

            this.UpdateWords();

            // The show animation targets the element that was hidden: wordsGrid after a letter
            // change, wordPanel after a page flip. Clearing slideLeft makes the next hide count as
            // a letter change unless the bookmark sets it again.
            if (!this.slideLeft) {
                this.animShowWords.Begin(this.wordsGrid);
            } else {
                this.slideLeft = false;
                this.animShowWords.Begin(this.wordPanel);
            }
        }

        private void AnimShowWords_Completed(object sender, EventArgs e) {
            // Turns card input back on once the words are visible again.
            this.State = PageState.Running;
        }

        #endregion

        #region Other methods

        /// <summary>
        /// Expects wordPanel to hold at least six WordCard children, indexed 0 to 5.
        /// </summary>
        private void UpdateWords() {
            LetterSlot letter = this.selectedCard.Letter;
            Word[] words = letter.Letter.WordsStartWith;

            // Shows the upper and lower case forms separated by four spaces.
            this.letterLabel.Content = String.Format("{0}    {1}", letter.CharAsUpperCase, letter.CharAsLowerCase);

            Int32 firstIndex = this.wordPage == 0 ? 0 : CARDS_PER_PAGE;
            // Example: with 9 words on page 1, firstIndex is 6 and cardsCount is 3, so cards 0 to
            // 2 show words 6 to 8 and cards 3 to 5 are collapsed. With 14 words on page 0, the
            // count is clamped to 6.
            Int32 cardsCount = words.Length - firstIndex;

            if (cardsCount > CARDS_PER_PAGE)
                cardsCount = CARDS_PER_PAGE;

            // Display words for letter
            for (Int32 i = 0; i < cardsCount; ++i) {
                Controls.WordCard card = (Controls.WordCard)this.wordPanel.Children[i];

                card.Word = words[firstIndex++];
                this.wordPanel.Children[i].Visibility = Visibility.Visible;
            }
            // Hide other word cards
            for (Int32 i = cardsCount; i < CARDS_PER_PAGE; ++i) {
                // Collapsed cards take no layout space, so a short page shrinks the panel.
                this.wordPanel.Children[i].Visibility = Visibility.Collapsed;
            }


            // Update buttons
            Boolean bmkChanges = false;

            // The info bookmark, which flips pages, is offered only when the words don't fit on
            // one page.
            if (words.Length > CARDS_PER_PAGE) {
                if ((this.EnabledBookmarks & MainWindow.BookmarkFlags.InfoBookmark) != MainWindow.BookmarkFlags.InfoBookmark) {
                    this.EnabledBookmarks |= MainWindow.BookmarkFlags.InfoBookmark;
                    bmkChanges = true;
                }
            } else if ((this.EnabledBookmarks & MainWindow.BookmarkFlags.InfoBookmark) == MainWindow.BookmarkFlags.InfoBookmark) {
                this.EnabledBookmarks &= ~MainWindow.BookmarkFlags.InfoBookmark;
                bmkChanges = true;
            }

            // UpdateBookmarks is called only when InfoBookmark was actually added or removed.
            if (bmkChanges) {
                ((MainWindow)Application.Current.MainWindow).UpdateBookmarks();
            }

            // Update title
            this.NotifyChanged("Title");
        }

        #endregion

    }
}
