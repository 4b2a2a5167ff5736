/*
 * Runs a memory game in which letter cards must be paired with word cards that start with that
 * letter. PrepareGame deals the cards, reusing card controls across rounds, and links each letter
 * card to its word card through a CardPair stored in Tag. A click turns a card and schedules step
 * 0 of OnDelayElapsed. After the second card, the pair is scored and its audio plays. When the
 * audio ends, step 1 either hides a matched pair or turns both cards back, and step 2 then reopens
 * play. Selection, SelCards and CanTake carry the turn state through these callbacks, and
 * AnimHideCard_Completed ends the game once PairsTotal reaches zero.
 */
namespace NorvoZo.Views {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    using Core;
    using SKUtils;
    using NorvoZo;
    using NorvoZo.Controls;


    public sealed partial class PageMemory : UserControl, IPage, IDelayedPage, IActionHandler {
        /// <summary>
        /// The delay in milliseconds between turning a wrong pair back and accepting clicks again
        /// in step 2.
        /// </summary>
        private const int CTRejectDelay = 500;
        private const int CTShutterDelay = 500;

        /// <summary>
        /// A matched pair adds MagicCost to Score; a wrong pair adds AttemptCost only if a card in
        /// it, or the first card's partner, was opened before.
        /// </summary>
        private const int AttemptCost = -5;
        private const int MagicCost = 10;

        /// <summary>
        /// The turned cards of the current try; SelCards counts them from 0 to 2 and is also the
        /// next free index.
        /// </summary>
        private MemoryCard[] Selection = new MemoryCard[2];
        private int SelCards;

        /// <summary>
        /// IsPairMatched carries the verdict of step 0 into step 1. CanTake blocks Card_Click while
        /// a scheduled step or audio is pending.
        /// </summary>
        private bool IsPairMatched;
        private bool CanTake;

        private Storyboard CmdHideCard;

        private int Level;
        /// <summary>
        /// Counts cards still on the table, not pairs; a match removes two, and zero ends the game.
        /// </summary>
        private int PairsTotal;

        private int Score;
        private int TriedPairs;
        
        /// <summary>
        /// Card count per level, split evenly between letter and word cards. Each of the two grids
        /// is Columns x Rows, so level 0 holds 2x3 = 6 cards per grid, 12 in all, and level 2 holds
        /// 3x4 = 12 per grid, 24 in all.
        /// </summary>
        private static int[] PairsOnLevel = { 12, 18, 24 };
        private static int[] Columns = { 2, 3, 3 };
        private static int[] Rows = { 3, 3, 4 };
        


        #region IPage Members

        public PageState State { get; set; }

        public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }


        public bool AccessValidLicenseOnly => false;


        public App.HelpContext HelpContextID => App.HelpContext.TaskMemory;

        #endregion


        /// <summary>
        /// Needs one enabled letter per letter card, which is half the card count: 6 for level 0, 9
        /// for level 1 and 12 for level 2.
        /// </summary>
        public static bool HasEnoughLetters(int gameLevel) {
            int enabledCount = 0;
            foreach (Letter letter in ContentState.Letters)
                if (letter.IsEnabled) enabledCount++;
            return 2 * enabledCount >= PairsOnLevel[gameLevel];
        }



        public PageMemory(object level) {
            this.InitializeComponent();
            Level = (int)level;

            CmdHideCard = (Storyboard)this.FindResource("CmdHideCard");

            this.EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;

            PrepareGame();

        }




        #region IPage members


        public void OnShown() { }


        public bool IsEnableBookmark(MainWindow.BookmarkFlags aBM) => true;

        #endregion



        #region IActionHandler members

