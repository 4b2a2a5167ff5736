/*
 * Runs a sorting exercise. The given letters appear in sorted order as hidden cards in one row,
 * and in random order as visible cards in another, and the user must click the random cards in
 * sorted order. LoadLetters builds both rows and resets the counters. LetterCard_Click checks the
 * clicked card against the next hidden slot, records the outcome in the user's profile, reveals
 * the slot on a match and plays feedback audio. After a match, input stays off until
 * OnPlaybackEnded either turns it back on or, once every slot is revealed, sets IsCompleted, which
 * raises the bubbling Completed event.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Linq;
using System.Windows.Documents;
using System.Windows.Media.Effects;
using Core;

using App = NorvoZo.App;
using MainWindow = NorvoZo.MainWindow;

namespace NorvoZo.Views.Tasks {
    /// <summary>
    /// UI task page. Allows to select letter cards by order.
    /// </summary>
    public sealed partial class TaskSortLetters : UserControl, ITask, IActionHandler {
        #region Data

        // Card tags
        private const Int32 TAG_NOTHING = 0;
        /// <summary>
        /// Sorted-row cards carry TAG_NOTHING; shuffled cards carry null until matched and then
        /// TAG_MATCHED. This is how LetterCard_Click tells the two rows apart.
        /// </summary>
        private const Int32 TAG_MATCHED = 1;

        // Current progress
        private Int32 letterCount;
        /// <summary>
        /// Index of the next hidden slot in sortedPanel.
        /// </summary>
        private Int32 matchedLetters;

        // States
        private Boolean isInputEnabled;

        /// <summary>
        /// The matched shuffled card that animHideCard is fading; AnimHideCard_Completed hides it.
        /// </summary>
        private NorvoZo.Controls.LetterCard animSrcCard;
        private Storyboard animHideCard;
        #endregion

        #region Dependency Properties

        /// <summary>
        /// Read-only dependency property that only this class can set through the key. WPF calls
        /// the changed callback only when the value actually changes, so LoadLetters resetting it
        /// to false lets the next round raise Completed again.
        /// </summary>
        private static readonly DependencyPropertyKey IsCompletedPropertyKey = DependencyProperty.RegisterReadOnly("IsCompleted", typeof(Boolean), typeof(TaskSortLetters), new PropertyMetadata(false, OnIsCompletedChanged));
        public static readonly DependencyProperty IsCompletedProperty = IsCompletedPropertyKey.DependencyProperty;

        public Boolean IsCompleted {
            get { return (Boolean)GetValue(IsCompletedProperty); }
            private set { SetValue(IsCompletedPropertyKey, value); }
        }

        private static void OnIsCompletedChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
            // Only a change to true raises Completed; resetting to false raises nothing.
            if ((Boolean)e.NewValue)
                {
                TaskSortLetters ctrl = (TaskSortLetters)d;

                // Send CompletedEvent
                ctrl.RaiseEvent(new RoutedEventArgs(CompletedEvent));
            }
        }

        /// <summary>
        /// Bubbles, so any ancestor element can handle the task's completion.
        /// </summary>
        public static readonly RoutedEvent CompletedEvent = EventManager.RegisterRoutedEvent(
            "Completed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskSortLetters));
        public event RoutedEventHandler Completed {
            add { AddHandler(CompletedEvent, value); }
            remove { RemoveHandler(CompletedEvent, value); }
        }


        /// <summary>
        /// Number of mismatched clicks since the last LoadLetters.
        /// </summary>
        public Int32 MistakesCnt { get; private set; }

        #endregion

        #region Constructors

        /// <summary>Default .ctor</summary>
        public TaskSortLetters() {
            InitializeComponent();

            // Fetched once and reused for every matched card.
            this.animHideCard = (Storyboard)FindResource("animHideCard");
        }

        #endregion

        #region ITask implementation

        public void Activate() { }
        /// <summary>
        /// LetterCard_Click passes this page as the playback handler only for a match. Here, once
        /// every slot is revealed the task completes and input stays off; otherwise input is turned
        /// back on.
        /// </summary>
        public void OnPlaybackEnded(Object value) {
            if (this.matchedLetters == this.letterCount) {
                this.IsCompleted = true;
                return;
            }

            this.isInputEnabled = true;
        }
        /// <summary>
        /// Each topic must be a Letter, or the cast below throws.
        /// </summary>
        public void LoadLetters(IComparable[] topics) {
            this.IsCompleted = false;

            this.MistakesCnt = 0;

            this.isInputEnabled = true;

            // With no topics both counters are 0, so the first OnPlaybackEnded completes the task
            // at once.
            this.letterCount = topics.Length;
            this.matchedLetters = 0;

            {
                // Fill letters array
                List<LetterSlot> letters = new List<LetterSlot>(topics.Length);

                foreach (IComparable topic in topics) {
                    Letter letter = (Letter)topic;

                    letters.Add(new LetterSlot(letter));
                }

                // Sort letters
                letters.Sort(new LetterComparer());

                // Create hidden cards
                Thickness cardMargin = new Thickness(4, 0, 0, 0);

                // Example: topics C, A and B give a sorted row of hidden A, B, C, so the first
                // correct click must be the shuffled card with A's UID.
                this.sortedPanel.Children.Clear();
                foreach (LetterSlot letter in letters) {
                    NorvoZo.Controls.LetterCard card = new NorvoZo.Controls.LetterCard();
                    {
                        card.Letter = letter;
                        card.AddHandler(NorvoZo.Controls.LetterCard.ClickEvent, new RoutedEventHandler(this.LetterCard_Click));
                        card.IsLetterHidden = true;
                        // A TAG_NOTHING card in the sorted row ignores clicks while hidden and
                        // only plays its sound once revealed.
                        card.Tag = TAG_NOTHING;

                        // Set move
                        if (this.sortedPanel.Children.Count != 0)
                            card.Margin = cardMargin;
                    }

                    this.sortedPanel.Children.Add(card);
                }

                // Create rnd cards
                this.shufflePanel.Children.Clear();
                {
                    // Drains the sorted list by removing a random index on each pass, so each
                    // LetterSlot appears exactly once in the shuffled row. Both rows share the
                    // same LetterSlot objects.
                    while (letters.Count != 0) {
                        Int32 indexRnd = RandomSource.Rnd.Next(letters.Count);
                        NorvoZo.Controls.LetterCard card = new NorvoZo.Controls.LetterCard();
                        {
                            card.Letter = letters[indexRnd];
                            card.AddHandler(NorvoZo.Controls.LetterCard.ClickEvent, new RoutedEventHandler(this.LetterCard_Click));
                            // A null tag marks a shuffled card that hasn't been matched yet.
                            card.Tag = null;

                            letters.RemoveAt(indexRnd);

                            // Set move
                            if (this.shufflePanel.Children.Count != 0)
                                card.Margin = cardMargin;
                        }

                        this.shufflePanel.Children.Add(card);
                    }
                }
            }
        }

        #endregion

        #region Event handlers

        private void LetterCard_Click(object sender, RoutedEventArgs e) {
            // Input is off after a match until OnPlaybackEnded runs.
            if (!this.isInputEnabled)
                return;

            NorvoZo.Controls.LetterCard card = (NorvoZo.Controls.LetterCard)sender;
            LetterSlot cardData = card.Letter;
            Letter cardLetter = cardData.Letter;

            // Validate card state
            if (card.Tag != null) {
                // Skip matched state - card can't match again
                if ((Int32)card.Tag == TAG_MATCHED)
                    return;

                // Skip hidden cards
                if (card.IsLetterHidden)
                    return;
            }

            // Update current state
            if (card.Tag != null) {
                // Only a revealed sorted-row card gets here. It plays its own sound and is never
                // checked for a match.
                if ((Int32)card.Tag == TAG_NOTHING) {
                    // Play sound at this point
                    AudioPlayer.Play(cardLetter.SoundPath, AudioPlayer.PlaybackMode.Default);

                    // Revealed card in the sorted row only plays its sound
                    return;
                }
            }

            // Compares by UID against the slot at index matchedLetters, which is the next letter
            // in sorted order.
            Boolean matched = ((NorvoZo.Controls.LetterCard)this.sortedPanel.Children[this.matchedLetters]).Letter.Letter.UID == cardLetter.UID;

            ((UserProfile)AppState.Users.CurUser.Profile).ExcercisesResults[5].AddResult(matched);

            // Each shuffled-card click has just been recorded as a hit or miss in the profile's
            // exercise results at index 5.
            if (matched) {
                // Show current point
                ((NorvoZo.Controls.LetterCard)this.sortedPanel.Children[this.matchedLetters++]).IsLetterHidden = false;

                // The post-increment above revealed the expected slot and advanced the index. The
                // clicked card now starts fading out and is tagged so that later clicks on it are
                // ignored.
                this.animSrcCard = card;
                this.animHideCard.Begin(this.animSrcCard);

                // Mark card as matched
                card.Tag = TAG_MATCHED;

                // Input stays off so that no second card can be clicked while the feedback plays.
                this.isInputEnabled = false;
            } else {
                // A wrong click leaves input on and the card in place, so the user can try again
                // at once.
                ++this.MistakesCnt;
            }


            // give matched/mismatched feedback
            {
                // Play sound
                App.CommonAudioSyncPackage.AddSound(cardLetter.SoundPath, false);

                // Play feedback
                App.CommonAudioSyncPackage.AddSound(App.GetSound(matched ? App.SoundCue.ResultWellcome : App.SoundCue.ResultTryMore), true);

                // The letter sound is queued before the well-done or try-again cue. Only a match
                // passes this page as the handler.
                AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, matched ? (IActionHandler)this : null, null);
            }
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps the card's space in the shuffled row, so the
        /// remaining cards don't shift.
        /// </summary>
        private void AnimHideCard_Completed(object sender, EventArgs e) {
            // Hide card
            animSrcCard.Visibility = Visibility.Hidden;
        }

        #endregion

        #region Other members

        /// <summary>
        /// Orders letter slots by their letters
        /// </summary>
        private sealed class LetterComparer : IComparer<LetterSlot> {
            /// <summary>
            /// Delegates to Letter.CompareTo, so the sorted row follows whatever order Letter
            /// defines.
            /// </summary>
            public int Compare(LetterSlot left, LetterSlot right) {
                return left.Letter.CompareTo(right.Letter);
            }
        }

        #endregion

    }
}
