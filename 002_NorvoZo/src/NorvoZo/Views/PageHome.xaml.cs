using Core;
using LanleTor;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace NorvoZo.Views {
    [GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    public sealed class PageHome : UserControl, IPage, IDelayedPage, IComponentConnector, IStyleConnector {
        private PropertyChangedEventHandler licenseChangedHandler;
        private static MainWindow.PageKind selectedPage;
        private static int selectedDifficulty;
        private static bool isFirstActivation = true;
        private int hoveredItem;
        private RoutedEventHandler menuClickHandler;
        private uint hoverTimerId;
        internal StackPanel MenuPanel;
        private bool _contentLoaded;
        private PageState state;
        private MainWindow.BookmarkFlags enabledBookmarks;

        public PageHome() {
            this.hoveredItem = -1;
            this.InitializeComponent();
            this.EnabledBookmarks = MainWindow.BookmarkFlags.SettingsBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;
            Licensing.Info.PropertyChanged += this.licenseChangedHandler = new PropertyChangedEventHandler(this.LicenseInfo_PropertyChanged);
            App current = (App)Application.Current;
            int index = 0;
            UserProfile profile = (UserProfile)AppState.Users.CurUser.Profile;
            this.UpdateMenuHandler();
            foreach(LanleTor.MenuItem child in this.MenuPanel.Children) {
                if(index >= 1 && index <= 6) {
                    LanleTor.Ratings ratings = new LanleTor.Ratings();
                    ratings.Value = profile.ExcercisesResults[index - 1].GetRating();
                    child.SubTitle = ratings;                    
                }

                ++index;
            }
        }

        public PageState State {
            get {
                return this.state;
            }
            set {
                this.state = value;
            }
        }

        public MainWindow.BookmarkFlags EnabledBookmarks {
            get {
                return this.enabledBookmarks;
            }
            private set {
                this.enabledBookmarks = value;
            }
        }

        public bool AccessValidLicenseOnly {
            get {
                return false;
            }
        }

        public App.HelpContext HelpContextID {
            get {
                return App.HelpContext.Home;
            }
        }

        private void LicenseInfo_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if(!(e.PropertyName == EncodedResources.GetString(1460)))
                return;
            this.UpdateMenuHandler();
        }

        private void UpdateMenuHandler() {
            if(Licensing.Info.IsLicenseValid) {
                if(this.menuClickHandler == null)
                    this.menuClickHandler = new RoutedEventHandler(this.MenuItem_Click);
                this.MenuPanel.AddHandler(LanleTor.MenuItem.ClickEvent, (Delegate)this.menuClickHandler);
            } else {
                if(this.menuClickHandler == null)
                    return;
                this.MenuPanel.RemoveHandler(LanleTor.MenuItem.ClickEvent, (Delegate)this.menuClickHandler);
            }
        }

        public void OnShown() {
            if(!PageHome.isFirstActivation)
                return;
            PageHome.isFirstActivation = false;
            AppData.ResetPath(AppData.PathRoot.Base);
            AppData.Path.Append(EncodedResources.GetString(1489));
            AudioPlayer.Play((object)AppData.Path.ToString(), AudioPlayer.PlaybackMode.all);
        }

        public bool IsEnableBookmark(MainWindow.BookmarkFlags flags) {
            return true;
        }

        public bool OnDelayElapsed(object action) {
            if((int)action == 0) {
                AudioPlayer.Play(App.GetSound((App.SoundCue)this.hoveredItem), AudioPlayer.PlaybackMode.single);
                this.hoveredItem = -1;
            }
            return false;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }


        private void UserControl_Unloaded(object sender, RoutedEventArgs e) {
            if(this.licenseChangedHandler == null)
                return;
            Licensing.Info.PropertyChanged -= this.licenseChangedHandler;
        }

        private void LicenseStatus_ShowLicenseActivation(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).NavigateTo(MainWindow.PageKind.FullVerActivation, (object)null);
        }

        private void LicenseStatus_ShowFullLicenseSettings(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).NavigateTo(MainWindow.PageKind.LicenseDetails, (object)null);
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e) {
            if(State != PageState.Running)
                return;
            MainWindow main = (MainWindow)Application.Current.MainWindow;
            LanleTor.MenuItem menuItem = (LanleTor.MenuItem)e.Source;
            switch(menuItem.Number - 1) {
                case 0:
                    main.NavigateTo(MainWindow.PageKind.Alphabet, (object)0);
                    break;
                case 1:
                    StackPanel identifyHeader = new StackPanel();
                    identifyHeader.VerticalAlignment = VerticalAlignment.Center;
                    Image identifyPicture = new Image();
                    identifyPicture.Stretch = Stretch.None;
                    identifyPicture.Source = (DrawingImage)Application.Current.FindResource(EncodedResources.GetString(1512));
                    identifyHeader.Children.Add(identifyPicture);
                    TextBlock identifyCaption = new TextBlock();
                    identifyCaption.Text = (string)Application.Current.FindResource(EncodedResources.GetString(1539));
                    identifyCaption.HorizontalAlignment = HorizontalAlignment.Center;
                    identifyCaption.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                    identifyHeader.Children.Add(identifyCaption);
                    PageHome.ShowDifficultySelection(1, MainWindow.PageKind.IdentifyLetter, this.CreateLevelEntries(EncodedResources.GetString(1568), 2), identifyHeader, App.HelpContext.SortLetters);
                    break;
                case 2:
                    StackPanel fillInHeader = new StackPanel();
                    fillInHeader.VerticalAlignment = VerticalAlignment.Center;
                    fillInHeader.HorizontalAlignment = HorizontalAlignment.Center;
                    Image fillInPicture = new Image();
                    fillInPicture.Stretch = Stretch.None;
                    fillInPicture.Source = (DrawingImage)Application.Current.FindResource(EncodedResources.GetString(1619));
                    fillInHeader.Children.Add(fillInPicture);
                    TextBlock fillInCaption = new TextBlock();
                    fillInCaption.Text = (string)Application.Current.FindResource(EncodedResources.GetString(1646));
                    fillInCaption.HorizontalAlignment = HorizontalAlignment.Center;
                    fillInCaption.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                    fillInHeader.Children.Add(fillInCaption);
                    PageHome.ShowDifficultySelection(2, MainWindow.PageKind.FillInLetter, this.CreateLevelEntries(EncodedResources.GetString(1675), 2), fillInHeader, App.HelpContext.WordsCaptor);
                    break;
                case 3:
                    main.NavigateTo(MainWindow.PageKind.FindWords, (object)0);
                    break;
                case 4:
                    StackPanel findHeader = new StackPanel();
                    findHeader.VerticalAlignment = VerticalAlignment.Center;
                    Image findPicture = new Image();
                    findPicture.Stretch = Stretch.None;
                    findPicture.Source = (DrawingImage)Application.Current.FindResource(EncodedResources.GetString(1512));
                    findHeader.Children.Add(findPicture);
                    TextBlock findCaption = new TextBlock();
                    findCaption.Text = (string)Application.Current.FindResource(EncodedResources.GetString(1722));
                    findCaption.HorizontalAlignment = HorizontalAlignment.Center;
                    findCaption.Margin = new Thickness(0.0, 10.0, 0.0, 0.0);
                    findHeader.Children.Add(findCaption);
                    PageHome.ShowDifficultySelection(4, MainWindow.PageKind.FindLetter, this.CreateLevelEntries(EncodedResources.GetString(1751), 3), findHeader, App.HelpContext.CollectBalls);
                    break;
                case 5:
                    main.NavigateTo(MainWindow.PageKind.FillInLetterAlt, (object)0);
                    break;
                case 6:
                    Image sortPicture = new Image();
                    sortPicture.Stretch = Stretch.None;
                    sortPicture.Source = (DrawingImage)Application.Current.FindResource(EncodedResources.GetString(1780));
                    PageHome.ShowDifficultySelection(6, MainWindow.PageKind.SortLetters, this.CreateLevelEntries(EncodedResources.GetString(1823), 2), sortPicture, App.HelpContext.Blocks);
                    break;
                case 7:
                    App app = (App)Application.Current;
                    PageExcerciseMenu.MenuItem[] games = new PageExcerciseMenu.MenuItem[3];
                    App.CurHelpContext = App.HelpContext.GameSelection;
                    games[0] = new PageExcerciseMenu.MenuItem((string)app.FindResource(EncodedResources.GetString(1868)), null, App.GetSound(App.SoundCue.GameMemory));
                    TextBlock challengeScore = new TextBlock();
                    challengeScore.Text = ((string)app.FindResource(EncodedResources.GetString(1897)) + EncodedResources.GetString(628) + ((UserProfile)AppState.Users.CurUser.Profile).GetBestScore().ToString());
                    games[1] = new PageExcerciseMenu.MenuItem((string)app.FindResource(EncodedResources.GetString(716)), challengeScore, App.GetSound(App.SoundCue.GameChallenge));
                    games[2] = new PageExcerciseMenu.MenuItem((string)app.FindResource(EncodedResources.GetString(475)), null, App.GetSound(App.SoundCue.GameDotsConnect));
                    Image image1 = new Image();
                    image1.Stretch = Stretch.None;
                    image1.Source = (ImageSource)(DrawingImage)app.FindResource((object)EncodedResources.GetString(1932));
                    Image image2 = new Image();
                    image2.Stretch = Stretch.None;
                    image2.Source = (ImageSource)(DrawingImage)app.FindResource((object)EncodedResources.GetString(1965));
                    image2.Margin = new Thickness(10.0, 0.0, 0.0, 0.0);
                    StackPanel gamesHeader = new StackPanel();
                    gamesHeader.HorizontalAlignment = HorizontalAlignment.Center;
                    gamesHeader.Orientation = Orientation.Horizontal;
                    gamesHeader.Children.Add(image1);
                    gamesHeader.Children.Add(image2);
                    PageExcerciseMenu.MenuArgs menuPage = new PageExcerciseMenu.MenuArgs((string)AppData.GetStrings()[EncodedResources.GetString(2000)], gamesHeader, (string)AppData.GetStrings()[EncodedResources.GetString(2037)], games, new PageConfirmedCallback(PageHome.GameSel_PageConfirmed), App.GetSound(App.SoundCue.ChooseGame));
                    main.NavigateTo(MainWindow.PageKind.ExerciseMenu, (object)menuPage);
                    break;
            }
        }

        private PageExcerciseMenu.MenuItem[] CreateLevelEntries(string resourcePrefix, int count) {
            PageExcerciseMenu.MenuItem[] entries = new PageExcerciseMenu.MenuItem[count];
            App app = (App)Application.Current;
            for(int index = 0; index < count; ++index)
                entries[index] = new PageExcerciseMenu.MenuItem((string)app.FindResource((object)(resourcePrefix + (object)index)), (FrameworkElement)null, (object)App.GetSound(App.SoundCue.Level1 + index));
            return entries;
        }

        private static void ShowDifficultySelection(int titleNumber, MainWindow.PageKind page, PageExcerciseMenu.MenuItem[] entries, object header, App.HelpContext helpContext) {
            App.CurHelpContext = helpContext;
            PageHome.selectedPage = page;
            PageExcerciseMenu.MenuArgs menuPage = new PageExcerciseMenu.MenuArgs((string)AppData.GetStrings()[(object)(EncodedResources.GetString(2076) + titleNumber.ToString())], header, (string)AppData.GetStrings()[(object)EncodedResources.GetString(2103)], entries, new PageConfirmedCallback(PageHome.DifficultySel_PageConfirmed), App.GetSound(App.SoundCue.ChooseDifficulty));
            ((MainWindow)Application.Current.MainWindow).NavigateTo(MainWindow.PageKind.ExerciseMenu, (object)menuPage);
        }

        private static void DifficultySel_PageConfirmed(object aSender, ResultEventArgs aArgs) {
            PageHome.selectedDifficulty = aArgs.Result;
            bool enoughLetters = true;
            if(PageHome.selectedPage == MainWindow.PageKind.SortLetters)
                enoughLetters = PageSortLetters.HasEnoughLetters(PageHome.selectedDifficulty);
            else if(PageHome.selectedPage == MainWindow.PageKind.Memory)
                enoughLetters = PageMemory.HasEnoughLetters(PageHome.selectedDifficulty);
            if(!enoughLetters) {
                string title = (string)AppData.GetStrings()[EncodedResources.GetString(2134)];
                string text = (string)AppData.GetStrings()[EncodedResources.GetString(2167)];
                PageMessage.MessageButton[] buttons = new PageMessage.MessageButton[2];
                buttons[0] = new PageMessage.MessageButton((string)AppData.GetStrings()[(object)EncodedResources.GetString(2214)]);
                buttons[1] = new PageMessage.MessageButton((string)AppData.GetStrings()[(object)EncodedResources.GetString(2231)]);
                PageMessage.MessageArgs pageMessage = new PageMessage.MessageArgs(title, text, buttons, MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark, new PageConfirmedCallback(PageHome.Warning_PageConfirmed), PageMessage.MessageOptions.None, PageMessage.MessageOptions.None);
                ((MainWindow)Application.Current.MainWindow).NavigateTo(MainWindow.PageKind.Message, (object)pageMessage, true, false);
            } else
                PageHome.OpenSelectedPage();
        }

        private static void Warning_PageConfirmed(object aSender, ResultEventArgs aArgs) {
            if(aArgs.Result == 0)
                ((MainWindow)Application.Current.MainWindow).PopPage();
            else
                PageHome.OpenSelectedPage();
        }

        private static void OpenSelectedPage() {
            ((MainWindow)Application.Current.MainWindow).NavigateTo(PageHome.selectedPage, (object)PageHome.selectedDifficulty);
        }

        private static void GameSel_PageConfirmed(object aSender, ResultEventArgs aArgs) {
            if(aArgs.Result == 0) {
                App app = (App)Application.Current;
                PageExcerciseMenu.MenuItem[] entries = new PageExcerciseMenu.MenuItem[3];
                UserProfile profile = (UserProfile)AppState.Users.CurUser.Profile;
                string bestLabel = (string)app.FindResource(EncodedResources.GetString(1897)) + EncodedResources.GetString(628);
                for(int level = 0; level < 3; ++level) {
                    TextBlock bestScore = new TextBlock();
                    bestScore.Text = bestLabel + profile.GetMemoryBestScore(level);
                    entries[level] = new PageExcerciseMenu.MenuItem((string)app.FindResource(EncodedResources.GetString(2256) + level.ToString()), bestScore, App.GetSound(App.SoundCue.Level1 + level));
                }
                Image image = new Image();
                image.Stretch = Stretch.None;
                image.Source = (ImageSource)(DrawingImage)app.FindResource((object)EncodedResources.GetString(1932));
                PageHome.ShowDifficultySelection(7, MainWindow.PageKind.Memory, entries, (object)image, App.HelpContext.Memory);
            } else if(aArgs.Result == 1)
                ((MainWindow)Application.Current.MainWindow).NavigateTo(MainWindow.PageKind.Hangman, (object)0);
            else {
                App app = (App)Application.Current;
                PageExcerciseMenu.MenuItem[] entries = new PageExcerciseMenu.MenuItem[3];
                UserProfile profile = (UserProfile)AppState.Users.CurUser.Profile;
                string bestLabel = (string)app.FindResource(EncodedResources.GetString(2291)) + EncodedResources.GetString(628);
                for(int index = 0; index < 3; ++index) {
                    int bestTime = profile.GetDotsConnectBestTime(index);
                    TextBlock bestTimeText = new TextBlock();
                    bestTimeText.Text = bestLabel + string.Format(EncodedResources.GetString(504), bestTime / 60, bestTime % 60);
                    entries[index] = new PageExcerciseMenu.MenuItem((string)app.FindResource(EncodedResources.GetString(1751) + index.ToString()), bestTimeText, App.GetSound(App.SoundCue.Level1 + index));
                }
                Image image = new Image();
                image.Stretch = Stretch.None;
                image.Source = (ImageSource)(DrawingImage)app.FindResource((object)EncodedResources.GetString(2324));
                PageHome.ShowDifficultySelection(9, MainWindow.PageKind.Crossword, entries, image, App.HelpContext.DotsConnect);
            }
        }

        private void MenuItem_MouseEnter(object sender, MouseEventArgs e) {
            this.hoveredItem = ((LanleTor.MenuItem)sender).Number - 1;
            this.hoverTimerId = DelayScheduler.Schedule((IDelayedPage)this, new TimeSpan(0, 0, 1), (object)0);
        }

        private void MenuItem_MouseLeave(object sender, MouseEventArgs e) {
            if(this.hoveredItem < 0)
                return;
            DelayScheduler.Cancel(this.hoverTimerId);
        }

        [DebuggerNonUserCode]
        public void InitializeComponent() {
            if(this._contentLoaded)
                return;
            this._contentLoaded = true;
            Uri resourceLocator = new Uri(EncodedResources.GetString(2363), UriKind.Relative);
            Application.LoadComponent((object)this, resourceLocator);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        [DebuggerNonUserCode]
        void IComponentConnector.Connect(int connectionId, object target) {
            switch(connectionId) {
                case 1:
                    ((PageHome)target).Loaded += new RoutedEventHandler(this.UserControl_Loaded);
                    ((PageHome)target).Unloaded += new RoutedEventHandler(this.UserControl_Unloaded);
                    break;
                case 2:
                    ((LicenseStatus)target).ShowLicenseActivation += new RoutedEventHandler(this.LicenseStatus_ShowLicenseActivation);
                    ((LicenseStatus)target).ShowFullLicenseSettings += new RoutedEventHandler(this.LicenseStatus_ShowFullLicenseSettings);
                    break;
                case 3:
                    this.MenuPanel = (StackPanel)target;
                    break;
                default:
                    this._contentLoaded = true;
                    break;
            }
        }

        [DebuggerNonUserCode]
        [EditorBrowsable(EditorBrowsableState.Never)]
        void IStyleConnector.Connect(int connectionId, object target) {
            if(connectionId != 4)
                return;
            EventSetter eventSetter1 = new EventSetter();
            eventSetter1.Event = UIElement.MouseEnterEvent;
            eventSetter1.Handler = (Delegate)new MouseEventHandler(this.MenuItem_MouseEnter);
            ((Style)target).Setters.Add((SetterBase)eventSetter1);
            EventSetter eventSetter2 = new EventSetter();
            eventSetter2.Event = UIElement.MouseLeaveEvent;
            eventSetter2.Handler = (Delegate)new MouseEventHandler(this.MenuItem_MouseLeave);
            ((Style)target).Setters.Add((SetterBase)eventSetter2);
        }
    }
}
