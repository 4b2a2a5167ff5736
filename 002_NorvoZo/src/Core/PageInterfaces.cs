using Core;
using System;
namespace Core {
  /// <summary>
  /// Zustand einer Seite. MainWindow sets Running when a page is shown and Hiding when it is left;
  /// a page sets Animating while its own animation runs and Running again when it ends. Bookmarks
  /// and the pages' own input work only while Running.
  /// </summary>
  public enum PageState {
    Running,
    Hiding,
    Animating,
  }
  /// <summary>
  /// Aufgabenart beim Einsetzen von Buchstaben
  /// </summary>
  public enum TaskMode {
    /// <summary>
    /// Level 0: the first letter of the word is hidden
    /// </summary>
    FirstLetter,
    /// <summary>
    /// Level 1: the given letter is hidden at one of its places in the word
    /// </summary>
    GivenLetter,
    /// <summary>
    /// The alternate page: the enabled letters of the whole word are hidden
    /// </summary>
    WholeWord,
  }
  /// <summary>
  /// A page that MainWindow shows.
  /// </summary>
  interface IPage {
    PageState State { get; set; }
    NorvoZo.MainWindow.BookmarkFlags EnabledBookmarks { get; }
    bool AccessValidLicenseOnly { get; }
    NorvoZo.App.HelpContext HelpContextID { get; }
    /// <summary>
    /// Runs each time the page has been shown, also when it comes back from a temporary page.
    /// </summary>
    void OnShown();
    /// <summary>
    /// Runs when a bookmark is clicked; false keeps MainWindow from its default action.
    /// </summary>
    bool IsEnableBookmark(NorvoZo.MainWindow.BookmarkFlags flag);
  }
  /// <summary>
  /// A page that DelayScheduler calls back.
  /// </summary>
  interface IDelayedPage {
    /// <summary>
    /// Runs when the delay has passed, with the value given to Schedule. True re-arms the same
    /// timer (same id, delay and value); false drops it.
    /// </summary>
    bool OnDelayElapsed(object value);
  }
  /// <summary>
  /// A page or task that AudioPlayer calls back.
  /// </summary>
  interface IActionHandler {
    /// <summary>
    /// Runs on the UI thread when the playback started with this handler has ended, with the value
    /// given to Play.
    /// </summary>
    void OnPlaybackEnded(object value);
  }
  /// <summary>
  /// A task inside a TaskContainer.
  /// </summary>
  interface ITask {
    /// <summary>
    /// Runs when the task's container becomes active.
    /// </summary>
    void Activate();
  }
  /// <summary>
  /// Called when a message or menu page is closed; args.Result holds the pressed button's index.
  /// </summary>
  public delegate void PageConfirmedCallback(object sender, ResultEventArgs args);
  /// <summary>
  /// The index of the button or menu item chosen on a message or menu page.
  /// </summary>
  public sealed class ResultEventArgs : EventArgs {
    private int result;
    public ResultEventArgs(int result) {
      this.result = result;
    }
    public int Result {
      get {
        return this.result;
      }
    }
  }
  /// <summary>
  /// Results of the rating page
  /// </summary>
  static class ConfirmedPageResult {
    /// <summary>
    /// The first button: play the exercise again
    /// </summary>
    public const int ToRepeat = 0;
  }
}
