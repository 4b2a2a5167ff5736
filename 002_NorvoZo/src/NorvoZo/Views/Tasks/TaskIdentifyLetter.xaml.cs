/*
 * Shows a random word that starts with the target letter, plus letter cards in random order, and
 * checks the child's pick against the target. LoadTask has to run first, because it sets the
 * target, resets the mistake count and turns input on. A click on the word queues its
 * pronunciation and plays it. A click on a letter records the result, then plays the letter's
 * sound and a right or wrong cue. Only a right pick hands this control to the player, so
 * OnPlaybackEnded raises the bubbling Completed event once that sound is over.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Core;

using App = NorvoZo.App;

namespace NorvoZo.Views.Tasks {
    /// <summary>
    /// UI task page. Shows a word and letter cards; the child picks the letter the word starts with.
    /// </summary>
    public sealed partial class TaskIdentifyLetter : UserControl, IActionHandler {
        /// <summary>
        /// The right answer, set by LoadTask; each pick is compared with it by UID.
        /// </summary>
        private Letter letter;
        /// <summary>
        /// Cleared on the right pick, so clicks on the word or on any letter card do nothing from
        /// then on.
        /// </summary>
        private Boolean isInputEnabled;

        public static readonly RoutedEvent CompletedEvent = EventManager.RegisterRoutedEvent(
            "Completed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskIdentifyLetter));
        public event RoutedEventHandler Completed {
            add { AddHandler(CompletedEvent, value); }
            remove { RemoveHandler(CompletedEvent, value); }
        }

        public Int32 MistakesCnt { get; private set; }

        /// <summary>Default .ctor</summary>
        public TaskIdentifyLetter() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the sound of the right pick ends: the task is completed.
        /// </summary>
        public void OnPlaybackEnded(Object value) {
            RaiseEvent(new RoutedEventArgs(CompletedEvent));
        }

        internal void LoadTask(Letter letter, Int32 choiceCount) {
            this.letter = letter;
            this.MistakesCnt = 0;
            this.isInputEnabled = true;
            // Next(Length) gives an index from 0 to Length - 1, so WordsStartWith must not be
            // empty.
            this.WordDisplay.Word = letter.WordsStartWith[RandomSource.Rnd.Next(letter.WordsStartWith.Length)];

            // The right letter and choiceCount - 1 others, in random order.
            List<Letter> choices = ContentState.GetRandomLetters(choiceCount - 1, letter, ContentState.BuildMode.Related);
            // The right letter goes in last; the loop below sets the order shown.
            choices.Add(letter);
            Thickness cardMargin = new Thickness(4, 0, 0, 0);
            this.ChoicePanel.Children.Clear();
            // Each pass takes a random remaining letter and removes it, so every letter gets
            // exactly one card. For example, with choiceCount 3 and two related letters returned,
            // three cards are made.
            while (choices.Count != 0) {
                Int32 index = RandomSource.Rnd.Next(choices.Count);
                NorvoZo.Controls.LetterCard card = new NorvoZo.Controls.LetterCard();
                card.Letter = new LetterSlot(choices[index]);
                card.AddHandler(NorvoZo.Controls.LetterCard.ClickEvent, new RoutedEventHandler(this.LetterCard_Click));
                choices.RemoveAt(index);
                // Only cards after the first get a left margin, so the gaps fall between cards.
                if (this.ChoicePanel.Children.Count != 0)
                    card.Margin = cardMargin;
                this.ChoicePanel.Children.Add(card);
            }
        }

        private void WordCard_Click(object sender, RoutedEventArgs e) {
            if (this.isInputEnabled) {
                // The word and its article are queued into the shared package, and the next line
                // plays them.
                this.WordDisplay.Word.Pronounce(Word.WordKind.WithArticle, false, App.CommonAudioSyncPackage);
                AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default);
            }
        }

        private void LetterCard_Click(object sender, RoutedEventArgs e) {
            if (!this.isInputEnabled)
                return;

            Letter chosen = ((NorvoZo.Controls.LetterCard)sender).Letter.Letter;
            // Results go to slot 0 of the current user's exercise results, while the find-letter
            // task uses slot 3.
            Boolean isCorrect = chosen.UID == this.letter.UID;
            ((UserProfile)AppState.Users.CurUser.Profile).ExcercisesResults[0].AddResult(isCorrect);

            App.CommonAudioSyncPackage.AddSound(chosen.SoundPath, false);
            App.CommonAudioSyncPackage.AddSound(App.GetSound(isCorrect ? App.SoundCue.Correct : App.SoundCue.Wrong), true);
            // Mistakes are counted only before the right pick, since that pick disables input.
            if (isCorrect)
                this.isInputEnabled = false;
            else
                ++this.MistakesCnt;

            // Only the right pick passes this task as handler; the task completes when its sound ends.
            AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, isCorrect ? this : null, null);
        }
    }
}
