/*
 * Runs a fill-in-letter exercise on eight requested letters, shown four at a time in two grids of
 * two containers each. PrepareGame picks the letters and MakeTasksVisible loads one screen.
 * AdvanceTask then activates the containers one by one; each stays disabled until a one-second
 * delay has pronounced its word and the playback has ended. A completed task adds to the score and
 * schedules the next advance. After the fourth container, a hide storyboard swaps in the next
 * screen and the show storyboard resumes the run. When every task is done, the rating page shows a
 * percentage, and its callback either restarts the game or returns to the root.
 */
namespace NorvoZo.Views {
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    using Core;
    using LanleTor;
    using NorvoZo;
    using NorvoZo.Views.Tasks;


    public sealed partial class PageFillInLetter : UserControl, IPage, IDelayedPage, IActionHandler {
        /// <summary>
        /// Tasks per screen: two containers in each of the two grids.
        /// </summary>
        private const int NRows = 4;
        /// <summary>
        /// Eight letters are requested, which makes two screens of four.
        /// </summary>
        private const int CMaxTasks = 2 * NRows;

        /// <summary>
        /// Zero-based screen index. Screen n shows letters n*4 to n*4+3.
        /// </summary>
        private int curTaskPage;
        /// <summary>
        /// Index 0 to 3 of the active container on the screen, or -1 before the first one is
        /// activated.
        /// </summary>
        private int curTask;
        private TaskMode mode;
        private List<Letter> letters;
        /// <summary>
        /// Counts completed tasks across both screens. When it equals letters.Count, AdvanceTask
        /// ends the game.
        /// </summary>
        private int nCompleted;
        /// <summary>
        /// Sum of credit per task: 1 with no mistakes, 1/(2m) for m = 1 or 2, and 0 above that.
        /// </summary>
        private double score;

        /// <summary>
        /// Looked up once from the page resources, then begun by AdvanceTask and
        /// AnimHidePage_Completed.
        /// </summary>
        private Storyboard CmdHidePage, CmdShowPage;

        #region IPage Members

        public PageState State { get; set; }

        public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }

        /// <summary>
        /// Unlike the menu and message pages, this exercise is marked for valid licenses only.
        /// </summary>
        public bool AccessValidLicenseOnly => true;

        public App.HelpContext HelpContextID => App.HelpContext.WordsCaptor;

        #endregion


        public PageFillInLetter(TaskMode mode) {
            this.InitializeComponent();
            this.mode = mode;
            this.CmdHidePage = (Storyboard)this.FindResource("CmdHidePage");
            this.CmdShowPage = (Storyboard)this.FindResource("CmdShowPage");

            this.EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;
            // The letters and the first screen are ready before the page is shown; the first task
            // starts in OnShown.
            PrepareGame();
        }


        #region IPage Members

        public void OnShown() {
            // Starts a run only while no container is active. After a repeat, PrepareGame has set
            // curTask back to -1, so the next showing starts at the first task again.
            if (curTask < 0)
                AdvanceTask();
        }

        public bool IsEnableBookmark(MainWindow.BookmarkFlags aBM) => true;

        #endregion


        #region IDelayedPage and IActionHandler Members

