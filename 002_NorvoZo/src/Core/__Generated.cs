namespace Core {

    public class AssemblyInfoAttribute : System.Attribute { public AssemblyInfoAttribute(string str) { } }

	internal sealed partial class AppState {
		private static ContentState content;
		public AppState() {
			Content = new ContentState();
			Users = new UserCollection(typeof(UserProfile));
			Users.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(Users_PropertyChanged);
			if (Users.Users.Count == 0) {
				Users.AddUser((IUser)new UserProfile());
			}
			Users.CurUser = Users.Users[0];
			if (((UserProfile)Users.CurUser.Profile).GetSessionCount() == 0) {
				NorvoZo.MainWindow.FirstPage = NorvoZo.MainWindow.PageKind.Settings;
			}
		}
		public static ContentState Content {
			get {
				return content;
			}
			private set {
				content = value;
			}
		}
		public static UserCollection Users {
			get {
				return users;
			}
			private set {
				users = value;
			}
		}
	}

	internal sealed partial class EmbeddedAssemblyLoader {
		private static readonly System.Reflection.Assembly embeddedAssembly;
		static EmbeddedAssemblyLoader() {
			if (embeddedAssembly == null) {
				System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
				string resourceName = GetResourceName(assembly);
				foreach (string name in assembly.GetManifestResourceNames()) {
					if (resourceName == name) {
						System.IO.Stream stream = assembly.GetManifestResourceStream(resourceName);
						byte[] data = StreamCache.ReadAll(stream);
						embeddedAssembly = System.Reflection.Assembly.Load(data);
						break;
					}
				}
			}
		}
	}

	internal sealed class ResourceCache {
		// disable warning 414 about private, unused field
		#pragma warning disable 414
		private static readonly System.Collections.Hashtable resources = new System.Collections.Hashtable();
		#pragma warning restore 414
		// disable warning 414 about private, unused field
		#pragma warning disable 414
		private static readonly System.Collections.Hashtable streams = new System.Collections.Hashtable();
		#pragma warning restore 414
	}
}
namespace NorvoZo.Views.Tasks {

