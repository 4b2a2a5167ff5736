/*
 * Runs a timed crossword exercise whose found words are mirrored on a grid of memory cards. The
 * constructor sizes the card grid for the chosen layout and calls InitField, which builds the
 * board, binds one card to each word and starts a one-second tick scheduled with value 0.
 * OnDelayElapsed handles those ticks by refreshing the time label. When a confirmed selection
 * completes the last word, this page is passed as playback handler, so OnPlaybackEnded stops the
 * timer, records a better time and schedules value 1. That second delay shows the result menu, and
 * ResultPage_PageConfirmed either restarts the field or returns to the root.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using Core;
using NorvoZo.Controls;

namespace NorvoZo.Views {
	/// <summary>
	/// Логика взаимодействия для PageCrossword.xaml
	/// </summary>
	public sealed partial class PageCrossword : UserControl, IPage, IDelayedPage, IActionHandler {
		[SuppressMessage("Microsoft.Security", "CA2109:ReviewVisibleEventHandlers")]
		internal PageCrossword(int layoutID) {
			InitializeComponent();

			EnabledBookmarks=MainWindow.BookmarkFlags.BackBookmark |
			                 MainWindow.BookmarkFlags.HelpBookmark |
			                 MainWindow.BookmarkFlags.ExitBookmark |
			                 MainWindow.BookmarkFlags.SettingsBookmark;

			_LayoutID=layoutID;

			// Columns and rows come in pairs per layout: layout 1 reads indices 2 and 3, giving 3
			// by 4 = 12 slots for its 12 cards; layout 0 gives 3 by 3 = 9.
			CardGrid.Columns=_FieldSizes[layoutID*2 ];
			CardGrid.Rows   =_FieldSizes[layoutID*2+1];

			// Cards are created once for the layout's maximum; InitField later shows only as many
			// as the board produced words.
			for(int i=0; i<_Layouts[layoutID].CardCount; ++i)
				CardGrid.Children.Add(new MemoryCard());

			// The label prefix is built once, and its length is kept so UpdateTimer can cut the
			// builder back to it on every tick.
			_TimeLabel.Append((String)Application.Current.FindResource(EncodedResources.GetString(384))+
			                  EncodedResources.GetString(628));
			_TimeLabelFixed=_TimeLabel.Length;

			InitField();
		}

		#region IPage Members

		public PageState State {
			get { return _State; }
			set { _State=value; }
		}

		public MainWindow.BookmarkFlags EnabledBookmarks {
			get {
				return _EnabledBookmarks; 
			}
			private set { _EnabledBookmarks=value; }
		}

		public bool AccessValidLicenseOnly {
			get { return true; }
		}

		public App.HelpContext HelpContextID {
			get { return App.HelpContext.Crossword; }
		}

		public void OnShown() {
			if(_PlayIntro) {
				_PlayIntro=false;
				AudioPlayer.Play(App.GetSound(App.SoundCue.CrosswordIntro), AudioPlayer.PlaybackMode.Default);
			}
		}

		public bool IsEnableBookmark(MainWindow.BookmarkFlags aValue) {
			return true;
		}

		/// <summary>
		/// Reached only after the last word's audio, because the selection handler passes this page
		/// as handler just in that case.
		/// </summary>
		public void OnPlaybackEnded(Object aValue) {
			DelayScheduler.Cancel(_TimerID);

			UserProfile profile=(UserProfile)AppState.Users.CurUser.Profile;

			int bestPlayTime=profile.GetDotsConnectBestTime(_LayoutID);
			int playTime=GetPlayTime();

			// A stored value of 0 means no time recorded yet; otherwise a shorter time replaces
			// it, for example best 95 and current 80 stores 80.
			if(bestPlayTime==0 || bestPlayTime>playTime)
				profile.SetDotsConnectBestTime(_LayoutID, playTime);

			// Value 1 makes the next OnDelayElapsed show the result menu instead of ticking the
			// clock.
			DelayScheduler.Schedule(this, TimeSpan.FromSeconds(1), 1);
		}
		
		public bool OnDelayElapsed(object aValue) {
			// Value 0 is the per-second tick scheduled by InitField; it only refreshes the label
			// and returns true, while the result branch below returns false.
			if((int)aValue==0) {
				UpdateTimer();

				return true;
			}

			App app=(App)Application.Current;
			int playTime=GetPlayTime();

			TextBlock time=new TextBlock {
				                                  Style=(Style)Application.Current.
					                                               FindResource(EncodedResources.GetString(363)),
				                                  VerticalAlignment=VerticalAlignment.Center,
				                                  HorizontalAlignment=HorizontalAlignment.Center
			                                  };
			time.Text=(string)app.FindResource(EncodedResources.GetString(384));

			// Below one hour minutes and seconds are shown, e.g. 125 gives 2 and 5; otherwise 3725
			// gives 1 hour, 2 minutes, 5 seconds.
			if(playTime<3600) //секунды
				time.Text+=String.Format(EncodedResources.GetString(409), playTime/60, playTime%60);
			else //часы, минуты, секунды
				time.Text+=String.Format(EncodedResources.GetString(438), playTime/3600, playTime%3600/60, 
				                       playTime%3600%60);

			((MainWindow)Application.Current.MainWindow)
				.ShowExerciseMenu((string)app.FindResource(EncodedResources.GetString(475)), time, App.GetSound(App.SoundCue.Success),
				           new PageConfirmedCallback(ResultPage_PageConfirmed));

			return false;
		}

		#endregion

		#region UI event handlers

		//событие загрузки контрола
		private void UserControl_Loaded(object sender, RoutedEventArgs e) {
			((MainWindow)Application.Current.MainWindow).ActivatePage(this);
		}

		//событие подтверждения выбора слова
		private void Crossword_SelectionConfirmed(object aSender, WordRoutedEventArgs aArgs) {
			// A negative WordID marks a selection that matched no word, which only plays the
			// mismatch sound.
			if(aArgs.WordID>=0) {
				((MemoryCard)CardGrid.Children[aArgs.WordID]).IsTurned=false;
				CrosswordBoard.Words[aArgs.WordID].Word.Pronounce(Word.WordKind.Plain, false, App.CommonAudioSyncPackage);

				App.CommonAudioSyncPackage.AddSound(App.GetSound(App.SoundCue.Match), true);
				// The page becomes the playback handler only once every word is found, so
				// completion logic runs after the final sounds finish.
				IActionHandler handler=CrosswordBoard.FoundWordsCount==CrosswordBoard.Words.Count ? this : null;
				AudioPlayer.Play(
					App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, handler, null);
			}
			else AudioPlayer.Play(
				 App.GetSound(App.SoundCue.Mismatch), AudioPlayer.PlaybackMode.Default);
		}

		//событие нажатия карточки слова
		private void WordCard_Click(object sender, RoutedEventArgs e) {
			MemoryCard card=(MemoryCard)e.Source;

			// Only cards whose IsTurned is true pronounce their word; a found word sets it false,
			// so its card stops responding.
			if(card.IsTurned) {
				((Word)card.CardContent)
					.Pronounce(Word.WordKind.Plain, false, App.CommonAudioSyncPackage);
				AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default);
			}
		}

		#endregion

		//обновить время
		private void UpdateTimer() {
			int playTime=GetPlayTime();

			// Truncating to the fixed prefix lets the builder be reused without reallocating;
			// minutes keep growing past 59 here.
			_TimeLabel.Length=_TimeLabelFixed;
			_TimeLabel.AppendFormat(EncodedResources.GetString(504), playTime/60, playTime%60);

			TimeLabel.Content=_TimeLabel.ToString();
		}

		private int GetPlayTime() {
			// Elapsed wall-clock time since _StartTime, truncated to whole seconds.
			return (int)new TimeSpan(DateTime.Now.Ticks-_StartTime.Ticks).TotalSeconds;
		}

		//инициализировать поле
		private void InitField() {
			GridSetup setup=_Layouts[_LayoutID];

			// Rebuilding the board replaces Words, so the card bindings below must be redone after
			// every Build.
			CrosswordBoard.Build(setup.Columns,  setup.Rows,  setup.CardCount, setup.Kind);

			List<PuzzleWord> words=CrosswordBoard.Words;

			int i;
			for(i=0; i<words.Count; ++i) {
				MemoryCard card=(MemoryCard)CardGrid.Children[i];
				card.CardContent=words[i].Word;
				// Every bound card is reset to its turned state so a restarted game starts from
				// the same look.
				card.Turn(true, false);
				card.Visibility=Visibility.Visible;
			}

			// Cards beyond the number of built words stay in the grid but are collapsed, keeping
			// child indices aligned with word indices.
			while(i<_Layouts[_LayoutID].CardCount)
				CardGrid.Children[i++].Visibility=Visibility.Collapsed;

			_StartTime=DateTime.Now;

			UpdateTimer();

			// The returned id is kept so OnPlaybackEnded can cancel this tick when the game is
			// won.
			_TimerID=DelayScheduler.Schedule(this, TimeSpan.FromSeconds(1), 0);
		}

		//когда пользователь подтвердил результат игры
		private void ResultPage_PageConfirmed(object aSender, ResultEventArgs aArgs) {
			// Result 0 starts a fresh field before popping the result page; any other result
			// leaves to the root.
			if(aArgs.Result==0) {
				InitField(); //тогда начинаем новую игру
				((MainWindow)Application.Current.MainWindow).PopPage();
			}
			else ((MainWindow)Application.Current.MainWindow).ReturnToRoot();
		}

		#region Fields

		const string TimeFormat="{0:d2}:{1:d2}";

		int _LayoutID;						//планировка игры
		int _TimeLabelFixed;				//фиксированное время
		DateTime _StartTime;
		uint _TimerID;						//идентификатор таймера

		StringBuilder _TimeLabel=new StringBuilder(20);

		private PageState _State;
		private MainWindow.BookmarkFlags _EnabledBookmarks;

		//параметры доски раскладки
		private struct GridSetup {
			public int Columns, Rows;
			public Crossword.CellKind Kind;
			public int CardCount;
			public GridSetup(int columns, int rows, Crossword.CellKind kind, int cardCount) {
				this=new GridSetup();
				Columns=columns; Rows=rows; Kind=kind;
				CardCount=cardCount;
			}
		}

		/// <summary>
		/// Each entry gives board columns, rows, cell kind and card count; its index is the
		/// layoutID passed to the constructor.
		/// </summary>
		GridSetup[] _Layouts={ new GridSetup(9, 9, Crossword.CellKind.Normal, 9), new GridSetup(12, 12, Crossword.CellKind.Normal, 12), new GridSetup(13, 13, Crossword.CellKind.Extended, 12) };
		int[] _FieldSizes={ 3, 3,    3, 4,     3, 4 };

		private bool _PlayIntro=true;

		#endregion
    }
}
