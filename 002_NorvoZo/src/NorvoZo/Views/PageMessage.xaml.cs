/*
 * Builds a message page from a MessageArgs: a title, a text, optional content, one StaticButton
 * per MessageButton, and a do-not-show-again check box that is visible only when offered. Each
 * button's Tag is its index, which the Callback receives while State is Running. Hovering over a
 * button plays its sound if it has one. The caller reads SelectedSettings to learn whether the box
 * was left ticked. The title sound plays on the first OnShown only.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Core;
using LanleTor;

namespace NorvoZo.Views {
    /// <summary>
    /// UI page with a title, a text, optional content and buttons. The callback gets the index of
    /// the pressed button and this page; the page does not navigate by itself.
    /// </summary>
    public sealed partial class PageMessage : UserControl, IPage {
        /// <summary>
        /// Marked as flags so options can be combined; DontShowAgain is the only one defined.
        /// </summary>
        [Flags]
        public enum MessageOptions { None = 0, DontShowAgain = 1 }

        /// <summary>
        /// One button. With the one-argument constructor no hover sound plays.
        /// </summary>
        public sealed class MessageButton {
            public MessageButton(string text) : this(text, null) { }
            public MessageButton(string text, string sound) { Text = text; Sound = sound; }
            public string Text { get; private set; }
            /// <summary>Played when the mouse enters the button; may be null.</summary>
            public string Sound { get; private set; }
        }

        public sealed class MessageArgs {
            /// <summary>offered: the options the page shows; selected: those ticked at the start.</summary>
            public MessageArgs(string title, string text, MessageButton[] buttons, MainWindow.BookmarkFlags bookmarks, PageConfirmedCallback callback, MessageOptions offered, MessageOptions selected)
                : this(title, text, buttons, bookmarks, callback, null, null) {
                // This form has no title sound or content: it chains to the other constructor with
                // nulls and then sets the options.
                Offered = offered;
                Selected = selected;
            }
            /// <summary>
            /// With this form, Offered and Selected stay None, so the check box is hidden and
            /// unticked.
            /// </summary>
            public MessageArgs(string title, string text, MessageButton[] buttons, MainWindow.BookmarkFlags bookmarks, PageConfirmedCallback callback, string titleSound, object content) {
                Title = title; Text = text; Buttons = buttons; Bookmarks = bookmarks; Callback = callback; TitleSound = titleSound; Content = content;
            }
            public string Title { get; private set; }
            public string Text { get; private set; }
            public MessageButton[] Buttons { get; private set; }
            public MainWindow.BookmarkFlags Bookmarks { get; private set; }
            public PageConfirmedCallback Callback { get; private set; }
            public string TitleSound { get; private set; }
            public object Content { get; private set; }
            public MessageOptions Offered { get; private set; }
            public MessageOptions Selected { get; private set; }
        }

        private MessageArgs args;
        /// <summary>
        /// True until the first OnShown plays the title sound.
        /// </summary>
        private bool playTitleSound;

        public PageState State { get; set; }
        public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }
        public bool AccessValidLicenseOnly => false;
        public App.HelpContext HelpContextID => App.HelpContext.None;

        /// <summary>
        /// The options the user left ticked.
        /// </summary>
        public MessageOptions SelectedSettings => OptionBox.IsChecked == true ? MessageOptions.DontShowAgain : MessageOptions.None;

        public PageMessage(MessageArgs args) {
            InitializeComponent();
            this.args = args;
            // The bookmarks come from the caller, unlike the menu page's fixed set;
            // IsEnableBookmark still answers true for each one.
            this.EnabledBookmarks = args.Bookmarks;
            this.TitleText.Text = args.Title;
            this.MessageText.Text = args.Text;
            this.MessageContent.Content = args.Content;
            // Only the DontShowAgain bit is tested, so other bits in Offered or Selected have no
            // effect here.
            this.OptionBox.Visibility = (args.Offered & MessageOptions.DontShowAgain) != 0 ? Visibility.Visible : Visibility.Collapsed;
            // If Selected has the bit and Offered does not, the box starts ticked while hidden.
            this.OptionBox.IsChecked = (args.Selected & MessageOptions.DontShowAgain) != 0;
            for (int i = 0; i < args.Buttons.Length; i++) {
                StaticButton button = new StaticButton();
                button.Title = args.Buttons[i].Text;
                // The index in Tag links the button back to args.Buttons in both handlers.
                button.Tag = i;
                button.Click += Button_Click;
                button.MouseEnter += Button_MouseEnter;
                this.ButtonPanel.Children.Add(button);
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

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }

        private void Button_Click(object sender, RoutedEventArgs e) {
            // Clicks in any state other than Running are dropped.
            if (State != PageState.Running)
                return;
            // Example: the second button has Tag 1, so the callback gets result 1. Unlike the menu
            // page, there is no offset to remove.
            args.Callback(this, new ResultEventArgs((int)((StaticButton)sender).Tag));
        }

        private void Button_MouseEnter(object sender, MouseEventArgs e) {
            // Unlike clicks, hover sounds play in any State.
            string sound = args.Buttons[(int)((StaticButton)sender).Tag].Sound;
            if (sound != null)
                AudioPlayer.Play(sound, AudioPlayer.PlaybackMode.single);
        }
    }
}
