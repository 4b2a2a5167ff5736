/*
 * Drives the full-version activation page, which moves between an info panel, a clipboard panel
 * and an error panel. ChangePage picks the target panel and hides the current one;
 * AnimHide_Completed swaps the panels and starts the show animation. AnimShow_Completed returns
 * the page to Running and, when the clipboard panel was the target, tries activation with the
 * saved clipboard text. Success stores the key and activation code and returns to the root page,
 * while failure switches to the error panel with message 2 or 3. The last clipboard text and
 * activation event are kept for the tech-support request.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Diagnostics;
using Core;

namespace NorvoZo.Views
{
	public partial class PageFullVerActivation: UserControl, IPage
	{
		#region === Ckass members ===

		private enum ActivationStep { Info, Clipboard, Error }
		private enum ActivationOutcome { Pending, Success, Failure, Cancelled }

		/// <summary>
		/// CurentPage is the shown panel, AnimatedPage the one being switched to;
		/// AnimHide_Completed makes them the same.
		/// </summary>
		private Panel CurentPage, AnimatedPage;
		private ActivationStep FCurentPageType;
		/// <summary>
		/// Null until ActStep2 reads text; kept even when its length is rejected and sent with the
		/// support request.
		/// </summary>
		private String MyLastClipboard = null;
		private Storyboard AnimHideCurrentPage, AnimShowCurrentPage;
		private ActivationEvent FLastActivationEvent;

	#endregion

		public PageFullVerActivation()
		{
			InitializeComponent();
			App lApp = ((App)Application.Current);
			// Used as the target of the help link and the first support link.
			Uri lURI = new Uri((string)lApp.FindResource(EncodedResources.GetString(5028)));

			EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;

			AnimHideCurrentPage = (Storyboard)this.FindResource(EncodedResources.GetString(4082));
			AnimShowCurrentPage = (Storyboard)this.FindResource(EncodedResources.GetString(4101));

			this.CurentPage = this.infoPanel;

			// The resource text is split on '#': parts 0 and 2 are plain text and part 1 the link,
			// so it needs at least three parts.
			string[] lParts = ((string)lApp.FindResource(EncodedResources.GetString(5740))).Split('#');
			this.helpLinkBlock.Inlines.Add(lParts[0]);
			Hyperlink lhl = new Hyperlink(new Run(lParts[1]));
			lhl.NavigateUri = lURI;
			// This link opens the help viewer instead of following its URI.
			lhl.RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(Help_RequestNavigate);
			this.helpLinkBlock.Inlines.Add(lhl);
			this.helpLinkBlock.Inlines.Add(lParts[2]);

			// This text needs five parts: 0, 2 and 4 plain, 1 and 3 links, the second link going
			// to the support address.
			lParts = ((string)lApp.FindResource(EncodedResources.GetString(5765))).Split('#');
			this.supportLinkBlock.Inlines.Add(lParts[0]);
			lhl = new Hyperlink(new Run(lParts[1]));
			lhl.NavigateUri = lURI;
			lhl.RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(Hyperlink_RequestNavigate);
			this.supportLinkBlock.Inlines.Add(lhl);
			this.supportLinkBlock.Inlines.Add(lParts[2]);
			lhl = new Hyperlink(new Run(lParts[3]));
			lhl.NavigateUri = new Uri(AppData.GetSupportAddress());
			lhl.RequestNavigate += new System.Windows.Navigation.RequestNavigateEventHandler(Hyperlink_RequestNavigate);
			this.supportLinkBlock.Inlines.Add(lhl);
			this.supportLinkBlock.Inlines.Add(lParts[4]);

			this.localMachineCodeBox.Text = Licensing.LocalMachineCode;
		}

		#region === IPage Members ===
		public PageState State { get; set; }
		public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }
		/// <summary>
		/// The page stays reachable without a valid license.
		/// </summary>
		public bool AccessValidLicenseOnly { get { return (false); } }
		public App.HelpContext HelpContextID { get { return (App.HelpContext.CParentControl); } }
		public void OnShown() { }
		public bool IsEnableBookmark(MainWindow.BookmarkFlags aFlag) { return (true); }
		#endregion

		private void UserControl_Loaded(object sender, RoutedEventArgs e) { ((MainWindow)Application.Current.MainWindow).ActivatePage(this); }

	#region === Events ===
		private void Help_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			HelpViewer.Show(0, App.HelpFileName, (uint)App.HelpContext.CParentControl);
		}

		private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
		{
			RunAddress(e.Uri.AbsoluteUri);
		}

		private void RunAddress(string aAdress)
		{
			try {
				// Shell execution opens the address with its default handler; any exception is
				// swallowed and the page stays as it was.
				Process lP = Process.Start(new ProcessStartInfo(aAdress) { UseShellExecute = true });
			}
			catch (Exception) { }
		}

		private void ChangePage(ActivationStep aPageType, int aMessageID)
		{
			string lMessage;

			switch (aPageType) {
			case ActivationStep.Info:
				this.AnimatedPage = this.infoPanel;
				break;
			case ActivationStep.Clipboard:
				this.AnimatedPage = this.clipboardPanel;
				break;
			case ActivationStep.Error:
				this.AnimatedPage = this.errorPanel;
				// Message 2 joins two resource texts with a separator; others look up a key made
				// of a prefix and the number, e.g. 3 gives prefix + "3".
				if (aMessageID == 2) {
					lMessage = ((string)Application.Current.FindResource(EncodedResources.GetString(3939))) + EncodedResources.GetString(628) + ((string)Application.Current.FindResource(EncodedResources.GetString(5554)));
				} else {
					lMessage = (string)Application.Current.FindResource(EncodedResources.GetString(5577) + aMessageID.ToString());
				}

				this.errorText.Text = lMessage;
				break;
			}

			this.FCurentPageType = aPageType;
			// The page stays Animating until the new panel is fully shown, when AnimShow_Completed sets
			// Running.
			this.State = PageState.Animating;
			// The panel switch finishes in AnimHide_Completed when this animation ends.
			this.AnimHideCurrentPage.Begin(this.CurentPage);
		}

		private void ActStep1_Click(object sender, RoutedEventArgs e) { RunAddress((string)Application.Current.FindResource(EncodedResources.GetString(5598))); }

		private void ActStep2_Click(object sender, RoutedEventArgs e)
		{
			this.MyLastClipboard = null;
			if (Clipboard.ContainsText()) {
				// Text is accepted only when its length is strictly between 100 and 300, e.g. 100
				// characters go to error message 1.
				if ((this.MyLastClipboard = Clipboard.GetText()).Length > 100 && this.MyLastClipboard.Length < 300) {
					ChangePage(ActivationStep.Clipboard, 0);
					return;
				}
			}

			ChangePage(ActivationStep.Error, 1);
		}

		private void BtnTechSupport_Click(object sender, RoutedEventArgs e)
		{
			String[] lRes = new String[3];
			lRes[0] = this.MyLastClipboard;
			lRes[1] = FLastActivationEvent.KeyReceivingID.ToString();
			if (FLastActivationEvent.LastAction != null) lRes[2] = FLastActivationEvent.LastAction.Message;

			AppData.MakeRequest(AppData.PageDisplayResult.AtActivation, lRes, false);
		}

		private void BtnRet2InfoStep_Click(object sender, RoutedEventArgs e) { ChangePage(ActivationStep.Info, 0); }

		private void AnimHide_Completed(object sender, EventArgs e)
		{
			this.CurentPage.Visibility = Visibility.Collapsed;
			// Opacity 0 before showing lets the show animation fade the new panel in.
			this.AnimatedPage.Opacity = 0;
			this.AnimatedPage.Visibility = Visibility.Visible;
			this.CurentPage = this.AnimatedPage;

			AnimShowCurrentPage.Begin(this.CurentPage);
		}

		private void AnimShow_Completed(object sender, EventArgs e)
		{
			this.AnimatedPage.Opacity = 1;
			this.State = PageState.Running;

			// Activation is tried only once the clipboard panel is fully shown.
			if (FCurentPageType == ActivationStep.Clipboard) {
				this.FLastActivationEvent = Licensing.ActivateLocalMachine(this.MyLastClipboard, false);
				if (this.FLastActivationEvent.Type == ActivationEvent.TypeOfActivation.Successfully) {
					AppData.Profile.SetActivationKey(this.MyLastClipboard);
					AppData.Profile.SetFullVerActivationCode(this.FLastActivationEvent.ActivationCode);
					this.State = PageState.Running;
					((MainWindow)Application.Current.MainWindow).ReturnToRoot();
				} else {
					// A StolenProduct result shows message 2; any other failure shows message 3.
					ChangePage(ActivationStep.Error, (this.FLastActivationEvent.Type == ActivationEvent.TypeOfActivation.StolenProduct ? 2 : 3));
				}

			}
		}
		#endregion
	}
}