        public bool OnDelayElapsed(object aData) {
            // Tag 0 is scheduled by OnTaskCompleted and tag 1 by AdvanceTask.
            if ((int)aData == 0)
                AdvanceTask();
            else {
                // The prompt is the word of the active task.
                ((TaskFillInLetter)ChildTasks(curTask).Content).WordDisplay.Word.Pronounce(Word.WordKind.WithArticle, false, App.CommonAudioSyncPackage);
                // Passing this page and 1 lets the player call back; OnPlaybackEnded then enables
                // the container.
                AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, this, 1);
            }
            return false;
        }

        public void OnPlaybackEnded(object aArgs) {
            // Re-enable the container that AdvanceTask disabled until the prompt ended.
            ChildTasks(curTask).IsEnabled = true;
        }

        #endregion


        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }


        private void PrepareGame() {
            score = 0;
            nCompleted = 0;
            // A whole word hides only its enabled letters, so its first letter must be one of them.
            letters = ContentState.GetRandomLetters(CMaxTasks, null, mode == TaskMode.WholeWord ? ContentState.BuildMode.Enabled : ContentState.BuildMode.Random);
            // Shows screen 0 and sets curTask to -1.
            MakeTasksVisible(0);
        }


        private void MakeTasksVisible(int newPage) {
            int curTasksInd = 0;
            // Example: newPage 1 covers letters 4 to 7 in containers 0 to 3.
            for (int idx = newPage * NRows; idx < newPage * NRows + NRows; ++idx) {
                TaskContainer lCnt = ChildTasks(curTasksInd++);
                // Only a slot with a letter gets a task. Its word is drawn at random from the
                // chosen list, so that list must not be empty.
                if (letters.Count > idx) {
                    // A given letter is hidden inside a word that contains it; the other modes take
                    // a word that starts with the letter.
                    Word[] lWords = mode == TaskMode.GivenLetter ? letters[idx].WordsContain : letters[idx].WordsStartWith;
                    ((TaskFillInLetter)lCnt.Content).LoadTask(mode, lWords[RandomSource.Rnd.Next(lWords.Length)], letters[idx]);
                    lCnt.TaskNumber = idx + 1;
                    // Clears the marks left from the previous screen or game before the container
                    // is reused.
                    lCnt.IsTaskActive = lCnt.IsTaskCompleted = false;
                    lCnt.Visibility = Visibility.Visible;
                }
                else
                    lCnt.Visibility = Visibility.Collapsed;
            }
            curTaskPage = newPage;
            // No container is active now; the next AdvanceTask moves to container 0.
            curTask = -1;
        }


        public void AdvanceTask() {
            // Checked before advancing, so the rating appears after the last task's one-second
            // delay. Example: with 8 tasks, 6 perfect, one with 1 mistake (0.5) and one with 3
            // (0), the score is 6.5 and the rating is (int)81.25 = 81.
            if (nCompleted == letters.Count) {
                ((MainWindow)Application.Current.MainWindow).ShowRatingExercise((string)Application.Current.FindResource("SKS_EXELLENT"),
                    (int)(score * 100 / letters.Count),
                    new PageConfirmedCallback(ResultPage_PageConfirmed));
            }
            else {
                // Past the fourth container, play the hide animation; AnimHidePage_Completed fills
                // the next screen and AnimShowPage_Completed resumes.
                if (++curTask == NRows) {
                    // Set to Animating here and set back to Running in AnimShowPage_Completed.
                    State = PageState.Animating;
                    // Index 3 is the last container of the screen, the one just finished.
                    ChildTasks(3).IsTaskActive = false;
                    // Resets the counter so that, once the next screen has loaded, AdvanceTask
                    // starts again at container 0.
                    curTask = -1;
                    CmdHidePage.Begin();
                    return;
                }
                // Container 0 has no earlier container on this screen to deactivate.
                if (curTask != 0)
                    ChildTasks(curTask - 1).IsTaskActive = false;
                TaskContainer lCnt = ChildTasks(curTask);
                lCnt.IsTaskActive = true;
                ((ITask)lCnt.Content).Activate();
                // Kept disabled until the prompt started by the one-second timer ends.
                lCnt.IsEnabled = false;
                // Tag 1 sends OnDelayElapsed to the branch that pronounces the word.
                DelayScheduler.Schedule(this, new TimeSpan(0, 0, 1), 1);
            }
        }


        private TaskContainer ChildTasks(int aIndex) {
            // Child 1 of each grid is the spacer Border.
            UIElementCollection lCol = (aIndex >= 2 ? rightTaskGrid : leftTaskGrid).Children;
            // Indices 0 and 1 map to the left grid and 2 and 3 to the right grid. Even indices
            // take child 0 and odd ones child 2. Example: index 3 gives rightTaskGrid.Children[2].
            return (TaskContainer)lCol[aIndex % 2 == 0 ? 0 : 2];
        }


        #region EventHandlers

        private void OnTaskCompleted(object sender, RoutedEventArgs e) {
            // The task's Tag holds its TaskContainer, which is used below to show the outcome.
            TaskFillInLetter lTask = (TaskFillInLetter)sender;
            int lMistakes = lTask.MistakesCnt;
            // Example: 1 mistake adds 0.5 and 2 mistakes add 0.25; 3 or more add nothing.
            if (lMistakes <= 2)
                score += lMistakes == 0 ? 1 : (1.0f / (lMistakes * 2));

            ((TaskContainer)lTask.Tag).SetResult(lMistakes == 0 ? TaskContainer.TaskOutcome.Perfect : (lMistakes <= 2 ? TaskContainer.TaskOutcome.Good : TaskContainer.TaskOutcome.Poor));
            // Counted before the delay is scheduled, so the advance with tag 0 sees the new total.
            nCompleted++;
            DelayScheduler.Schedule(this, new TimeSpan(0, 0, 1), 0);
        }


        private void AnimHidePage_Completed(object sender, EventArgs e) {
            // Loads the next screen while it is hidden, then reveals it.
            MakeTasksVisible(curTaskPage + 1);
            CmdShowPage.Begin();
        }


        private void AnimShowPage_Completed(object sender, EventArgs e) {
            // Back to Running before AdvanceTask activates container 0 of the new screen.
            State = PageState.Running;
            AdvanceTask();
        }


        // Invokes when dialog accepted or rejected.
        private void ResultPage_PageConfirmed(object aSender, ResultEventArgs aArgs) {
            // Repeat picks new letters and then calls PopPage, after which OnShown sees curTask at
            // -1. Any other result goes back to the root.
            if (aArgs.Result == ConfirmedPageResult.ToRepeat) {
                PrepareGame();
                ((MainWindow)Application.Current.MainWindow).PopPage();
            }
            else
                ((MainWindow)Application.Current.MainWindow).ReturnToRoot();
        }
        #endregion

    }

}
