/*
 * Shows whether the profile is a trial or licensed, and walks the user through license
 * deactivation across four panels: main, prompt, confirm and result. Each button calls
 * ChangeState, which picks the next panel, records the target step and fades out the visible
 * panel. AnimHide_Completed swaps visibility and fades the next panel in, and AnimShow_Completed
 * finishes the switch. Deactivation runs only after the confirm panel has been shown, and its
 * LicenseResult drives both the result panel text and what the final button does. On success, that
 * button offers to save the deactivation code to a file and then returns to the root page.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Core;
using App = NorvoZo.App;
using MainWindow = NorvoZo.MainWindow;
using System.IO;
using System.Text;

namespace NorvoZo.Views {
    /// <summary>
    /// UI page to show current used license details
    /// </summary>
    public sealed partial class PageLicenseDetails : UserControl, IPage {
        #region Data

        /// <summary>
        /// Steps of the deactivation flow; ChangeState maps each one to a panel.
        /// </summary>
        private enum DeactivationStep { Home, Prompt, Confirm, Result };

        private Storyboard animHide;
        private Storyboard animShow;
        /// <summary>
        /// prevShown is the panel currently visible or fading out, and nextShown is the panel being
        /// brought in. AnimHide_Completed copies nextShown into prevShown so that the next
        /// ChangeState fades out the right panel.
        /// </summary>
        private Panel prevShown;
        private Panel nextShown;

        // States
        private DeactivationStep nextState;
        /// <summary>
        /// Outcome of the last DeactivateCurrent call, assigned only in AnimShow_Completed. The
        /// result panel and DeactResConfirm_Click both read it.
        /// </summary>
        private LicenseResult result;

        // Others
        private static Microsoft.Win32.SaveFileDialog fileExportDlg;

        private PageState state;

        #endregion

        #region Properties

        public PageState State { get { return state; } set { state = value; } }
        public MainWindow.BookmarkFlags EnabledBookmarks {
            get;
            private set;
        }
        /// <summary>
        /// Returns false, so unlike the alphabet page this page is reachable without a valid
        /// license.
        /// </summary>
        public bool AccessValidLicenseOnly { get { return false; } }
        public App.HelpContext HelpContextID { get { return App.HelpContext.HelpLicensing; } }

        #endregion

        #region Constructors

        /// <summary>Default .ctor</summary>
        public PageLicenseDetails() {
            InitializeComponent();

            // The bookmark set never changes on this page, and IsEnableBookmark accepts every tag.
            this.EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;

            // Resources
            this.animHide = (Storyboard)FindResource("animHide");
            this.animShow = (Storyboard)FindResource("animShow");

            // The main panel is visible at start, so the first ChangeState fades it out.
            prevShown = this.mainPanel;

            // Trial profiles get the trial text and keep the copy-key button; licensed profiles
            // get the licensed text and lose the button.
            if (AppData.Profile.IsTrial()) {
                this.licenseStatusText.Text = (String)Application.Current.FindResource("hlpLicenseDetailsTrial");
            } else {
                this.licenseStatusText.Text = (String)Application.Current.FindResource("hlpLicenseDetailsLic");
                this.copyKeyButton.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Methods - IPage

        public void OnShown() { }
        public bool IsEnableBookmark(MainWindow.BookmarkFlags tag) {
            return true;
        }

        #endregion

        #region Event handlers

        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }

        /// <summary>
        /// Save current license activation key to the windows clipboard
        /// </summary>
        private void ActKeyCopy_Click(object sender, RoutedEventArgs e) {
            Clipboard.SetText(AppData.Profile.GetActivationKey());
        }

        /// <summary>
        /// Show deactivate page
        /// </summary>
        private void BtnDeactivate_Click(object sender, RoutedEventArgs e) {
            this.ChangeState(DeactivationStep.Prompt);
        }

        /// <summary>
        /// Confirm deactivation
        /// </summary>
        private void BtnDeactConfirm_Click(object sender, RoutedEventArgs e) {
            this.ChangeState(DeactivationStep.Confirm);
        }

        /// <summary>
        /// Cancel license deactiovation and return to main page
        /// </summary>
        private void BtnDeactCancel_Click(object sender, RoutedEventArgs e) {
            this.ChangeState(DeactivationStep.Home);
        }

        /// <summary>
        /// Deactivation finished, export its code and leave the page
        /// </summary>
        private void DeactResConfirm_Click(object sender, RoutedEventArgs e) {
            // Any failure, including a network error, sends the user back to the main panel
            // instead of exporting.
            if (this.result.Result != LicenseResult.ErrorCode.Success) {
                this.ChangeState(DeactivationStep.Home);
                return;
            }

            // Create save dialog once
            if (fileExportDlg == null) {
                // The dialog is static, so it is created once and its FileName and filter choice
                // carry over between page instances.
                fileExportDlg = new Microsoft.Win32.SaveFileDialog {
                    Filter = "Select License File|license.lic|XML Files (*.xml)|*.xml",
                    FilterIndex = 0,
                    AddExtension = true
                };
            }

            // Ask where to save the deactivation code
            if (fileExportDlg.ShowDialog(Application.Current.MainWindow) == true) {
                // ShowDialog returns a nullable bool and only true writes the file; cancelling
                // still falls through to ReturnToRoot.
                StreamWriter writer = null;

                // Write errors are swallowed and the user still returns to root. The finally block
                // closes the writer only if it was opened.
                try {
                    // Write deactivation code
                    writer = new StreamWriter(fileExportDlg.FileName, false, Encoding.UTF8);
                    // File layout: a header line from resources, the deactivation code, then for
                    // trial profiles a label line prefixed with "# " followed by the activation
                    // key.
                    writer.WriteLine((String)Application.Current.FindResource("hlpLicenseExportHdr"));
                    writer.WriteLine(result.Code);

                    if (AppData.Profile.IsTrial()) {
                        writer.WriteLine("# " + (String)Application.Current.FindResource("hlpLicenseActKey"));
                        writer.WriteLine(AppData.Profile.GetActivationKey());
                    }
                } catch {
                } finally {
                    if (writer != null)
                        writer.Close();
                }
            }

            // Return to start
            ((MainWindow)Application.Current.MainWindow).ReturnToRoot();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Change control page
        /// </summary>
        /// <param name="goToState"></param>
        private void ChangeState(DeactivationStep goToState) {
            // Only the Result step uses the App instance, to look up resource strings.
            App curApp;

            // Set new state and prepare for animation
            switch(goToState) {
                case DeactivationStep.Home:
                    this.nextShown = this.mainPanel;
                    break;

                case DeactivationStep.Prompt:
                    this.nextShown = this.deactPromptPanel;
                    break;

                case DeactivationStep.Confirm:
                    this.nextShown = this.deactConfirmPanel;
                    break;

                case DeactivationStep.Result:
                    curApp = ((App)Application.Current);

                    this.nextShown = this.deactResultPanel;

                    // On success, the text joins hlpLicenseCpyLicenseHdr and, after a carriage
                    // return, the same key, or for trial profiles that key with a "T" suffix.
                    if (this.result.Result == LicenseResult.ErrorCode.Success) {
                        this.deactResultText.Text =
                            (String)curApp.FindResource("hlpLicenseCpyLicenseHdr")
                            + "\r" +
                            (String)curApp.FindResource("hlpLicenseCpyLicenseHdr" + (AppData.Profile.IsTrial() ? "T" : ""));

                        this.deactResultButton.Title = (String)curApp.FindResource("hlpOk");
                    } else {
                        this.deactResultText.Text = (String)curApp.FindResource("hlpLicenseDeactError");

                        // A network failure adds a second line after the general error text.
                        if (this.result.Result == LicenseResult.ErrorCode.NetworkError)
                        this.deactResultText.Text += "\r" + (String)curApp.FindResource("hlpLicenseDeactNetworkError");

                        // The button title reflects the outcome, although DeactResConfirm_Click
                        // reads the result itself to decide what to do.
                        this.deactResultButton.Title = (String)curApp.FindResource("hlpCancel");
                    }

                    break;
            }

            // Stored so that AnimShow_Completed knows whether to run the deactivation once the new
            // panel is visible.
            this.nextState = goToState;

            // animate changing
            this.state = PageState.Animating;
            // Sets the state field directly and fades out whichever panel is currently shown.
            this.animHide.Begin(this.prevShown);
        }

        private void AnimHide_Completed(object sender, EventArgs e) {
            // Hide previous
            this.prevShown.Visibility = Visibility.Collapsed;

            // Update & show next
            this.nextShown.Opacity = 0;
            // The next panel becomes visible while fully transparent, and the show storyboard
            // brings it in.
            this.nextShown.Visibility = Visibility.Visible;

            // From here on the incoming panel counts as the shown one, so the show storyboard and
            // the next hide both target it.
            this.prevShown = this.nextShown;

            // Begin show animation
            this.animShow.Begin(this.prevShown);
        }

        private void AnimShow_Completed(object sender, EventArgs e) {
            // Pins opacity to 1 after the storyboard ends.
            this.nextShown.Opacity = 1;
            this.state = PageState.Running;


            // Process next state
            if (this.nextState == DeactivationStep.Confirm) {
                // Perform actual license deactivation
                this.result = Licensing.DeactivateCurrent(!AppData.Profile.IsTrial());

                // The result came from DeactivateCurrent, called with true for licensed profiles
                // and false for trial ones. Only a successful result is reported through
                // ReportStatus, with the flag set to true.
                if (this.result.Result == LicenseResult.ErrorCode.Success)
                {
                    Licensing.ReportStatus((String)Application.Current.FindResource("hlpLicenseDeactError"), true);
                }

                // Chaining to Result from inside this handler starts another fade, from the
                // confirm panel to the result panel. For every other step the handler ends after
                // restoring Running.
                this.ChangeState(DeactivationStep.Result);
                return;
            }
        }

        #endregion

    }
}