        /// <summary>
        /// Step 0 follows each click by 250 ms. After the first card, only its sound plays and
        /// clicks reopen. After the second, the pair matches only when one card is a word and the
        /// other card's letter UID equals the word's first-letter UID; two letters or two words
        /// never match.
        /// </summary>
        public bool OnDelayElapsed(object aData) {
            switch ((int)aData) {
                case 0: // Select card. Two times.
                    MemoryCard lTurnedOverCard = Selection[SelCards - 1];
                    CardPair lCD = (CardPair)lTurnedOverCard.Tag;
                    if (SelCards == 1) { // one card selected
                        PlayCardBackSound(lTurnedOverCard, true);
                        CanTake = true;
                    }
                    else { // two cards selected.
                        //
                        // Есть ли открытая карта со словом?
                        //
                        bool lIsWordSelected1 = Selection[0].CardContent is Word;
                        bool lIsWordSelected2 = Selection[1].CardContent is Word;
                        IsPairMatched = false;

                        if (lIsWordSelected1 != lIsWordSelected2) {
                            Word lW = (Word)Selection[lIsWordSelected1 ? 0 : 1].CardContent;
                            Letter lL = ((LetterSlot)Selection[lIsWordSelected1 ? 1 : 0].CardContent).Letter;
                            if (lW.Letters[0].Letter.UID == lL.UID)
                                IsPairMatched = true;
                        }
                        if (IsPairMatched) // first letter matches the sound
                            Score += MagicCost;
                        else {
                            CardPair lCD1 = (CardPair)Selection[0].Tag;
                            // Here lCD belongs to the second card. A wrong try costs points only
                            // if the first card, its partner or the second card was in an earlier
                            // wrong try, so a first wrong look at two unknown cards is free.
                            if (lCD1.IsKnown || (((CardPair)lCD1.OpositeCard.Tag).IsKnown || lCD.IsKnown)) // Одна из двух карт была уже открыта
                                Score += AttemptCost;
                            // запомним, что эти карты уже открывались
                            lCD1.IsKnown = lCD.IsKnown = true;
                        }

                        TriedPairs++;
                        GameTitle();

                        // The second card's audio is queued without playing, then the right or
                        // wrong cue is added and everything plays with tag 0. The end of that
                        // playback schedules step 1.
                        PlayCardBackSound(lTurnedOverCard, false);
                        App.CommonAudioSyncPackage.AddSound(App.GetSound(IsPairMatched ? App.SoundCue.Right : App.SoundCue.Wrong), true);
                        AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, this, 0);
                    }
                    break;

                case 1: // CmdTurnBack
                    if (IsPairMatched) {
                        // Both hide animations end in AnimHideCard_Completed, which counts
                        // SelCards down and collapses the cards after the second one.
                        PairsTotal -= 2;

                        CmdHideCard.Begin(Selection[0]);
                        CmdHideCard.Begin(Selection[1]);
                    }
                    else {
                        // The wrong pair is turned face down now, but clicks stay blocked until
                        // step 2 runs after CTRejectDelay.
                        Selection[0].IsTurned = Selection[1].IsTurned = false;
                        DelayScheduler.Schedule(this,
                            new TimeSpan(0, 0, 0, 0, CTRejectDelay),
                            2);
                    }
                    break;

                case 2: // Reject cards
                    SelCards = 0;
                    CanTake = true;
                    break;
            }
            return false;
        }


        public void OnPlaybackEnded(object aArgs) {
            if ((int)aArgs == 0) {
                DelayScheduler.Schedule(this,
                    new TimeSpan(0, 0, 1),
                    1);
            }
        }
        #endregion


        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }


        /// <summary>
        /// The pool starts with lPairs/2 letters. Drawing a letter makes a letter card and puts one
        /// of its WordsStartWith words into the pool; drawing a word makes a word card. Each letter
        /// is therefore drawn before its word, and the pool never runs empty inside the loop. Level
        /// 0, for example, draws six letters and six words over twelve draws.
        /// </summary>
        private void PrepareGame() {
            TriedPairs = Score = 0;
            GameTitle();

            int lPairs = PairsOnLevel[Level];
            int lRandomHalf = lPairs / 2;

            // Only enabled letters are used when there are enough of them; otherwise letters are
            // drawn from all letters.
            List<Letter> lLetters = ContentState.GetRandomLetters(lRandomHalf, null, HasEnoughLetters(Level) ? ContentState.BuildMode.Enabled : ContentState.BuildMode.Random);
            List<LexiconItem> lSelection = new List<LexiconItem>(lLetters);
            List<MemoryCard> lLetterCards = new List<MemoryCard>(lRandomHalf);
            List<MemoryCard> lWordCards = new List<MemoryCard>(lRandomHalf);

            leftGrid.Columns = rightGrid.Columns = Columns[Level];
            leftGrid.Rows = rightGrid.Rows = Rows[Level];

            for (int i = 0; i < lPairs; i++) {
                // Cards 0 to half-1 go in leftGrid and the rest in rightGrid, at position i %
                // half. Controls from an earlier round are reset and reused, so Card_Click is
                // attached to each control only once.
                UIElementCollection lP = i < lRandomHalf ? leftGrid.Children : rightGrid.Children;
                MemoryCard lMemCard;
                if (lP.Count > i % lRandomHalf) {  // Существует -> используем
                    lMemCard = (MemoryCard)((Viewbox)lP[i % lRandomHalf]).Child;
                    lMemCard.IsTurned = false;
                    lMemCard.Visibility = Visibility.Visible;
                }
                else {                           // Не существует -> создаем
                    lMemCard = new MemoryCard();
                    lMemCard.AddHandler(MemoryCard.ClickEvent, new RoutedEventHandler(Card_Click));
                    lP.Add(new Viewbox() { Child = lMemCard });
                }

                int index = RandomSource.Rnd.Next(lSelection.Count);
                LexiconItem item = lSelection[index];
                lSelection.RemoveAt(index);
                if (item is Letter) {  // Letter
                    Letter lt = (Letter)item;
                    Word lw = lt.WordsStartWith[RandomSource.Rnd.Next(lt.WordsStartWith.Length)];
                    lSelection.Add(lw);

                    // The letter card holds the word's first LetterSlot.
                    lMemCard.CardContent = lw.Letters[0];
                    lLetterCards.Add(lMemCard);
                }
                else {              // Word
                    lMemCard.CardContent = item;
                    lWordCards.Add(lMemCard);
                }
            }

            // Links each letter card and a word card whose first letter has the same UID, both
            // ways through CardPair. A linked word card leaves the list so that it is not linked
            // again.
            foreach (MemoryCard lL in lLetterCards)  // Find symmetric cards
            {
                Letter lt = ((LetterSlot)lL.CardContent).Letter;
                for (int i = 0; i < lWordCards.Count; i++)
                    if (((Word)lWordCards[i].CardContent).Letters[0].Letter.UID == lt.UID) {
                        lL.Tag = new CardPair(lWordCards[i]);
                        lWordCards[i].Tag = new CardPair(lL);
                        lWordCards.RemoveAt(i);
                    }
            }

            PairsTotal = lPairs;

            CanTake = true;
        }


        private void GameTitle() {
            attemptsLabel.Content = (string)Application.Current.FindResource("ERES_WORDCNT") + SKString.ParamAssignment + TriedPairs;
            scoreLabel.Content = (string)Application.Current.FindResource("ERES_RESULT") + SKString.ParamAssignment + Score;
        }


        // Turn up selected card.
        private void Card_Click(object sender, RoutedEventArgs e) {
            // Clicking an already turned card, such as the first card of the current try, only
            // replays its sound.
            if (State != PageState.Running || !CanTake)
                return;

            MemoryCard card = ((MemoryCard)sender);
            if (card.IsTurned) { // Already selected
                PlayCardBackSound(card, true);
                return;
            }

            card.IsTurned = true;
            // SelCards is 0 or 1 here, because CanTake stays false from the second card until the
            // try is resolved.
            Selection[SelCards++] = card;
            CanTake = false;

            DelayScheduler.Schedule(this,
                new TimeSpan(0, 0, 0, 0, 250),
                     0);
        }


        #region EventHandlers

        /// <summary>
        /// The code expects one call per card of a matched pair. The first call takes SelCards from
        /// 2 to 1 and returns; the second reaches 0 and removes both cards. At game end, the
        /// level's best score is stored only when it is beaten.
        /// </summary>
        private void AnimHideCard_Completed(object sender, EventArgs e) {
            if (--SelCards != 0) return;

            // Hide Cards
            MemoryCard[] toDelete = Selection;  // array of two cards to delete
            toDelete[0].Visibility = toDelete[1].Visibility = Visibility.Collapsed; // Скрываем карты по окончании анимации

            if (PairsTotal != 0) {
                CanTake = true;
                return;
            }

            // PageResult.
            UserProfile lCurKid = (UserProfile)AppState.Users.CurUser.Profile;
            if (lCurKid.GetMemoryBestScore(Level) < Score) // Update
                lCurKid.SetMemoryBestScore(Level, Score);

            App lApp = (App)Application.Current;
            // Создадим контрол.
            StackPanel lPanel = new StackPanel();
            Style lStyle = (Style)Application.Current.FindResource("StyleResultPageScore");

            TextBlock lLTB = new TextBlock();
            lLTB.Text = string.Format(SKString.FormatStringColon, (string)lApp.FindResource("ERES_WORDCNT"), TriedPairs.ToString());
            lLTB.Style = lStyle;
            lLTB.HorizontalAlignment = HorizontalAlignment.Center;
            TextBlock lRTB = new TextBlock();
            lRTB.Text = string.Format(SKString.FormatStringColon, (string)lApp.FindResource("ERES_RESULT"), Score.ToString());
            lRTB.Style = lStyle;
            lRTB.HorizontalAlignment = HorizontalAlignment.Center;
            lPanel.Children.Add(lLTB);
            lPanel.Children.Add(lRTB);
            lPanel.VerticalAlignment = VerticalAlignment.Center;
            lPanel.HorizontalAlignment = HorizontalAlignment.Center;
            // показываем контрол.
            ((MainWindow)Application.Current.MainWindow).ShowExerciseMenu(
                (string)lApp.FindResource("SKS_TERMINATED_PORTRAIT"),
                lPanel,
                App.GetSound(App.SoundCue.GameOver), new PageConfirmedCallback(ResultPage_PageConfirmed));
        }


        /// <summary>
        /// A letter card says its letter, the starts-word cue and its partner word from the
        /// CardPair; a word card says the word with its article. With aPlayAndTakeAnotherClick
        /// false, the sounds stay queued for the caller to extend and play.
        /// </summary>
        private void PlayCardBackSound(MemoryCard aCard, bool aPlayAndTakeAnotherClick) {
            // проигрываем звук
            if (aCard.CardContent is LetterSlot) {
                Letter lt = ((LetterSlot)aCard.CardContent).Letter;

                App.CommonAudioSyncPackage.AddSound(lt.SoundPath, false);
                App.CommonAudioSyncPackage.AddSound(App.GetSound(App.SoundCue.LetterStartsWord), true);

                ((Word)((CardPair)aCard.Tag).OpositeCard.CardContent).Pronounce(Word.WordKind.Plain, true, App.CommonAudioSyncPackage);
            }
            else {
                ((Word)aCard.CardContent).Pronounce(Word.WordKind.WithArticle, false, App.CommonAudioSyncPackage);
            }

            if (aPlayAndTakeAnotherClick)
                AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default);
        }


        // Invokes when the dialog accepted or rejected.
        private void ResultPage_PageConfirmed(object aSender, ResultEventArgs aArgs) {
            // Repeating re-deals the cards into the existing controls before the page returns.
            if (aArgs.Result == ConfirmedPageResult.ToRepeat) {
                PrepareGame();
                ((MainWindow)Application.Current.MainWindow).PopPage();
            }
            else
                ((MainWindow)Application.Current.MainWindow).ReturnToRoot();
        }

        #endregion


        /// <summary>
        /// Stored in a card's Tag. OpositeCard is the partner card, and IsKnown is set once the
        /// card has been part of a wrong try.
        /// </summary>
        private sealed class CardPair {
            private MemoryCard m_opositeCard;
            private bool m_isKnown;

            public CardPair(MemoryCard aOpositeCard) {
                this.OpositeCard = aOpositeCard;
            }
            public MemoryCard OpositeCard { get => m_opositeCard; private set => m_opositeCard = value; }
            public bool IsKnown { get => m_isKnown; set => m_isKnown = value; }
        }
    }

}
