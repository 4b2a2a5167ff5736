/*
 * Runs a hangman round of WordsCount words with a shared score, clue allowance and a per-word
 * stroke drawing. InitGame picks the words and InitWord lays out letter boxes, resets letter cards
 * and hides every stroke. Each letter or clue click queues sounds in App.CommonAudioSyncPackage,
 * plays them with this page as handler and passes 0 or 1. OnPlaybackEnded then either re-enables
 * input or moves on. The game ends when all words are solved or one word's strokes are all shown:
 * a one-second delay reaches OnDelayElapsed, which stores the best score and shows the result
 * menu.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Core;
using NorvoZo.Controls;

namespace NorvoZo.Views {
	/// <summary>
	/// Логика взаимодействия для PageHangman.xaml
	/// </summary>
	public sealed partial class PageHangman : UserControl, IPage, IDelayedPage, IActionHandler {
		[SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
		public PageHangman() {
			InitializeComponent();

			EnabledBookmarks=MainWindow.BookmarkFlags.BackBookmark |
			                 MainWindow.BookmarkFlags.HelpBookmark |
			                 MainWindow.BookmarkFlags.ExitBookmark |
			                 MainWindow.BookmarkFlags.SettingsBookmark;

			// One LetterCard per alphabet letter is created once; games only reset their selection
			// state.
			foreach(Letter letter in ContentState.Letters) {
				LetterCard letterCard=new LetterCard();
				letterCard.Letter=new LetterSlot(letter);

				LetterGrid.Children.Add(letterCard);
			}

			// Each label keeps its prefix length so UpdateChanges can cut back to it and append
			// only the changing number.
			_ScoreLabel.Append((string)Application.Current.FindResource(EncodedResources.GetString(689)));
			_ScoreLabel.Append(' ');
			_ScoreLabelFixed=_ScoreLabel.Length;

			_TriesLabel.Append((string)Application.Current.FindResource(EncodedResources.GetString(1012)));
			_TriesLabel.Append(' ');
			_TriesLabelFixed=_TriesLabel.Length;

			_ClueLabel.Append((string)Application.Current.FindResource(EncodedResources.GetString(1051)));
			_ClueLabel.Append(' ');
			_ClueLabelFixed=_ClueLabel.Length;

			InitGame();
		}

		private static int CoinsDelta=5, WordTimeLimit=180;
		/// <summary>
		/// Bit flags combined with | and tested with &amp; in UpdateChanges to choose which labels
		/// to refresh.
		/// </summary>
		private static uint UpdateTries=1, UpdateScore=2, UpdateClues=4;

		#region IPage Members

		public PageState State {
			get { return _State; }
			set { _State=value; }
		}

		public MainWindow.BookmarkFlags EnabledBookmarks {
			get { return _EnabledBookmarks; }
			private set { _EnabledBookmarks=value; }
		}

		public bool AccessValidLicenseOnly {
			get { return true; }
		}

		public App.HelpContext HelpContextID {
			get { return App.HelpContext.Hangman; }
		}

		public void OnShown() {
			if(_PlayIntro) {
				_PlayIntro=false;

				AudioPlayer.Play(App.GetSound(App.SoundCue.HangmanIntro), AudioPlayer.PlaybackMode.Default);
			}
		}

		public bool IsEnableBookmark(MainWindow.BookmarkFlags aValue) {
			return true;
		}

		public bool OnDelayElapsed(object aValue) {
			UserProfile profile=(UserProfile)AppState.Users.CurUser.Profile;

			// Only a score above GetBestScore is passed to SetBestScore. Ties and lower scores are
			// not written.
			if(profile.GetBestScore()<_Coins)
				profile.SetBestScore(_Coins);

			App app=(App)Application.Current;

			StackPanel results=new StackPanel();
			
			Style style=(Style)Application.Current.FindResource(EncodedResources.GetString(363));

			TextBlock wordsText=new TextBlock();
				wordsText.Text=String.Format(EncodedResources.GetString(631),
				                                             (string)app.FindResource(EncodedResources.GetString(646)), _Word_Done);
				wordsText.Style=style; wordsText.HorizontalAlignment=HorizontalAlignment.Center;

			TextBlock coinsText=new TextBlock();
				coinsText.Text=String.Format(EncodedResources.GetString(631), (string)app.FindResource(EncodedResources.GetString(689)), _Coins);
				coinsText.Style=style; coinsText.HorizontalAlignment=HorizontalAlignment.Center;

			results.Children.Add(wordsText);
			results.Children.Add(coinsText);
			results.VerticalAlignment=VerticalAlignment.Center;
			results.HorizontalAlignment=HorizontalAlignment.Center;

			((MainWindow)Application.Current.MainWindow)
				.ShowExerciseMenu((string)app.FindResource(EncodedResources.GetString(716)), results, null,
				            new PageConfirmedCallback(ResultPage_PageConfirmed));
			
			return false;
		}

		public void OnPlaybackEnded(object aValue) {
			// 0 means the word is still open, so the next guess may be taken at once.
			if((int)aValue==0) {
				_AbleCheckWord=true; return;
			}

			// A single lost word ends the whole game, as does solving all WordsCount words.
			if(_Word_Done==WordsCount || _Hangman==StrokeCanvas.Children.Count) {
				DelayScheduler.Schedule(this, new TimeSpan(0, 0, 1), 0); return;
			}

			((Storyboard)FindResource(EncodedResources.GetString(745))).Begin();
		}

		#endregion

		#region UI event handlers

		//событие загрузки контрола
		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			((MainWindow)Application.Current.MainWindow).ActivatePage(this);
		}

		//начать новую игру
		private void InitGame() {
			SmileyShape.Opacity=0.0;

			// The chosen list must hold at least WordsCount words, since InitWord indexes it by
			// the solved count.
			_Words=ContentState.SelectWordsRandomly(WordsCount, null, ContentState.BuildMode.Random);
			_ClueCount=StartClues;
			_Word_Done=0;
			_Coins=0;

			UpdateChanges(UpdateScore | UpdateClues);
			InitWord();

			_AbleCheckWord=true;
		}

		//показать очередное слово
		private void InitWord() {
			// Counts distinct letters of the word; UpdateWordOpen multiplies the time bonus by it.
			_WordMatch=0;

			Word word=_Words[_Word_Done];

			Thickness spaceMargin=new Thickness(12, 0, 0, 0);
			Thickness letterMargin=new Thickness(4, 0, 0, 0);

			UIElementCollection boxes=WordPanel.Children;

			bool afterSpace=false;
			int index=0;
			int count=0;

			// Slots without a Letter are spaces: they get no box, but the next box gets the wider
			// 12 margin instead of 4.
			foreach(LetterSlot slot in word.Letters) {
				if(slot.Letter!=null) {
					LetterBox box;

					// Existing boxes are reused by position and only missing ones are added;
					// surplus ones are removed after the loop.
					if(boxes.Count>count)
						box=(LetterBox)boxes[count];
					else boxes.Add(box=new LetterBox());

					box.Letter=slot;

					if(index!=0)
						box.Margin=afterSpace ? spaceMargin : letterMargin;

					box.IsLetterHidden=true;
					box.IsActive=false;

					afterSpace=false;
					count++;

					//подсчитываем количество разных букв в слове
					if(!slot.Letter.IsInSelection) {
						slot.Letter.IsInSelection=true;
						_WordMatch++;
					}
				}
				else afterSpace=true;

				index++;
			}

			if(boxes.Count>count)
				boxes.RemoveRange(count, boxes.Count-count);

			// The marks are cleared again so the next word counts from a clean state.
			foreach(LetterBox box in boxes)
				box.Letter.Letter.IsInSelection=false;

			// Counts boxes, not distinct letters, because a guess reveals every box of that letter
			// at once.
			_LettersLeft=count;

			foreach(LetterCard card in LetterGrid.Children)
				if(card.IsSelected)
					card.IsSelected=false;

			foreach(UIElement stroke in StrokeCanvas.Children)
				stroke.Visibility=Visibility.Collapsed;

			_Hangman=0;

			UpdateChanges(UpdateTries);

			_WordStartTicks=DateTime.Now.Ticks;
		}

		//обновить надписи
		private void UpdateChanges(uint changes) {
			if((changes & UpdateTries)!=0) {
				_TriesLabel.Length=_TriesLabelFixed;
				// Tries left is total strokes minus strokes shown.
				_TriesLabel.Append(StrokeCanvas.Children.Count-_Hangman);
				WordLabel.Content=_TriesLabel.ToString();
			}

			if((changes & UpdateScore)!=0) {
				_ScoreLabel.Length=_ScoreLabelFixed;
				_ScoreLabel.Append(_Coins);
				ScoreLabel.Content=_ScoreLabel.ToString();
			}

			if((changes & UpdateClues)!=0) {
				// With no clues the button is hidden and the clue label is not updated; this
				// branch is checked last, so the early return skips nothing else.
				if(_ClueCount==0) {
					((UIElement)ClueButton).Visibility=Visibility.Hidden;
					return;
				}

				if(!((UIElement)ClueButton).IsVisible)
					((UIElement)ClueButton).Visibility=Visibility.Visible;

				_ClueLabel.Length=_ClueLabelFixed;
				_ClueLabel.Append(_ClueCount);
				_ClueLabel.Append('x');
				ClueButton.Title=_ClueLabel.ToString();
			}
		}

		//учесть открытые буквы слова
		private void UpdateWordOpen(int opened) {
			if((_LettersLeft-=opened)==0) {
				TimeSpan elapsed=new TimeSpan(DateTime.Now.Ticks-_WordStartTicks);

				// Bonus per distinct letter: solving in 60 seconds gives (180-60)/10 = 12, so 4
				// distinct letters earn 48; from 171 seconds on it is 0 or negative and nothing is
				// added.
				int bonus=(WordTimeLimit-(int)elapsed.TotalSeconds)/WordsCount;

				if(bonus>0)
					_Coins+=bonus*_WordMatch;

				// One clue is earned per solved word, capped at MaxClues.
				if((_ClueCount+=ClueBonus)>MaxClues)
					_ClueCount=MaxClues;

				UpdateChanges(UpdateScore | UpdateClues);

				SmileyShape.Fill=(DrawingBrush)Application.Current.FindResource(EncodedResources.GetString(772));
				((Storyboard)FindResource(EncodedResources.GetString(799))).Begin();

				// Pronunciation is only queued here; the caller plays the package, so it must call
				// this before AudioPlayer.Play.
				_Words[_Word_Done].Pronounce(Word.WordKind.Plain, true, App.CommonAudioSyncPackage);
				App.CommonAudioSyncPackage.AddSound(App.GetSound(App.SoundCue.Success), true);

				// Advancing after the score update lets the word index above still point to the
				// solved word.
				_Word_Done++;
			}
		}

        //событие выбора буквы
        private void LetterCard_Click(object sender, RoutedEventArgs e) {
			// _AbleCheckWord blocks input while a guess's sound or the word change runs. It is
			// cleared here and set again by OnPlaybackEnded(0), AnimShowWord_Completed or a new game.
			if(!_AbleCheckWord || State!=PageState.Running)
                return;

            LetterCard card=(LetterCard)e.Source;

            if(card.IsSelected)
                return;

            _AbleCheckWord=false;
            
			// Letters match by UID, so every box of the chosen letter is revealed by one click.
			Letter letter=card.Letter.Letter;
            
			//подсчитываем количество ненайденных букв в слове
			int letterCount=0;

            //открываем все буквы ответа на совпадения
            foreach(LetterBox letterBox in WordPanel.Children)
                if(letterBox.Letter.Letter.UID==letter.UID) {
                    letterBox.IsLetterHidden=false;
                    ++letterCount;
                }

			// The letter's sound is queued without the flag used for the result cue.
			App.CommonAudioSyncPackage.AddSound(letter.SoundPath, false);
			App.CommonAudioSyncPackage.AddSound(App.GetSound(letterCount!=0 ? App.SoundCue.Match : App.SoundCue.Mismatch), true);

            card.IsSelected=true;

            if(letterCount!=0) {
                // A hit earns CoinsDelta once per guess, however many boxes it opens.
                _Coins+=CoinsDelta;
				UpdateChanges(UpdateScore);
                UpdateWordOpen(letterCount);
            }
            else {
                // Strokes are shown in child order, _Hangman being the index of the next one.
                Path path=(Path)StrokeCanvas.Children[_Hangman];

                path.Visibility=Visibility.Visible;
                ((Storyboard)FindResource(EncodedResources.GetString(830))).Begin(path);

                if(++_Hangman==StrokeCanvas.Children.Count) {
					App.CommonAudioSyncPackage.AddSound(App.GetSound(App.SoundCue.Failure), true);
					App.CommonAudioSyncPackage.AddSound(App.GetSound(App.SoundCue.HangmanLost), true);

					_Words[_Word_Done].Pronounce(Word.WordKind.Plain, true, App.CommonAudioSyncPackage);

                    SmileyShape.Fill=(DrawingBrush)Application.Current.FindResource(EncodedResources.GetString(865));
                    ((Storyboard)FindResource(EncodedResources.GetString(799))).Begin();

                    // On a lost word all still hidden letters are revealed and marked active,
                    // setting them apart from guessed ones.
                    foreach(LetterBox letterBox in WordPanel.Children) {
                        if(letterBox.IsLetterHidden) {
                            letterBox.IsLetterHidden=false;
                            letterBox.IsActive=true;
                        }
                    }
                }

                UpdateChanges(UpdateTries);
            }

			// 1 is passed whenever the word ended either way, so OnPlaybackEnded moves on instead of
			// re-enabling input.
			bool wordFinished=letterCount!=0 ? _LettersLeft==0 : _Hangman==StrokeCanvas.Children.Count;

			AudioPlayer.Play(
				App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, this, wordFinished ? 1 : 0);
        }

        private void AnimShowSmiley_Completed(object sender, EventArgs e) {
            SmileyShape.Opacity=1.0;
        }

        private void AnimHideWord_Completed(object sender, EventArgs e) {
            SmileyShape.Opacity=0.0;
            InitWord();

            ((Storyboard)FindResource(EncodedResources.GetString(892))).Begin();
        }

        private void AnimShowWord_Completed(object sender, EventArgs e) {
            _AbleCheckWord=true;
        }

		//событие выбора подсказки
		private void BtnClue_Click(object sender, RoutedEventArgs e) {
			if(State!=PageState.Running || !_AbleCheckWord || _ClueCount==0)
				return;

			_AbleCheckWord=false;

			//подсчитываем количество ненайденных букв в слове
			int letterCount=0;

			//получаем необходимую букву
			Letter letter=null;

			foreach(LetterBox box in WordPanel.Children) {
				if(!box.IsLetterHidden)
					continue;

				// The first hidden box fixes the letter, and later boxes are opened only if they
				// share its UID, so one clue reveals every box of one letter.
				if(letter!=null && box.Letter.Letter.UID!=letter.UID)
					continue;

				box.IsLetterHidden=false;

				if(letterCount++==0)
					letter=box.Letter.Letter;
			}

			_ClueCount--;

			UpdateChanges(UpdateClues);

			// The matching letter card is marked selected so that letter can no longer be clicked.
			foreach(LetterCard card in LetterGrid.Children)
				if(card.Letter.Letter.UID==letter.UID) {
					card.IsSelected=true;

					break;
				}

			App.CommonAudioSyncPackage.AddSound(letter.SoundPath, false);
			// Clues open letters without adding CoinsDelta, though solving the word this way still
			// earns the time bonus.
			UpdateWordOpen(letterCount);
			AudioPlayer.Play(
				App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, this, _LettersLeft!=0 ? 0 : 1);
		}

		//когда пользователь подтвердил результат игры
		private void ResultPage_PageConfirmed(object aSender, ResultEventArgs aArgs) {
			if(aArgs.Result==0) {
				InitGame(); //тогда начинаем новую игру
				((MainWindow)Application.Current.MainWindow).PopPage();
			}
			else ((MainWindow)Application.Current.MainWindow).ReturnToRoot();
		}

		#endregion

		#region Fields

		const int WordsCount=10;		//количество слов для игры
		const int StartClues=5;			//начальное количество подсказок
		const int MaxClues=9;			//наибольшее количество подсказок
		const int ClueBonus=1;			//подсказок за отгаданное слово

		List<Word>        _Words;
        /// <summary>
        /// Index of the current word in _Words and also the number of words solved.
        /// </summary>
        int _Word_Done;
        int _Coins;
        int _WordMatch;
        /// <summary>
        /// Number of boxes of the current word still hidden; reaching 0 solves the word.
        /// </summary>
        int _LettersLeft;
		long _WordStartTicks;
		bool _AbleCheckWord;
        int _ScoreLabelFixed;
        /// <summary>
        /// Number of strokes shown for the current word.
        /// </summary>
        int _Hangman;
        int _TriesLabelFixed;
        int _ClueCount;
        int _ClueLabelFixed;

		PageState _State;
		MainWindow.BookmarkFlags _EnabledBookmarks;

		StringBuilder _ScoreLabel=new StringBuilder(20);
		StringBuilder _TriesLabel=new StringBuilder(20);

		private bool _PlayIntro=true;

		private StringBuilder _ClueLabel=new StringBuilder(20);
		#endregion
    }
}
