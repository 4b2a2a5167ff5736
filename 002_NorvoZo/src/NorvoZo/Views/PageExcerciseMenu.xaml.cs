/*
 * Builds a numbered menu page from a MenuArgs. Each MenuItem becomes a LanleTor.MenuItem numbered
 * from 1, and that number minus one is the index passed back to the caller. A click reaches the
 * Callback only while State is Running, and hovering over an item plays its sound. The title sound
 * plays once, on the first OnShown. When the control has loaded, the main window activates it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core;

namespace NorvoZo.Views {
    /// <summary>
    /// UI menu page with a title, content, a subtitle and items. The callback gets the index of the
    /// chosen item; the page does not navigate by itself.
    /// </summary>
    public sealed partial class PageExcerciseMenu : UserControl, IPage {
        /// <summary>
        /// Describes one entry. The two-argument constructor leaves SubContent null.
        /// </summary>
        public sealed class MenuItem {
            public MenuItem(string text, string sound) : this(text, null, sound) { }
            /// <summary>
            /// Sound is typed object and is handed to AudioPlayer.Play unchanged when the mouse
            /// enters the item.
            /// </summary>
            public MenuItem(string text, FrameworkElement subContent, object sound) { Text = text; SubContent = subContent; Sound = sound; }
            public string Text { get; private set; }
            /// <summary>Shown under the item's text; may be null.</summary>
            public FrameworkElement SubContent { get; private set; }
            /// <summary>Played when the mouse enters the item.</summary>
            public object Sound { get; private set; }
        }

        public sealed class MenuArgs {
            /// <summary>
            /// Stores every value as given. Items must not be null, because the page constructor
            /// reads its Length.
            /// </summary>
            public MenuArgs(string title, object content, string subtitle, MenuItem[] items, PageConfirmedCallback callback, object titleSound) {
                Title = title; Content = content; Subtitle = subtitle; Items = items; Callback = callback; TitleSound = titleSound;
            }
            public string Title { get; private set; }
            public object Content { get; private set; }
            public string Subtitle { get; private set; }
            public MenuItem[] Items { get; private set; }
            public PageConfirmedCallback Callback { get; private set; }
            public object TitleSound { get; private set; }
        }

        private MenuArgs args;
        /// <summary>
        /// Set only when a title sound exists, and cleared the first time it plays.
        /// </summary>
        private bool playTitleSound;

        public PageState State { get; set; }
        public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }
        public bool AccessValidLicenseOnly => false;
        /// <summary>
        /// None keeps the help context that the caller set before opening the menu.
        /// </summary>
        public App.HelpContext HelpContextID => App.HelpContext.None;

        public PageExcerciseMenu(MenuArgs args) {
            InitializeComponent();
            this.args = args;
            // Back, help and exit are enabled, and IsEnableBookmark answers true for every
            // bookmark.
            this.EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;
            this.TitleText.Text = args.Title;
            this.MenuContent.Content = args.Content;
            this.SubtitleText.Text = args.Subtitle;
            for (int i = 0; i < args.Items.Length; i++) {
                LanleTor.MenuItem item = new LanleTor.MenuItem();
                // Number counts from 1 for display. MenuItem_Click and MenuItem_MouseEnter
                // subtract one to get the index into args.Items back.
                item.Number = i + 1;
                item.Title = args.Items[i].Text;
                item.SubTitle = args.Items[i].SubContent;
                item.Click += MenuItem_Click;
                item.MouseEnter += MenuItem_MouseEnter;
                // Items are appended in array order, so the first item comes first in MenuPanel.
                this.MenuPanel.Children.Add(item);
            }
            this.playTitleSound = args.TitleSound != null;
        }

        public void OnShown() {
            // The title sound plays on the first showing only.
            if (playTitleSound) {
                playTitleSound = false;
                AudioPlayer.Play(args.TitleSound, AudioPlayer.PlaybackMode.Default);
            }
        }

        public bool IsEnableBookmark(MainWindow.BookmarkFlags aBM) => true;

        /// <summary>
        /// Loaded handler that hands this page to the main window's ActivatePage.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e) {
            // Clicks in any other state, such as Animating, are dropped, not queued.
            if (State != PageState.Running)
                return;
            // Example: the third item has Number 3, so the callback gets result 2.
            args.Callback(this, new ResultEventArgs(((LanleTor.MenuItem)sender).Number - 1));
        }

        private void MenuItem_MouseEnter(object sender, MouseEventArgs e) {
            // Unlike clicks, hover sounds play in every State, using PlaybackMode.single.
            AudioPlayer.Play(args.Items[((LanleTor.MenuItem)sender).Number - 1].Sound, AudioPlayer.PlaybackMode.single);
        }
    }
}