	[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
	public sealed class TaskFillInLetter : System.Windows.Controls.UserControl, Core.ITask, Core.IActionHandler, System.Windows.Markup.IComponentConnector {
		private const int MaxHiddenLetters = 5;
		private const int ChoiceCountFew = 5;
		private const int ChoiceCountMany = 5;
		private Core.TaskMode taskMode;
		private System.Collections.Generic.List<NorvoZo.Controls.LetterBox> letterBoxes;
		private int currentLetter;
		private bool isInputEnabled;
		internal NorvoZo.Controls.WordCard WordDisplay;
		internal System.Windows.Controls.StackPanel LetterRowPanel;
		internal System.Windows.Controls.StackPanel ChoicePanel;
		private bool _contentLoaded;
		private int mistakesCount;
		public TaskFillInLetter() {
			this.InitializeComponent();
			this.letterBoxes = new System.Collections.Generic.List<NorvoZo.Controls.LetterBox>();
		}
		private static readonly System.Windows.DependencyPropertyKey IsCompletedPropertyKey = System.Windows.DependencyProperty.RegisterReadOnly(global::Core.EncodedResources.GetString(131), typeof(bool), typeof(NorvoZo.Views.Tasks.TaskFillInLetter), new System.Windows.PropertyMetadata(((bool)(false)), new System.Windows.PropertyChangedCallback(OnIsCompletedChanged)));
		public static readonly System.Windows.DependencyProperty IsCompletedProperty = IsCompletedPropertyKey.DependencyProperty;
		public static readonly System.Windows.RoutedEvent CompletedEvent = System.Windows.EventManager.RegisterRoutedEvent(global::Core.EncodedResources.GetString(154), System.Windows.RoutingStrategy.Bubble, typeof(System.Windows.RoutedEventHandler), typeof(NorvoZo.Views.Tasks.TaskFillInLetter));
		public bool IsCompleted {
			get {
				return ((bool)(this.GetValue(NorvoZo.Views.Tasks.TaskFillInLetter.IsCompletedProperty)));
			}
			private set {
				this.SetValue(NorvoZo.Views.Tasks.TaskFillInLetter.IsCompletedPropertyKey, value);
			}
		}
		private static void OnIsCompletedChanged(System.Windows.DependencyObject d, System.Windows.DependencyPropertyChangedEventArgs e) {
			if ((bool)e.NewValue) {
				NorvoZo.Views.Tasks.TaskFillInLetter task = ((NorvoZo.Views.Tasks.TaskFillInLetter)(d));
				task.RaiseEvent(new System.Windows.RoutedEventArgs(CompletedEvent));
			}
		}
		public event System.Windows.RoutedEventHandler Completed {
			add {
				this.AddHandler(CompletedEvent, value);
			}
			remove {
				this.RemoveHandler(CompletedEvent, value);
			}
		}
		public int MistakesCnt {
			get {
				return this.mistakesCount;
			}
			private set {
				this.mistakesCount = value;
			}
		}
		public void Activate() {
			if (this.letterBoxes.Count != 0) {
				this.letterBoxes[0].IsActive = true;
			}
			this.isInputEnabled = true;
		}
		public void OnPlaybackEnded(object value) {
			this.letterBoxes[this.currentLetter - 1].IsActive = false;
			if (this.currentLetter == this.letterBoxes.Count) {
				this.IsCompleted = true;
				return;
			}
			this.letterBoxes[this.currentLetter].IsActive = true;
			this.isInputEnabled = true;
		}
		internal void LoadTask(Core.TaskMode mode, Core.Word word, Core.Letter letter) {
			this.IsCompleted = false;
			this.MistakesCnt = 0;
			this.taskMode = mode;
			this.letterBoxes.Clear();
			this.currentLetter = 0;
			this.WordDisplay.Word = word;
			System.Windows.Thickness wideMargin = new System.Windows.Thickness(12, 0, 0, 0);
			System.Windows.Thickness narrowMargin = new System.Windows.Thickness(2, 0, 0, 0);
			bool wideGap = false;
			System.Collections.Generic.List<Core.LetterSlot> choices = new System.Collections.Generic.List<Core.LetterSlot>(5);
			this.LetterRowPanel.Children.Clear();
			Core.Article article = word.DefaultArticle;
			if (article != null) {
				System.Windows.Controls.TextBlock articleText = new System.Windows.Controls.TextBlock();
				articleText.Text = article.ToString();
				this.LetterRowPanel.Children.Add(articleText);
				wideGap = true;
			}
			if (mode == Core.TaskMode.FirstLetter || mode == Core.TaskMode.GivenLetter) {
				Core.LetterSlot slot;
				if (mode == Core.TaskMode.FirstLetter) {
					NorvoZo.Controls.LetterBox firstBox = new NorvoZo.Controls.LetterBox();
					firstBox.Letter = slot = word.Letters[0];
					if (wideGap) {
						firstBox.Margin = wideMargin;
					}
					this.LetterRowPanel.Children.Add(firstBox);
					this.letterBoxes.Add(firstBox);
					System.Windows.Controls.TextBlock restText = new System.Windows.Controls.TextBlock();
					restText.Text = word.TextWithoutFirstLetter;
					restText.Margin = narrowMargin;
					this.LetterRowPanel.Children.Add(restText);
				}
				else {
					string text = word.Text;
					int[] positions = word.GetLetterPositions(letter);
					int position = positions[global::Core.RandomSource.Rnd.Next(positions.Length)];
					if (position != 0) {
						System.Windows.Controls.TextBlock prefixText = new System.Windows.Controls.TextBlock();
						prefixText.Text = text.Substring(0, position);
						if (wideGap) {
							prefixText.Margin = wideMargin;
						}
						this.LetterRowPanel.Children.Add(prefixText);
					}
					NorvoZo.Controls.LetterBox box = new NorvoZo.Controls.LetterBox();
					box.Letter = slot = word.Letters[position];
					if (this.LetterRowPanel.Children.Count != 0) {
						box.Margin = wideGap ? wideMargin : narrowMargin;
					}
					this.LetterRowPanel.Children.Add(box);
					this.letterBoxes.Add(box);
					text = text.Substring(position + slot.Char.Length);
					if (text.Length != 0) {
						System.Windows.Controls.TextBlock suffixText = new System.Windows.Controls.TextBlock();
						suffixText.Text = text;
						suffixText.Margin = narrowMargin;
						this.LetterRowPanel.Children.Add(suffixText);
					}
				}
				System.Collections.Generic.List<Core.Letter> others = global::Core.ContentState.GetRandomLetters(4, slot.Letter, global::Core.ContentState.BuildMode.Related);
				for (int i = 0; i < 4; i++) {
					choices.Add(new Core.LetterSlot(others[i]));
				}
				choices.Add(slot);
			}
			else {
				System.Text.StringBuilder pending = new System.Text.StringBuilder(word.Text.Length);
				foreach (Core.LetterSlot item in word.Letters) {
					if (item.Letter == null) {
						if (pending.Length != 0) {
							pending.Append(' ');
						}
						else {
							wideGap = true;
						}
						continue;
					}
					Core.Letter itemLetter = item.Letter;
					if (!itemLetter.IsEnabled) {
						pending.Append(item.Char);
						continue;
					}
					if (this.letterBoxes.Count >= MaxHiddenLetters) {
						pending.Append(item.Char);
						continue;
					}
					if (pending.Length != 0) {
						System.Windows.Controls.TextBlock pendingText = new System.Windows.Controls.TextBlock();
						pendingText.Text = pending.ToString();
						if (this.LetterRowPanel.Children.Count != 0) {
							pendingText.Margin = wideGap ? wideMargin : narrowMargin;
						}
						this.LetterRowPanel.Children.Add(pendingText);
						pending.Clear();
						wideGap = false;
					}
					NorvoZo.Controls.LetterBox box = new NorvoZo.Controls.LetterBox();
					box.Letter = item;
					if (this.LetterRowPanel.Children.Count != 0) {
						box.Margin = wideGap ? wideMargin : narrowMargin;
					}
					this.LetterRowPanel.Children.Add(box);
					this.letterBoxes.Add(box);
					wideGap = false;
					if (itemLetter.IsInSelection) {
						continue;
					}
					itemLetter.IsInSelection = true;
					choices.Add(item);
				}
				if (pending.Length != 0) {
					System.Windows.Controls.TextBlock tailText = new System.Windows.Controls.TextBlock();
					tailText.Text = pending.ToString();
					tailText.Margin = wideGap ? wideMargin : narrowMargin;
					this.LetterRowPanel.Children.Add(tailText);
				}
				int choiceCount = this.letterBoxes.Count <= MaxHiddenLetters ? ChoiceCountFew : ChoiceCountMany;
				if (choiceCount != choices.Count) {
					System.Collections.Generic.List<Core.Letter> candidates = global::Core.ContentState.GetRandomLetters(choiceCount, null, global::Core.ContentState.BuildMode.Random);
					foreach (Core.Letter candidate in candidates) {
						if (!candidate.IsInSelection) {
							choices.Add(new Core.LetterSlot(candidate));
							if (choices.Count == choiceCount) {
								break;
							}
						}
					}
				}
				foreach (Core.LetterSlot choice in choices) {
					choice.Letter.IsInSelection = false;
				}
			}
			System.Windows.Thickness choiceMargin = new System.Windows.Thickness(4, 0, 0, 0);
			this.ChoicePanel.Children.Clear();
			while (choices.Count != 0) {
				int index = global::Core.RandomSource.Rnd.Next(choices.Count);
				Core.LetterSlot picked = choices[index];
				choices.RemoveAt(index);
				NorvoZo.Controls.LetterCard card = new NorvoZo.Controls.LetterCard();
				card.Letter = picked;
				card.AddHandler(NorvoZo.Controls.LetterCard.ClickEvent, new System.Windows.RoutedEventHandler(this.LetterCard_Click));
				if (this.ChoicePanel.Children.Count != 0) {
					card.Margin = choiceMargin;
				}
				this.ChoicePanel.Children.Add(card);
			}
		}
		private void WordCard_Click(object sender, System.Windows.RoutedEventArgs e) {
			if (this.isInputEnabled) {
				this.WordDisplay.Word.Pronounce(Core.Word.WordKind.WithArticle, false, App.CommonAudioSyncPackage);
				global::Core.AudioPlayer.Play(App.CommonAudioSyncPackage, Core.AudioPlayer.PlaybackMode.Default);
			}
		}
		private void LetterCard_Click(object sender, System.Windows.RoutedEventArgs e) {
			if (!this.isInputEnabled) {
				return;
			}
			NorvoZo.Controls.LetterCard card = ((NorvoZo.Controls.LetterCard)(sender));
			Core.LetterSlot slot = card.Letter;
			Core.Letter chosen = slot.Letter;
			bool isCorrect = this.letterBoxes[this.currentLetter].Letter.Letter.UID == chosen.UID;
			((Core.UserProfile)Core.AppState.Users.CurUser.Profile).ExcercisesResults[this.taskMode == Core.TaskMode.WholeWord ? 4 : 1].AddResult(isCorrect);
			App.CommonAudioSyncPackage.AddSound(chosen.SoundPath, false);
			App.CommonAudioSyncPackage.AddSound(App.GetSound(isCorrect ? App.SoundCue.Correct : App.SoundCue.Wrong), true);
			if (isCorrect) {
				this.isInputEnabled = false;
				this.letterBoxes[this.currentLetter++].IsLetterHidden = false;
				if (this.taskMode == Core.TaskMode.WholeWord) {
					if (this.currentLetter == this.letterBoxes.Count) {
						this.WordDisplay.Word.Pronounce(Core.Word.WordKind.WithArticle, true, App.CommonAudioSyncPackage);
					}
				}
			}
			else {
				this.MistakesCnt = this.MistakesCnt + 1;
			}
			global::Core.AudioPlayer.Play(App.CommonAudioSyncPackage, Core.AudioPlayer.PlaybackMode.Default, isCorrect ? this : null, null);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent() {
			if (this._contentLoaded) {
				return;
			}
			this._contentLoaded = true;
			System.Uri resourceLocater = new System.Uri(global::Core.EncodedResources.GetString(16), System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocater);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		internal System.Delegate _CreateDelegate(global::System.Type delegateType, string handler) {
			return global::System.Delegate.CreateDelegate(delegateType, this, handler);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			switch (connectionId) {
			    case 1:
			        this.WordDisplay = ((NorvoZo.Controls.WordCard)(target));
			        return;
			    case 2:
			        this.LetterRowPanel = ((System.Windows.Controls.StackPanel)(target));
			        return;
			    case 3:
			        this.ChoicePanel = ((System.Windows.Controls.StackPanel)(target));
			        return;
			}
			this._contentLoaded = true;
			return;
		}
	}
}
namespace NorvoZo.Views {

	[System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
	public sealed class PageIdentifyLetter : System.Windows.Controls.UserControl, Core.IPage, Core.IDelayedPage, Core.IActionHandler, System.Windows.Markup.IComponentConnector {
		private const int TasksPerPage = 4;
		private int pageIndex;
		private int activeTask;
		private int level;
		private System.Collections.Generic.List<Core.Letter> letters;
		private int completedTasks;
		private double score;
		private System.Windows.Media.Animation.Storyboard hidePageAnimation;
		private System.Windows.Media.Animation.Storyboard showPageAnimation;
		internal System.Windows.Controls.Grid LeftGrid;
		internal System.Windows.Controls.Grid RightGrid;
		private bool _contentLoaded;
		private Core.PageState state;
		private NorvoZo.MainWindow.BookmarkFlags enabledBookmarks;
		public PageIdentifyLetter(object level) {
			InitializeComponent();
			for (int index = 0; index < TasksPerPage; index++) {
				((NorvoZo.Views.Tasks.TaskIdentifyLetter)(this.GetTaskContainer(index).Content)).Completed += new System.Windows.RoutedEventHandler(this.OnTaskCompleted);
			}
			this.hidePageAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindResource(global::Core.EncodedResources.GetString(309))));
			this.showPageAnimation = ((System.Windows.Media.Animation.Storyboard)(this.FindResource(global::Core.EncodedResources.GetString(336))));
			this.EnabledBookmarks = NorvoZo.MainWindow.BookmarkFlags.BackBookmark | NorvoZo.MainWindow.BookmarkFlags.HelpBookmark | NorvoZo.MainWindow.BookmarkFlags.ExitBookmark;
			this.level = ((int)(level));
			this.ResetExercise();
		}
		private static int[] ChoiceCounts = new int[] {3, 5};
		private static int[] TaskCounts = new int[] {8, 8};
		public Core.PageState State {
			get {
				return this.state;
			}
			set {
				this.state = value;
			}
		}
		public NorvoZo.MainWindow.BookmarkFlags EnabledBookmarks {
			get {
				return this.enabledBookmarks;
			}
			private set {
				this.enabledBookmarks = value;
			}
		}
		public bool AccessValidLicenseOnly {
			get {
				return true;
			}
		}
		public App.HelpContext HelpContextID {
			get {
				return App.HelpContext.IdentifyLetter;
			}
		}
		public void OnShown() {
			if ((this.activeTask < 0)) {
				global::Core.AudioPlayer.Play(App.GetSound(App.SoundCue.IdentifyLetterIntro), Core.AudioPlayer.PlaybackMode.Default, this, 0);
			}
		}
		public bool IsEnableBookmark(NorvoZo.MainWindow.BookmarkFlags flag) {
			return true;
		}
		public bool OnDelayElapsed(object value) {
			if ((((int)(value)) == 0)) {
				this.AdvanceStep();
			}
			else {
				if ((((int)(value)) == 1)) {
					LanleTor.TaskContainer container = this.GetTaskContainer(this.activeTask);
					App.CommonAudioSyncPackage.AddSound(this.letters[this.completedTasks].SoundPath, false);
					App.CommonAudioSyncPackage.AddSound(App.GetSound(App.SoundCue.AsIn), true);
					((NorvoZo.Views.Tasks.TaskIdentifyLetter)(container.Content)).WordDisplay.Word.Pronounce(Core.Word.WordKind.Plain, true, App.CommonAudioSyncPackage);
					global::Core.AudioPlayer.Play(App.CommonAudioSyncPackage, Core.AudioPlayer.PlaybackMode.Default, this, 1);
				}
			}
			return false;
		}
		public void OnPlaybackEnded(object value) {
			if ((((int)(value)) == 0)) {
				this.AdvanceStep();
			}
			else {
				this.GetTaskContainer(this.activeTask).IsEnabled = true;
			}
		}
		private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e) {
			((NorvoZo.MainWindow)(System.Windows.Application.Current.MainWindow)).ActivatePage(this);
		}
		private void ResetExercise() {
			this.score = 0;
			this.completedTasks = 0;
			this.letters = global::Core.ContentState.GetRandomLetters(TaskCounts[this.level], null, global::Core.ContentState.BuildMode.Random);
			this.ShowPage(0);
		}
		private void ShowPage(int page) {
			int slot = 0;
			for (int index = page * TasksPerPage; (index < ((page * TasksPerPage) + TasksPerPage)); index++) {
				LanleTor.TaskContainer container = this.GetTaskContainer(slot++);
				if ((this.letters.Count > index)) {
					NorvoZo.Views.Tasks.TaskIdentifyLetter task = ((NorvoZo.Views.Tasks.TaskIdentifyLetter)(container.Content));
					task.LoadTask(this.letters[index], ChoiceCounts[this.level]);
					container.TaskNumber = index + 1;
					container.IsTaskActive = false;
					container.IsTaskCompleted = false;
					container.Visibility = System.Windows.Visibility.Visible;
				}
				else {
					container.Visibility = System.Windows.Visibility.Collapsed;
				}
			}
			this.pageIndex = page;
			this.activeTask = -1;
		}
		public void AdvanceStep() {
			if ((this.completedTasks == this.letters.Count)) {
				((NorvoZo.MainWindow)(System.Windows.Application.Current.MainWindow)).ShowRatingExercise(((string)(System.Windows.Application.Current.FindResource(global::Core.EncodedResources.GetString(173)))), ((int)(((this.score * 100) 
									/ this.letters.Count))), new Core.PageConfirmedCallback(this.ResultPage_PageConfirmed));
				return;
			}
			this.activeTask = this.activeTask + 1;
			if ((this.activeTask == TasksPerPage)) {
				this.State = Core.PageState.Animating;
				this.GetTaskContainer(TasksPerPage - 1).IsTaskActive = false;
				this.activeTask = -1;
				this.hidePageAnimation.Begin();
				return;
			}
			if ((this.activeTask != 0)) {
				this.GetTaskContainer((this.activeTask - 1)).IsTaskActive = false;
			}
			LanleTor.TaskContainer container = this.GetTaskContainer(this.activeTask);
			container.IsTaskActive = true;
			container.IsEnabled = false;
			global::Core.DelayScheduler.Schedule(this, new System.TimeSpan(0, 0, 1), 1);
		}
		private LanleTor.TaskContainer GetTaskContainer(int index) {
			return ((LanleTor.TaskContainer)((index < 2 ? this.LeftGrid : this.RightGrid).Children[(index % 2) != 0 ? 2 : 0]));
		}
		private void OnTaskCompleted(object sender, System.Windows.RoutedEventArgs e) {
			NorvoZo.Views.Tasks.TaskIdentifyLetter task = ((NorvoZo.Views.Tasks.TaskIdentifyLetter)(sender));
			int mistakes = task.MistakesCnt;
			if ((mistakes <= 2)) {
				this.score = (this.score + ((mistakes == 0) 
								? 1 : (1d / (mistakes * 2))));
			}
			((LanleTor.TaskContainer)(task.Tag)).SetResult((mistakes == 0) 
									? LanleTor.TaskContainer.TaskOutcome.Perfect : ((task.MistakesCnt <= 2) 
									? LanleTor.TaskContainer.TaskOutcome.Good : LanleTor.TaskContainer.TaskOutcome.Poor));
			this.completedTasks = this.completedTasks + 1;
			global::Core.DelayScheduler.Schedule(this, new System.TimeSpan(0, 0, 1), 0);
		}
		private void AnimHidePage_Completed(object sender, System.EventArgs e) {
			this.ShowPage((this.pageIndex = (this.pageIndex + 1)));
			this.showPageAnimation.Begin();
		}
		private void AnimShowPage_Completed(object sender, System.EventArgs e) {
			this.State = Core.PageState.Running;
			this.AdvanceStep();
		}
		private void ResultPage_PageConfirmed(object aSender, Core.ResultEventArgs aArgs) {
			if ((aArgs.Result == 0)) {
				this.ResetExercise();
				((NorvoZo.MainWindow)(System.Windows.Application.Current.MainWindow)).PopPage();
				return;
			}
			((NorvoZo.MainWindow)(System.Windows.Application.Current.MainWindow)).ReturnToRoot();
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		public void InitializeComponent() {
			if (this._contentLoaded) {
				return;
			}
			this._contentLoaded = true;
			System.Uri resourceLocater = new System.Uri(global::Core.EncodedResources.GetString(202), System.UriKind.Relative);
			System.Windows.Application.LoadComponent(this, resourceLocater);
		}
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.CodeDom.Compiler.GeneratedCodeAttribute("PresentationBuildTasks", "4.0.0.0")]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
			switch (connectionId) {
			    case 1:
			        ((NorvoZo.Views.PageIdentifyLetter)(target)).Loaded += new System.Windows.RoutedEventHandler(this.UserControl_Loaded);
			        return;
			    case 2:
			        ((System.Windows.Media.Animation.Storyboard)(target)).Completed += new System.EventHandler(this.AnimHidePage_Completed);
			        return;
			    case 3:
			        ((System.Windows.Media.Animation.Storyboard)(target)).Completed += new System.EventHandler(this.AnimShowPage_Completed);
			        return;
			    case 4:
			        this.LeftGrid = ((System.Windows.Controls.Grid)(target));
			        return;
			    case 5:
			        this.RightGrid = ((System.Windows.Controls.Grid)(target));
			        return;
			}
			this._contentLoaded = true;
			return;
		}
	}
}
namespace Core {
	internal sealed partial class EncodedResources {
		internal static readonly byte[] resourceBytes;
		static EncodedResources() {
			if ((global::Core.EncodedResources.resourceBytes == null)) {
				string name = "U21hcnRLaWQgQUJDU21hcnRLaWQgQUJD";
				byte[] bytes = System.Convert.FromBase64String(name);
				name = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
				System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(name);
				global::Core.EncodedResources.resourceBytes = StreamCache.ReadAll(stream);
			}
		}
	}
}
