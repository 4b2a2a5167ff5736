/*
 * Lets the user choose which letters are enabled. The constructor adds one selectable LetterCard
 * per ContentState letter, in that order, and marks those already enabled. Card clicks and the
 * select-all button keep the read-only dependency property EnabledLettersCount equal to the number
 * of selected cards, and EnLettersCntToStringConverter formats that count as a labelled string.
 * Only the save button writes the choice back, both to each letter's IsEnabled and to the current
 * user's profile.
 */
namespace NorvoZo.Views {
    using System;
    using System.CodeDom.Compiler;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Data;
    using System.Windows.Ink;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Effects;
    using System.Windows.Media.Media3D;
    using System.Windows.Media.TextFormatting;
    using System.Windows.Threading;
    using Core;
    using LanleTor;
    using SKUtils;
    using NorvoZo;
    using NorvoZo.Controls;



    public sealed partial class PageSettings : UserControl, IPage {
        /// <summary>
        /// Registered read-only, so only code holding the key can set it, as the CLR setter below
        /// does.
        /// </summary>
        private static readonly DependencyPropertyKey EnabledLettersCountPropertyKey = DependencyProperty.RegisterReadOnly("EnabledLettersCount", typeof(int), typeof(PageSettings), new PropertyMetadata(0));
        public static readonly DependencyProperty EnabledLettersCountProperty = EnabledLettersCountPropertyKey.DependencyProperty;

        public int EnabledLettersCount {
            get { return (int)GetValue(EnabledLettersCountProperty); }
            set { SetValue(EnabledLettersCountPropertyKey, value); }
        }


        public PageState State { get; set; }


        public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }


        public bool AccessValidLicenseOnly => false;


        public App.HelpContext HelpContextID => App.HelpContext.MainSettings;



        public PageSettings() {
            this.InitializeComponent();

            // The Back bookmark is left out when the main window's current page holds no page.
            this.EnabledBookmarks =
                ((MainWindow)Application.Current.MainWindow).CurPage.Page == null ? (MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark) : (MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark);

            int lEnabledCnt = 0;
            // Cards are added in ContentState.Letters order; BtnSave_Click relies on CardPanel
            // child i belonging to letter i.
            foreach (Letter lt in ContentState.Letters) {
                LetterCard lCard = new LetterCard();
                lCard.Letter = new LetterSlot(lt);
                lCard.AddHandler(LetterCard.ClickEvent, new RoutedEventHandler(LetterCard_Click));
                if (lt.IsEnabled) {
                    lCard.IsSelected = true;
                    lEnabledCnt++;
                }
                CardPanel.Children.Add(lCard);
            }
            EnabledLettersCount = lEnabledCnt;
        }


        public void OnShown() { }


        public bool IsEnableBookmark(MainWindow.BookmarkFlags aBM) => true;


        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }


        private void LetterCard_Click(object sender, RoutedEventArgs e) {
            if (State != PageState.Running)
                return;

            LetterCard lCard = (LetterCard)sender;
            // The assignment flips the selection and the if tests the new value, so the count
            // rises on select and falls on deselect.
            if (lCard.IsSelected = !lCard.IsSelected)
                EnabledLettersCount++;
            else
                EnabledLettersCount--;
        }


        private void BtnSave_Click(object sender, RoutedEventArgs e) {
            if (State != PageState.Running)
                return;

            UserProfile lKid = (UserProfile)AppState.Users.CurUser.Profile;
            int i;
            LetterCard lLetterCard;
            for (i = 0; i < ContentState.Letters.Length; i++) {
                lLetterCard = (LetterCard)CardPanel.Children[i];
                // Each letter's IsEnabled and the profile entry at the same index both receive the
                // card's selection.
                lKid.SetLetterEnabled(i, lLetterCard.Letter.Letter.IsEnabled = lLetterCard.IsSelected);
            }

            MainWindow lMW = (MainWindow)Application.Current.MainWindow;
            // A temporary page is popped; otherwise the home page is opened.
            if (lMW.CurPage.IsTemporary)
                lMW.PopPage();
            else
                lMW.NavigateTo(MainWindow.PageKind.Home, 0, false, true);
        }


        /// <summary>
        /// Only cards that were unselected add to the count, so already selected cards are not
        /// counted twice.
        /// </summary>
        private void BtnSelAll_Click(object sender, RoutedEventArgs e) {
            int lEnabledCnt = EnabledLettersCount;
            LetterCard lCard;
            foreach (object lUE in CardPanel.Children) {
                lCard = (LetterCard)lUE;
                if (!lCard.IsSelected) {
                    lCard.IsSelected = true;
                    lEnabledCnt++;
                }
            }
            EnabledLettersCount = lEnabledCnt;
        }
    }


    /// <summary>
    /// A one-way converter that joins the enabled-letters label and the count with a colon format;
    /// ConvertBack is not supported.
    /// </summary>
    sealed class EnLettersCntToStringConverter : IValueConverter {
        public object Convert(object aValue, Type aTargetType, object aParameter, CultureInfo aCulture) {
            return string.Format(SKString.FormatStringColon, Application.Current.TryFindResource("ERES_ENABLED_LETTERS"), aValue);
        }

        public object ConvertBack(object aValue, Type aTargetType, object aParameter, CultureInfo aCulture) {
            throw new NotSupportedException();
        }
    }

}
