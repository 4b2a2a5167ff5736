using System;
using System.Windows;
using System.Windows.Controls;
using Core;

using App = NorvoZo.App;

namespace NorvoZo.Views.Tasks {
    /// <summary>
    /// UI task page. Shows a word as letter cards; the child finds every card of the given letter.
    /// </summary>
    public sealed partial class TaskFindLetter : UserControl, IActionHandler {
        private Letter letter;
        /// <summary>
        /// Cards of the letter not found yet; the task completes when it reaches 0.
        /// </summary>
        private Int32 lettersLeft;
        private Boolean isInputEnabled;

        public static readonly RoutedEvent CompletedEvent = EventManager.RegisterRoutedEvent(
            "Completed", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TaskFindLetter));
        public event RoutedEventHandler Completed {
            add { AddHandler(CompletedEvent, value); }
            remove { RemoveHandler(CompletedEvent, value); }
        }

        public Int32 MistakesCnt { get; private set; }

        /// <summary>Default .ctor</summary>
        public TaskFindLetter() {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the sound of the last find ends: the task is completed.
        /// </summary>
        public void OnPlaybackEnded(Object value) {
            RaiseEvent(new RoutedEventArgs(CompletedEvent));
        }

        /// <summary>
        /// Level 0 shows the word in capitals, level 1 in small letters and level 2 with a capital
        /// first letter and small letters after it.
        /// </summary>
        internal void PrepareTask(Word word, Letter letter, Int32 level) {
            this.letter = letter;
            this.MistakesCnt = 0;
            this.lettersLeft = 0;
            this.isInputEnabled = true;

            Thickness cardMargin = new Thickness(2, 0, 0, 0);
            this.LetterPanel.Children.Clear();
            foreach (LetterSlot item in word.Letters) {
                if (item.Letter == null)
                    continue;
                LetterSlot slot = item;
                slot.IsUpperCase = level == 0 || (level == 2 && this.LetterPanel.Children.Count == 0);
                if (slot.Letter.UID == letter.UID)
                    ++this.lettersLeft;

                NorvoZo.Controls.LetterCard card = new NorvoZo.Controls.LetterCard();
                card.Letter = slot;
                card.AddHandler(NorvoZo.Controls.LetterCard.ClickEvent, new RoutedEventHandler(this.LetterCard_Click));
                if (this.LetterPanel.Children.Count != 0)
                    card.Margin = cardMargin;
                this.LetterPanel.Children.Add(card);
            }
        }

        private void LetterCard_Click(object sender, RoutedEventArgs e) {
            NorvoZo.Controls.LetterCard card = (NorvoZo.Controls.LetterCard)sender;
            // A card already found counts no more.
            if (!this.isInputEnabled || card.IsSelected)
                return;

            Letter chosen = card.Letter.Letter;
            Boolean isCorrect = chosen.UID == this.letter.UID;
            ((UserProfile)AppState.Users.CurUser.Profile).ExcercisesResults[3].AddResult(isCorrect);

            App.CommonAudioSyncPackage.AddSound(chosen.SoundPath, false);
            App.CommonAudioSyncPackage.AddSound(App.GetSound(isCorrect ? App.SoundCue.Correct : App.SoundCue.Wrong), true);
            if (isCorrect) {
                card.IsSelected = true;
                if (--this.lettersLeft == 0)
                    this.isInputEnabled = false;
            }
            else
                ++this.MistakesCnt;

            // Only the last find passes this task as handler; the task completes when its sound ends.
            AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, this.lettersLeft == 0 ? this : null, null);
        }
    }
}
