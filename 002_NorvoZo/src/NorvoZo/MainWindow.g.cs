namespace NorvoZo {
    
    
    /// <summary>
    /// MainWindow
    /// </summary>
    public sealed partial class MainWindow : System.Windows.Window {
        public enum PageKind {
            
            /// <summary>
            /// PageHome
            /// </summary>
            Home,
            
            /// <summary>
            /// PageAlphabet
            /// </summary>
            Alphabet,
            
            /// <summary>
            /// PageIdentifyLetter
            /// </summary>
            IdentifyLetter,
            
            /// <summary>
            /// PageFillInText
            /// </summary>
            FillInLetter,
            
            /// <summary>
            /// PageFindWords
            /// </summary>
            FindWords,
            
            /// <summary>
            /// PageFindLetter
            /// </summary>
            FindLetter,
            
            /// <summary>
            /// PageFillInLetter
            /// </summary>
            FillInLetterAlt,
            
            /// <summary>
            /// PageSortLetters
            /// </summary>
            SortLetters,
            
            /// <summary>
            /// PageMemory
            /// </summary>
            Memory,
            
            /// <summary>
            /// PageHangman
            /// </summary>
            Hangman,
            
            /// <summary>
            /// PageCrossword
            /// </summary>
            Crossword,
            
            /// <summary>
            /// PageExerciseMenu
            /// </summary>
            ExerciseMenu,
            
            /// <summary>
            /// PageSettings
            /// </summary>
            Settings,
            
            /// <summary>
            /// PageMessage
            /// </summary>
            Message,
            
            /// <summary>
            /// PageFullVerActivation
            /// </summary>
            FullVerActivation,
            
            /// <summary>
            /// PageLicenseDetails
            /// </summary>
            LicenseDetails,
            
            /// <summary>
            /// <para>Invalid Page Type</para>
            /// </summary>
            None,
        }
        
        public sealed partial class PageEntry {
            
            private MainWindow.PageKind _type;
            
            private System.Windows.Controls.UserControl _userControl;
            
            private bool _isTemporary;
            
            /// <summary>
            /// Empty construtcor
            /// </summary>
            public PageEntry() {
            }
            
            public PageEntry(MainWindow.PageEntry info) {
                this.Change(info);
            }
            
            /// <summary>
            /// Returns type of wrapped UserControl derived class (inherited from wapped class PageType)
            /// </summary>
            public MainWindow.PageKind Type {
                get {
                    return this._type;
                }
                private set {
                    this._type = value;
                }
            }
            
            /// <summary>
            /// Wrapped UserControl derived class object
            /// </summary>
            public System.Windows.Controls.UserControl Page {
                get {
                    return this._userControl;
                }
                private set {
                    this._userControl = value;
                }
            }
            
            /// <summary>
            /// Returns true, if wrapped class is temporary and destroyed after return window back to bources, otherwise - false, if destroyed after switches to some others window and pages
            /// </summary>
            public bool IsTemporary {
                get {
                    return this._isTemporary;
                }
                private set {
                    this._isTemporary = value;
                }
            }
            
            /// <summary>
            /// Returns true, if entry holds a page
            /// </summary>
            public bool IsSet() {
                return (this._userControl != null);
            }
            
            /// <summary>
            /// Copies type, page and temporary flag of the other entry
            /// </summary>
            public void Change(MainWindow.PageEntry info) {
                this.Change(info.Type, info.Page, info.IsTemporary);
            }
            
            public void Change(MainWindow.PageKind type, System.Windows.Controls.UserControl page, bool temporary) {
                this.Type = type;
                this.Page = page;
                this.IsTemporary = temporary;
            }
            
            /// <summary>
            /// Empties the entry, so that IsSet() returns false
            /// </summary>
            public void Clear() {
                this.Change(MainWindow.PageKind.None, null, false);
            }
        }
        
        [System.FlagsAttribute()]
        public enum BookmarkFlags {
            
            /// <summary>
            /// BackBookmark = 1
            /// </summary>
            BackBookmark = 1,
            
            InfoBookmark = 2,
            
            /// <summary>
            /// SettingsBookmark = 4
            /// </summary>
            SettingsBookmark = 4,
            
            /// <summary>
            /// HelpBookmark = 8
            /// </summary>
            HelpBookmark = 8,
            
            /// <summary>
            /// ExitBookmark = 16
            /// </summary>
            ExitBookmark = 16,
        }
        
        private System.Windows.Media.Animation.Storyboard StoryboardShowContent;
        
        private System.Windows.Media.Animation.Storyboard StoryboardHideContent;
        
        private bool _isExitRequested;
        
        private object _defaultParam;
        
        private bool _forceReInitPageData;
        
        private static PageKind _firstPageType;
        
        static MainWindow() {
            FirstPage = PageKind.Home;
        }
        
        /// <summary>
        /// MainWindow Constructor
        /// </summary>
        public MainWindow() {
            this._currShownPageInfo = new PageEntry();
            this._prevShownPageInfo = new PageEntry();
            this._moreShownPagesInfo = new System.Collections.Generic.List<PageEntry>(2);
            this._defaultMainPage = PageKind.None;
            this._thickOffset = new System.Windows.Thickness(275, 90, 275, 175);
            this.InitializeComponent();
            this.VersionText.Text = string.Format(Core.EncodedResources.GetString(5467), Core.AppData.Profile.MajorVersion, Core.AppData.Profile.MinorVersion);
            // Инициализируем объекты анимации(только получаем ссылки)
            this.StoryboardShowContent = ((System.Windows.Media.Animation.Storyboard)(this.FindResource(Core.EncodedResources.GetString(5488))));
            StoryboardHideContent = ((System.Windows.Media.Animation.Storyboard)(this.FindResource(Core.EncodedResources.GetString(5521))));
            this.Cursor = Core.AppData.SetAppCursor(Core.AppData.AppCursorType.None);
        }
        
        private PageEntry _currShownPageInfo;
        
        private PageEntry _prevShownPageInfo;
        
        private double _zoomRatio;
        
        private PageKind _defaultMainPage;
        
        private System.Collections.Generic.List<PageEntry> _moreShownPagesInfo;
        
        private System.Windows.Thickness _thickOffset;
        
        /// <summary>
        /// First page shown after start
        /// </summary>
        public static PageKind FirstPage {
            get {
                return _firstPageType;
            }
            set {
                _firstPageType = value;
            }
        }
        
        public double ZoomRatio {
            get {
                return this._zoomRatio;
            }
            private set {
                this._zoomRatio = value;
            }
        }
        
        /// <summary>
        /// Get current page information
        /// </summary>
        public PageEntry CurPage {
            get {
                return this._currShownPageInfo;
            }
        }
        
        /// <summary>
        /// Программа загружена и готова к отображению окна, начинаем отображать странички
        /// </summary>
        private void Window_Loaded(object sender, System.Windows.RoutedEventArgs e) {
            // Double cache for quality
            this.BackgroundImage.CacheMode = new System.Windows.Media.BitmapCache(this.ZoomRatio = (this.ScaledView.ActualWidth / this.BackgroundImage.ActualWidth));
            double margin_x = 0;
            double margin_y = 0;
            if ((this.ScaledView.ActualWidth != this.ActualWidth)) {
                margin_x = ((this.ScaledView.ActualWidth - this.ActualWidth) 
                            / 2);
            }
            else {
                if ((this.ScaledView.ActualHeight != this.ActualHeight)) {
                    margin_y = ((this.ScaledView.ActualHeight - this.ActualHeight) 
                                / 2);
                }
            }
            if (((margin_x != 0) 
                        | (margin_y != 0))) {
                this.ScaledView.Margin = new System.Windows.Thickness(-margin_x, -margin_y, 0, 0);
            }
            // Ждём окончания инициализации, попутно обрабатываем проверку на обновления (если есть)
            Core.AppData.Update.Waiter.WaitOne();
            if (Core.AppData.Update.NewVersionExists()) {
                NorvoZo.Views.PageMessage.MessageArgs _page_msg_argn = new NorvoZo.Views.PageMessage.MessageArgs((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(4820)], (string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(4851)], new NorvoZo.Views.PageMessage.MessageButton[2] {new NorvoZo.Views.PageMessage.MessageButton((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(4878)])
                                , new NorvoZo.Views.PageMessage.MessageButton((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(2231)])}
                            , MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark, new Core.PageConfirmedCallback(NewVerPage_Confirmed), NorvoZo.Views.PageMessage.MessageOptions.None, NorvoZo.Views.PageMessage.MessageOptions.None);
                this.NavigateTo(PageKind.Message, _page_msg_argn, force_reinit_page_data: false, temporary: false);
            }
            else {
                // Подключаем биллетень(если есть)
                Core.AppData.Bulletin.Waiter.WaitOne();
                if (Core.AppData.Bulletin.IsAvailable()) {
                    NorvoZo.Views.PageMessage.MessageOptions _flags = NorvoZo.Views.PageMessage.MessageOptions.None;
                    if (((int)Core.AppData.Bulletin.MessageFlags & 1) 
                                == 1) {
                        _flags = (_flags | NorvoZo.Views.PageMessage.MessageOptions.DontShowAgain);
                    }
                    NorvoZo.Views.PageMessage.MessageArgs _page_msg_argn = new NorvoZo.Views.PageMessage.MessageArgs(Core.AppData.Bulletin.MessageTitle, Core.AppData.Bulletin.MessageText, new NorvoZo.Views.PageMessage.MessageButton[1] {new NorvoZo.Views.PageMessage.MessageButton((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(2231)])}
                                , MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark, new Core.PageConfirmedCallback(BulletinPage_Confirmed), NorvoZo.Views.PageMessage.MessageOptions.DontShowAgain, _flags);
                    this.NavigateTo(PageKind.Message, _page_msg_argn, force_reinit_page_data: false, temporary: false);
                }
                else {
                    this.NavigateTo(FirstPage, 0, false, true);
                }
            }
        }
        
        /// <summary>
        /// Click on Bookmark(from PageBookmarks)
        /// </summary>
        private void Bookmark_Click(object sender, System.Windows.RoutedEventArgs e) {
            LanleTor.Bookmark _clkd_bkmk = ((LanleTor.Bookmark)(sender));
            Core.IPage _curr_page = ((Core.IPage)(this._currShownPageInfo.Page));
            if ((_curr_page.State != Core.PageState.Running)) {
                return;
            }
            string _tag = ((string)(_clkd_bkmk.Tag));
            // On Back bookmark click
            if (_tag == Core.EncodedResources.GetString(4903)) {
                if (_curr_page.IsEnableBookmark(MainWindow.BookmarkFlags.BackBookmark)) {
                    this.ReturnToRoot();
                }
            }
            // On Info bookmark click
            else if (_tag == Core.EncodedResources.GetString(4912)) {
                _curr_page.IsEnableBookmark(MainWindow.BookmarkFlags.InfoBookmark);
            }
            // On Settings bookmark click
            else if (_tag == Core.EncodedResources.GetString(4921)) {
                if (_curr_page.IsEnableBookmark(MainWindow.BookmarkFlags.SettingsBookmark)) {
                    this.NavigateTo(PageKind.Settings, 0, true, false);
                }
            }
            // On Help bookmark click
            else if (_tag == Core.EncodedResources.GetString(4938)) {
                Core.HelpViewer.Show(0, App.HelpFileName, (uint)App.CurHelpContext);
            }
            // On Exit bookmark click
            else if (_tag == Core.EncodedResources.GetString(4947)) {
                if (_curr_page.IsEnableBookmark(MainWindow.BookmarkFlags.ExitBookmark)) {
                    NorvoZo.Controls.Blackboard _exit_board = new NorvoZo.Controls.Blackboard();
                    _exit_board.VerticalAlignment = System.Windows.VerticalAlignment.Top;
                    _exit_board.Margin = new System.Windows.Thickness(0, 30, 0, 0);
                    _exit_board.BoardTitle = null;
                    System.Windows.Controls.TextBlock _t = new System.Windows.Controls.TextBlock();
                    _t.TextWrapping = System.Windows.TextWrapping.Wrap;
                    _t.TextAlignment = System.Windows.TextAlignment.Center;
                    _t.VerticalAlignment = System.Windows.VerticalAlignment.Center;
                    _t.Inlines.Add(new System.Windows.Documents.Run((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(4956)]
                                    + Core.EncodedResources.GetString(3842)));
                    System.Windows.Documents.Hyperlink _l0 = new System.Windows.Documents.Hyperlink(new System.Windows.Documents.Run(Core.EncodedResources.GetString(4991)));
                    _l0.NavigateUri = new System.Uri((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5028)]);
                    _l0.RequestNavigate += this.Hyperlink_RequestNavigate;
                    _t.Inlines.Add(_l0);
                    string[] _s = ((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5055)]).Split('#');
                    _t.Inlines.Add(Core.EncodedResources.GetString(5094) + _s[0]);
                    System.Windows.Documents.Hyperlink _l1 = new System.Windows.Documents.Hyperlink(new System.Windows.Documents.Run(_s[1]));
                    _l1.NavigateUri = new System.Uri(Core.EncodedResources.GetString(5099) 
                                    + (string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5114)]);
                    _l1.RequestNavigate += this.Hyperlink_RequestNavigate;
                    _t.Inlines.Add(_l1);
                    _t.Inlines.Add(new System.Windows.Documents.Run(_s[2]));
                    _exit_board.BoardContent = _t;
                    NorvoZo.Views.PageMessage.MessageArgs _page_msg_dalog = new NorvoZo.Views.PageMessage.MessageArgs((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5141)], (string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5168)], new NorvoZo.Views.PageMessage.MessageButton[2] {new NorvoZo.Views.PageMessage.MessageButton((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5203)], App.GetSound(App.SoundCue.ExitConfirm))
                                    , new NorvoZo.Views.PageMessage.MessageButton((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5218)], App.GetSound(App.SoundCue.ExitCancel))}
                                , MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark, new Core.PageConfirmedCallback(this.ExitPage_Confirmed), App.GetSound(App.SoundCue.ExitQuestion)
                                , _exit_board);
                    this.NavigateTo(PageKind.Message, _page_msg_dalog, true, false);
                }
            }
        }
        
        #region Методы
        /// <summary>
        /// Подтверждение перехода в браузер для прочтения описания обновления
        /// </summary>
        private static void NewVerPage_Confirmed(object aSender, Core.ResultEventArgs aArgs) {
            if ((aArgs.Result == 0)) {
                try {
                    System.Uri _download_uri;
                    if (System.Uri.TryCreate(Core.AppData.Update.DownloadURL, System.UriKind.Absolute, out _download_uri) 
                                && (_download_uri.Scheme == System.Uri.UriSchemeHttp || _download_uri.Scheme == System.Uri.UriSchemeHttps)) {
                        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(_download_uri.AbsoluteUri) { UseShellExecute = true });
                    }
                }
                catch (System.Exception) {
                }
                System.Windows.Application.Current.Shutdown();
            }
            else {
                ((MainWindow)(System.Windows.Application.Current.MainWindow)).NavigateTo(FirstPage, 0, false, true);
            }
        }
        
        private static void BulletinPage_Confirmed(object aSender, Core.ResultEventArgs aArgs) {
            NorvoZo.Views.PageMessage Pg = ((NorvoZo.Views.PageMessage)(aSender));
            if ((Pg.SelectedSettings & NorvoZo.Views.PageMessage.MessageOptions.DontShowAgain) 
                        == NorvoZo.Views.PageMessage.MessageOptions.DontShowAgain) {
                Core.AppData.Bulletin.Hide();
            }
            ((MainWindow)(System.Windows.Application.Current.MainWindow)).NavigateTo(FirstPage, 0, false, true);
        }
        
        /// <summary>
        /// Подтверждение выхода из программы
        /// </summary>
        private void ExitPage_Confirmed(object aSender, Core.ResultEventArgs aArgs) {
            if ((aArgs.Result == 0)) {
                System.Windows.Application.Current.Shutdown();
            }
            else {
                this.PopPage();
            }
        }
        
        /// <summary>
        /// Returns to the default page
        /// </summary>
        public void ReturnToRoot() {
            if ((this._forceReInitPageData == false)) {
                this.NavigateTo(this._defaultMainPage, this._defaultParam, false, true);
            }
            else {
                this.PopPage(0);
            }
        }
        
        /// <summary>
        /// Helper function
        /// </summary>
        private System.Windows.Controls.UserControl CreateAndAppendPage(PageKind pageType, object extraParam) {
            // Создаём новую страничку
            System.Windows.Controls.UserControl Pg = null;
            switch (pageType) {
                case PageKind.Home:
                    Pg = new NorvoZo.Views.PageHome();
                    break;
                case PageKind.Alphabet:
                    Pg = new NorvoZo.Views.PageAlphabet();
                    break;
                case PageKind.IdentifyLetter:
                    Pg = new NorvoZo.Views.PageIdentifyLetter(extraParam);
                    break;
                case PageKind.FillInLetter:
                    Pg = new NorvoZo.Views.PageFillInLetter(((int)(extraParam)) 
                                    == 0 ? Core.TaskMode.FirstLetter : Core.TaskMode.GivenLetter);
                    break;
                case PageKind.FindWords:
                    Pg = new NorvoZo.Views.PageFindWords();
                    break;
                case PageKind.FindLetter:
                    Pg = new NorvoZo.Views.PageFindLetter(((int)(extraParam)));
                    break;
                case PageKind.FillInLetterAlt:
                    Pg = new NorvoZo.Views.PageFillInLetter(Core.TaskMode.WholeWord);
                    break;
                case PageKind.SortLetters:
                    Pg = new NorvoZo.Views.PageSortLetters(((int)(extraParam)));
                    break;
                case PageKind.Memory:
                    Pg = new NorvoZo.Views.PageMemory(extraParam);
                    break;
                case PageKind.Hangman:
                    Pg = new NorvoZo.Views.PageHangman();
                    break;
                case PageKind.Crossword:
                    Pg = new NorvoZo.Views.PageCrossword(((int)(extraParam)));
                    break;
                case PageKind.ExerciseMenu:
                    Pg = new NorvoZo.Views.PageExcerciseMenu(((NorvoZo.Views.PageExcerciseMenu.MenuArgs)(extraParam)));
                    break;
                case PageKind.Settings:
                    Pg = new NorvoZo.Views.PageSettings();
                    break;
                case PageKind.Message:
                    Pg = new NorvoZo.Views.PageMessage(((NorvoZo.Views.PageMessage.MessageArgs)(extraParam)));
                    break;
                case PageKind.FullVerActivation:
                    Pg = new NorvoZo.Views.PageFullVerActivation();
                    break;
                case PageKind.LicenseDetails:
                    Pg = new NorvoZo.Views.PageLicenseDetails();
                    break;
            }
            // Инициализируем новую страничку:
            // Делаем её невидимой и не реагирующей на клики мышкой
            Pg.Opacity = 0;
            Pg.IsHitTestVisible = false;
            Pg.Margin = this._thickOffset;
            // Помещаем страницу в обе колонки
            System.Windows.Controls.Grid.SetColumnSpan(Pg, 2);
            // Применяем новую страницу на рабочее поле окна
            this.ContentGrid.Children.Add(Pg);
            return Pg;
        }
        
        /// <summary>
        /// Helper function
        /// </summary>
        private void _SaveCurrentPageParams() {
            // Сохраняем копию текущей странички в предыдущей странице
            this._prevShownPageInfo.Change(this._currShownPageInfo);
            Core.IPage page = ((Core.IPage)(this._currShownPageInfo.Page));
            page.State = Core.PageState.Hiding;
            if ((this._currShownPageInfo.Page is Core.IDelayedPage)) {
                Core.DelayScheduler.Cancel((Core.IDelayedPage)(this._currShownPageInfo.Page));
            }
            Core.AudioPlayer.Stop(Core.AudioPlayer.PlaybackMode.Default);
            if ((this._currShownPageInfo.Page is Core.IActionHandler)) {
                Core.AudioPlayer.Stop((Core.IActionHandler)(this._currShownPageInfo.Page));
            }
            if ((this._currShownPageInfo.Type == MainWindow.PageKind.Home)) {
                Core.Licensing.Info.StatusConfirmed = true;
            }
        }
        
        /// <summary>
        /// Переходим на указанную страничку, текущая переводится в состояние "Hiding"
        /// </summary>
        public void NavigateTo(PageKind pageType, object extraParam) {
            this.NavigateTo(pageType, extraParam, force_reinit_page_data: false, temporary: false);
        }
        
        /// <summary>
        /// Переходим на указанную страничку, текущая переводится в состояние "Hiding"
        /// </summary>
        public void NavigateTo(PageKind pageType, object extraParam, bool temporary, bool force_reinit_page_data) {
            if (this._currShownPageInfo.IsSet()) {
                this._SaveCurrentPageParams();
            }
            // Достаём новую страницу
            System.Windows.Controls.UserControl Pg = this.CreateAndAppendPage(pageType, extraParam);
            // Если страница временная (после выхода отсюда нужно вернуть)
            if (temporary) {
                this._moreShownPagesInfo.Add(new PageEntry(this._currShownPageInfo));
                this._isExitRequested = false;
            }
            else {
                // если остались старые вторичные страницы - удаляем их
                if ((this._moreShownPagesInfo.Count 
                            != 0)) {
                    foreach (PageEntry PgI in this._moreShownPagesInfo) {
                        this.ContentGrid.Children.Remove(PgI.Page);
                    }
                    this._moreShownPagesInfo.Clear();
                }
                this._isExitRequested = true;
            }
            this._currShownPageInfo.Change(pageType, Pg, temporary);
            // Обновляем параметры после первого показа окна
            if ((force_reinit_page_data 
                        || (this._defaultMainPage == PageKind.None))) {
                this._defaultMainPage = pageType;
                this._defaultParam = extraParam;
                this._forceReInitPageData = false;
            }
        }
        
        /// <summary>
        /// Возвращаемся на предыдущую страничку, текущая переводится в состояние "Hiding"
        /// </summary>
        public void PopPage() {
            this.PopPage((this._moreShownPagesInfo.Count - 1));
        }
        
        /// <summary>
        /// Возвращаемся на предыдущую страничку, текущая переводится в состояние "Hiding"
        /// </summary>
        public void PopPage(int depth) {
            this._SaveCurrentPageParams();
            this._isExitRequested = true;
            // Если отступ больше нуля, удаляем лишние страницы
            if ((depth + 1) 
                        < this._moreShownPagesInfo.Count) {
                for (int i = depth + 1; (i < this._moreShownPagesInfo.Count); i++) {
                    this.ContentGrid.Children.Remove(this._moreShownPagesInfo[i].Page);
                }
                this._moreShownPagesInfo.RemoveRange((depth + 1), (this._moreShownPagesInfo.Count - depth)
                                - 1);
            }
            this._currShownPageInfo.Change(this._moreShownPagesInfo[(this._moreShownPagesInfo.Count - 1)]);
            this._moreShownPagesInfo.RemoveAt((this._moreShownPagesInfo.Count - 1));
            this._currShownPageInfo.Page.Visibility = System.Windows.Visibility.Visible;
            // Если отступ нулевой, обнуляем флаг перепроверки
            if ((this._forceReInitPageData 
                        && (depth == 0))) {
                this._forceReInitPageData = false;
            }
            // Вызываем анимацию переключения страничек
            this.StoryboardHideContent.Begin(this._prevShownPageInfo.Page);
        }
        
        /// <summary>
        /// Отображаем указанную страничку {! Предупреждение !} Асинхронный процесс {! Предупреждение !}
        /// </summary>
        public void ActivatePage(System.Windows.Controls.UserControl newPage) {
            // Вызываем анимацию переключения страничек
            if (this._prevShownPageInfo.IsSet()) {
                this.StoryboardHideContent.Begin(this._prevShownPageInfo.Page);
            }
            else {
                // Предыдущей странички нет, отображаем новую сразу
                newPage.Opacity = 1;
                newPage.IsHitTestVisible = true;
                ((Core.IPage)(newPage)).State = Core.PageState.Running;
                ((Core.IPage)(newPage)).OnShown();
                this.UpdateBookmarks();
            }
            App.HelpContext _help_context = ((Core.IPage)(newPage)).HelpContextID;
            if ((_help_context != App.HelpContext.None)) {
                App.CurHelpContext = _help_context;
            }
        }
        
        /// <summary>
        /// Показываем содержимое страницы после анимации:
        /// </summary>
        private void AnimHideContent_Completed(object sender, System.EventArgs e) {
            if (this._isExitRequested) {
                // #### Если требуется удалить предыдущую страницу:
                this.ContentGrid.Children.Remove(this._prevShownPageInfo.Page);
            }
            else {
                // #### Если требуется сохранить предыдущую страницу:
                // Скрываем страничку
                this._prevShownPageInfo.Page.Opacity = 0;
                // Делаем её не реагирующей на клики мышкой
                this._prevShownPageInfo.Page.IsHitTestVisible = false;
                // Делаем её невидимой
                this._prevShownPageInfo.Page.Visibility = System.Windows.Visibility.Hidden;
            }
            this._prevShownPageInfo.Clear();
            this.UpdateBookmarks();
            this.StoryboardShowContent.Begin(this._currShownPageInfo.Page);
        }
        
        /// <summary>
        /// Отображаем содержимое страницы после анимации:
        /// </summary>
        private void AnimShowContent_Completed(object sender, System.EventArgs e) {
            // Показываем новую страничку
            this._currShownPageInfo.Page.Opacity = 1;
            this._currShownPageInfo.Page.IsHitTestVisible = true;
            ((Core.IPage)(this._currShownPageInfo.Page)).State = Core.PageState.Running;
            ((Core.IPage)(this._currShownPageInfo.Page)).OnShown();
            if (Core.Licensing.Info.StatusConfirmed) {
                if (((Core.IPage)(this._currShownPageInfo.Page)).AccessValidLicenseOnly) {
                    if ((Core.Licensing.Info.IsLicenseValid == false)) {
                        Core.AppData.Path = null;
                    }
                }
            }
        }
        
        /// <summary>
        /// Обновляем содержимое всплывающих закладок
        /// </summary>
        public void UpdateBookmarks() {
            MainWindow.BookmarkFlags _enable_bookmarks = ((Core.IPage)(this._currShownPageInfo.Page)).EnabledBookmarks;
            this.FirstBookmark.IsHidden = ((_enable_bookmarks & BookmarkFlags.BackBookmark) 
                        != BookmarkFlags.BackBookmark);
            this.SecondBookmark.IsHidden = ((_enable_bookmarks & BookmarkFlags.InfoBookmark) 
                        != BookmarkFlags.InfoBookmark);
            this.ThirdBookmark.IsHidden = ((_enable_bookmarks & BookmarkFlags.SettingsBookmark) 
                        != BookmarkFlags.SettingsBookmark);
            this.FourthBookmark.IsHidden = ((_enable_bookmarks & BookmarkFlags.HelpBookmark) 
                        != BookmarkFlags.HelpBookmark);
            this.FifthBookmark.IsHidden = ((_enable_bookmarks & BookmarkFlags.ExitBookmark) 
                        != BookmarkFlags.ExitBookmark);
            if ((this.FirstBookmark.IsEnabled == false)) {
                this.FirstBookmark.IsEnabled = (this.SecondBookmark.IsEnabled = (this.ThirdBookmark.IsEnabled = (this.FourthBookmark.IsEnabled = (this.FifthBookmark.IsEnabled = true))));
            }
        }
        
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e) {
            try {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            }
            catch (System.Exception) {
            }
        }
        
        /// <summary>
        /// Shows exercise menu page with rating
        /// </summary>
        /// <param name="_header"></param>
        /// <param name="_rating"></param>
        /// <param name="closed"></param>
        public void ShowRatingExercise(string _header, int _rating, Core.PageConfirmedCallback closed) {
            LanleTor.Ratings _progress = new LanleTor.Ratings();
            System.Windows.Controls.Viewbox _viewbox = new System.Windows.Controls.Viewbox();
            _viewbox.Child = _progress;
            _progress.EmptyPartFill = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(47, 136, 143));
            _progress.Value = _rating;
            NorvoZo.Views.PageExcerciseMenu.MenuArgs _opt = new NorvoZo.Views.PageExcerciseMenu.MenuArgs(_header, _viewbox, (string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5231)], new NorvoZo.Views.PageExcerciseMenu.MenuItem[2] { new NorvoZo.Views.PageExcerciseMenu.MenuItem((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5262)], App.GetSound(App.SoundCue.RatingStart))
                                , new NorvoZo.Views.PageExcerciseMenu.MenuItem((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5293)], App.GetSound(App.SoundCue.MenuBack))}
                            , closed, App.GetSound(App.SoundCue.RatingTitle));
            ((MainWindow)(System.Windows.Application.Current.MainWindow)).NavigateTo(PageKind.ExerciseMenu, _opt, true, false);
        }
        
        public void ShowExerciseMenu(string _custom_data, object _filter_item1, object _filter_item2, Core.PageConfirmedCallback closed) {
            NorvoZo.Views.PageExcerciseMenu.MenuArgs _opt = new NorvoZo.Views.PageExcerciseMenu.MenuArgs(_custom_data, _filter_item1, (string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5322)], new NorvoZo.Views.PageExcerciseMenu.MenuItem[2] {new NorvoZo.Views.PageExcerciseMenu.MenuItem((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5357)], App.GetSound(App.SoundCue.ExerciseStart))
                                , new NorvoZo.Views.PageExcerciseMenu.MenuItem((string)Core.AppData.GetStrings()[Core.EncodedResources.GetString(5293)], App.GetSound(App.SoundCue.MenuBack))}
                            , closed, _filter_item2);
            ((MainWindow)(System.Windows.Application.Current.MainWindow)).NavigateTo(PageKind.ExerciseMenu, _opt, true, false);
        }
        #endregion
    }
}
