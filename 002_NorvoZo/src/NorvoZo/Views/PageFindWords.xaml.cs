/*
 * Runs a word-finding exercise. A run draws a list of random letters, and for each letter
 * NewCardSet fills six choice cards, two or three of which (fewer if the letter has fewer words)
 * start with that letter. A right click plays the word and a cue with this page as playback
 * handler, so OnPlaybackEnded then moves the card into the found panel through animations.
 * FCountOfRunAnimations counts those animations: when the last one finishes, clicks are
 * re-enabled, or, once every right word is found, a one-second delay is scheduled. OnDelayElapsed
 * then either hides and shows the letter, loading the next set, or after the last letter opens the
 * rating page with a score built from FStars.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NorvoZo.Controls;
using Core;

namespace NorvoZo.Views
{
	public partial class PageFindWords: UserControl, IPage, IDelayedPage, IActionHandler, System.ComponentModel.INotifyPropertyChanged
	{
		#region === Class members ===
		/// <summary>
		/// Number of letters requested for one run; the run ends when FCountIndex reaches
		/// FLetters.Count.
		/// </summary>
		private const int PageItemsCount = 8;
		/// <summary>
		/// Choice cards filled per letter; wrong words fill what the right ones leave, e.g. 3 right
		/// words leave 3 related wrong ones.
		/// </summary>
		private const int PageResultBank = 6;
		private const int Stage1 = 3;
		private const int Stage2 = 2;

		List<Letter> FLetters;
		/// <summary>
		/// Index of the current letter; -1 right after CreateTaskSequence marks that its sound has
		/// not been played yet.
		/// </summary>
		int FCountIndex;
		double FStars;
		/// <summary>
		/// Last rightly clicked choice card, animated out by OnPlaybackEnded and hidden when that
		/// animation completes.
		/// </summary>
		private WordCard FCard;
		/// <summary>
		/// Wrong clicks for the current letter, reset by NewCardSet and used to pick the smiley and
		/// the stars.
		/// </summary>
		private int FRepeatIfError4PlacedWord;

		private int FRightWordsWereOffered;
		/// <summary>
		/// Starts at 3 so the first NewCardSet collapses the first three found-card slots.
		/// </summary>
		private int FFoundWordesCount = 3;
		/// <summary>
		/// False from a right click until its animations finish, so a second card can't start
		/// overlapping playback.
		/// </summary>
		private bool AcceptClicks;
		private Storyboard AnimHideLetter, AnimShowLetter, AnimHideWord, AnimShowWord, AnimShowSmiley;
		/// <summary>
		/// Storyboards started and not yet completed; CountAnimCompleted acts only when it drops
		/// back to zero.
		/// </summary>
		private int FCountOfRunAnimations;

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		private void RaisePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}
		#endregion

		public PageFindWords()
		{
			InitializeComponent();
			AnimShowLetter = (Storyboard)this.FindResource(EncodedResources.GetString(6067));
			AnimHideLetter = (Storyboard)this.FindResource(EncodedResources.GetString(6036));

			AnimShowWord = (Storyboard)this.FindResource(EncodedResources.GetString(892));
			AnimHideWord = (Storyboard)this.FindResource(EncodedResources.GetString(745));

			AnimShowSmiley = (Storyboard)this.FindResource(EncodedResources.GetString(799));

			EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;

			// Fills the first card set before the page is shown; its sound waits for OnShown.
			CreateTaskSequence();
		}

		#region === IPage Members ===
		public PageState State { get; set; }
		public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }
		public bool AccessValidLicenseOnly { get { return (true); } }
		public App.HelpContext HelpContextID { get { return (App.HelpContext.CFindWords); } }

		public void OnShown()
		{
			// Only the first showing after CreateTaskSequence plays the sound; later calls in the
			// same run see an index of 0 or more.
			if (FCountIndex < 0) {
				FCountIndex = 0;
				PlayWordSound();
			}
		}

		public bool IsEnableBookmark(MainWindow.BookmarkFlags aFlag) { return (true); }
		#endregion

		#region === IDelayedPage and IActionHandler members ===
		public bool OnDelayElapsed(object aValue)
		{
			// When the pre-incremented index reaches the count the run is over; the score is stars
			// per letter as a percent, e.g. 6 stars over 8 letters gives 600 / 8 = 75.
			if (++FCountIndex == FLetters.Count) {
				((MainWindow)Application.Current.MainWindow).ShowRatingExercise((string)Application.Current.FindResource(EncodedResources.GetString(5876)), (int)((FStars * 100) / FLetters.Count), new PageConfirmedCallback(this.ResultPage_PageConfirmed));
			} else {
				this.State = PageState.Animating;
				// The hide animation's completion loads the next card set and starts the show
				// animation.
				AnimHideLetter.Begin();
			}

			return (false);
		}
		public void OnPlaybackEnded(object aValue)
		{
			// WordCard_Click passes this page as handler, with tag 0, only for a right match.
			if ((int)aValue == 0) {
				// The counter is raised before each Begin so it can't reach zero while this
				// letter's animations are still being started.
				this.FCountOfRunAnimations++;
				AnimHideWord.Begin(this.FCard);
				// The click already raised the found count, so the Nth found word goes into slot
				// N-1.
				WordCard lWordCardPlaned = (WordCard)foundCardsPanel.Children[this.FFoundWordesCount - 1];
				lWordCardPlaned.Word = this.FCard.Word;
				lWordCardPlaned.Visibility = Visibility.Visible;
				this.FCountOfRunAnimations++;
				AnimShowWord.Begin(lWordCardPlaned);

				if (this.FFoundWordesCount == this.FRightWordsWereOffered) {
					// No errors picks smiley 1 and a full star; one error gives smiley 2 and
					// 1/(1*2) = 0.5; two errors smiley 2 and 0.25; more errors smiley 3 and no
					// star.
					smileyRectangle.Fill = (DrawingBrush)Application.Current.FindResource(EncodedResources.GetString(5905) + (this.FRepeatIfError4PlacedWord == 0 ? 1 : (this.FRepeatIfError4PlacedWord <= Stage2 ? 2 : 3)));
					if (FRepeatIfError4PlacedWord <= Stage2)
						FStars += (this.FRepeatIfError4PlacedWord == 0 ? 1 : 1 / ((double)this.FRepeatIfError4PlacedWord * 2));

					this.FCountOfRunAnimations++;
					AnimShowSmiley.Begin();
				}
			}
		}
		#endregion

		private void UserControl_Loaded(object sender, RoutedEventArgs e) { ((MainWindow)Application.Current.MainWindow).ActivatePage(this); }

		#region === Own Members ===
		private void CreateTaskSequence()
		{
			FStars = 0;
			// Must be 0 here because NewCardSet indexes FLetters with it. It is set to -1 afterwards
			// for OnShown.
			FCountIndex = 0;
			// CreateTaskSequence runs again from ResultPage_PageConfirmed, so a repeated run gets
			// new letters and zero stars.
			FLetters = ContentState.GetRandomLetters(PageItemsCount, null, ContentState.BuildMode.Random);

			this.NewCardSet(false);
			FCountIndex = -1;
			AcceptClicks = true;
		}

		private void NewCardSet(bool aPlaySound)
		{
			int lPos;

			Letter lCurLetter = FLetters[FCountIndex];
			FRepeatIfError4PlacedWord = 0;

			this.questionLabel.Content = String.Format(EncodedResources.GetString(5930), FCountIndex + 1);
			this.statsLabel.Content = String.Format(EncodedResources.GetString(631), lCurLetter.GetText(true, 0), lCurLetter.GetText(false, 0));

			// Uses the previous letter's found count before it is reset to clear exactly the slots
			// that were filled.
			for (lPos = 0; lPos < this.FFoundWordesCount; lPos++) this.foundCardsPanel.Children[lPos].Visibility = Visibility.Collapsed;
            this.FFoundWordesCount = this.FRightWordsWereOffered = 0;

			// Next(2) + 2 gives 2 or 3, capped by the letter's start words, so a letter with one
			// such word gets one.
			int lRightWordsCount = RandomSource.Rnd.Next(2) + 2;
			if (lRightWordsCount > lCurLetter.WordsStartWith.Length) {
				lRightWordsCount = lCurLetter.WordsStartWith.Length;
			}

			List<Word> lWordList = ContentState.SelectWordsRandomly(PageResultBank - lRightWordsCount, lCurLetter, ContentState.BuildMode.Related);
			List<Word> lRightWords = new List<Word>(lCurLetter.WordsStartWith);
			// Each right word is removed once drawn, so none appears twice among the choices.
			while (this.FRightWordsWereOffered != lRightWordsCount) {
				lPos = RandomSource.Rnd.Next(lRightWords.Count);
				// Next(Count + 1) can insert at any place, the first card included.
				lWordList.Insert(RandomSource.Rnd.Next(lWordList.Count + 1), lRightWords[lPos]);
				lRightWords.RemoveAt(lPos);
				this.FRightWordsWereOffered++;
			}

			for (lPos = 0; lPos < PageResultBank; lPos++) {
				WordCard lPanel = (WordCard)choicesPanel.Children[lPos];
				lPanel.Word = lWordList[lPos];
				choicesPanel.Children[lPos].Visibility = Visibility.Visible;
			}

			if (aPlaySound) {
				PlayWordSound();
			}
		}

		private void PlayWordSound()
		{
			App.CommonAudioSyncPackage.AddSound(App.GetSound(App.SoundCue.WordDefinition), false);
			App.CommonAudioSyncPackage.AddSound(FLetters[FCountIndex].SoundPath, true);

			AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default);
		}

		#region === Events ===
		private void WordCard_Click(object sender, RoutedEventArgs e)
		{
			if (this.State != PageState.Running || !AcceptClicks) {
				return;
			}

			WordCard lPressedCard = (WordCard)(e.Source);
			Word lWord = lPressedCard.Word;
			// A card is right when its word's first letter has the same UID as the current letter.
			bool lMatched = lWord.Letters[0].Letter.UID == FLetters[FCountIndex].UID;

			if (lMatched) {
				this.FCard = lPressedCard;
				this.FFoundWordesCount++;
			} else {
				this.FRepeatIfError4PlacedWord++;
			}

			((UserProfile)AppState.Users.CurUser.Profile).ExcercisesResults[2].AddResult(lMatched);

			lWord.Pronounce(Word.WordKind.WithArticle, false, App.CommonAudioSyncPackage);
			App.CommonAudioSyncPackage.AddSound(App.GetSound(lMatched ? App.SoundCue.RightPlaced : App.SoundCue.WrongPlaced), true);

			AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, lMatched ? this : null, 0);
			if (lMatched) {
				// A wrong click leaves clicks enabled so the child can try again at once.
				AcceptClicks = false;
			}
		}

		private void FoundWordCard_Click(object sender, RoutedEventArgs e)
		{
			if (this.State != PageState.Running || !AcceptClicks) {
				return;
			}

			WordCard lPressedCard = (WordCard)sender;
			// Found cards only replay their word and change no counters or score.
			lPressedCard.Word.Pronounce(Word.WordKind.WithArticle, false, App.CommonAudioSyncPackage);
			AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default);
		}

		private void AnimHideLetter_Completed(object sender, EventArgs e)
		{
			RaisePropertyChanged(EncodedResources.GetString(3464));
			// Clears the previous letter's smiley before the next set appears.
			this.smileyRectangle.Opacity = 0;

			NewCardSet(true);

			AnimShowLetter.Begin();
		}

		private void AnimShowLetter_Completed(object sender, EventArgs e)
		{
			this.letterPanel.Opacity = this.answerGrid.Opacity = 1;
			this.State = PageState.Running;
			AcceptClicks = true;
		}

		private void AnimHideWord_Completed(object sender, EventArgs e)
		{
			// Hidden rather than Collapsed keeps the card's space, so the remaining choice cards
			// don't move.
			FCard.Visibility = Visibility.Hidden;
			CountAnimCompleted();
		}
		private void AnimShowWord_Completed(object sender, EventArgs e) { CountAnimCompleted(); }
		private void AnimShowSmiley_Completed(object sender, EventArgs e) { this.smileyRectangle.Opacity = 1; CountAnimCompleted(); }
		private void CountAnimCompleted()
		{
			if (--this.FCountOfRunAnimations == 0) {
				if (this.FFoundWordesCount == this.FRightWordsWereOffered) {
					// After one second OnDelayElapsed advances to the next letter or ends the run.
					DelayScheduler.Schedule(this, new TimeSpan(0, 0, 1), 0);
				} else {
					// Not every right word is found yet, so the child keeps choosing on the same
					// set.
					AcceptClicks = true;
				}
			}
		}

		private void ResultPage_PageConfirmed(object aSender, ResultEventArgs aArgs)
		{
			// Result 0 restarts with a fresh letter sequence and pops the rating page; any other
			// result returns to the root page.
			if (aArgs.Result == 0) {
				CreateTaskSequence();
				this.smileyRectangle.Opacity = 0;
				((MainWindow)Application.Current.MainWindow).PopPage();
			} else {
				((MainWindow)Application.Current.MainWindow).ReturnToRoot();
			}
		}
	#endregion
		#endregion
	}
}
