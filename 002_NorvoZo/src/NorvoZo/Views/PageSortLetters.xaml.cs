/*
 * Runs a letter-sorting exercise of eight tasks, shown four at a time over two screens, where each
 * task gets three or five letters depending on the level. When a task completes, its credit is
 * added to score, its container is marked, and a one-second delay is scheduled; when that delay
 * elapses, the next container is activated. After the fourth container the hide animation plays,
 * its completion refills the containers for the second screen, and the show animation's completion
 * resumes with the first of them. Once all eight tasks are done, the average credit is shown as a
 * percentage rating, and choosing to repeat resets the counters and the first screen.
 */
namespace NorvoZo.Views {
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    using Core;
    using LanleTor;
    using NorvoZo;
    using NorvoZo.Views.Tasks;


    public sealed partial class PageSortLetters : UserControl, IPage, IDelayedPage {
        private const int NRows = 4;
        /// <summary>
        /// Four task containers per screen; two screens of tasks.
        /// </summary>
        private const int CMaxTasks = 2 * NRows;
        /// <summary>
        /// Letters to sort per task, indexed by level.
        /// </summary>
        private static int[] LettersOnLevel = { 3, 5 };

        private int curTaskPage;
        /// <summary>
        /// Index 0 to 3 of the active container on the screen; -1 before the first task of a
        /// screen.
        /// </summary>
        private int curTask;
        /// <summary>
        /// Index into LettersOnLevel, so only 0 and 1 are valid; any other value makes the array
        /// lookups throw.
        /// </summary>
        private int level;
        private int nCompleted;
        /// <summary>
        /// Sum of credit per task: 1 with no mistakes, 1/(2m) for m = 1 or 2, and 0 above that.
        /// </summary>
        private double score;

        private Storyboard CmdHidePage, CmdShowPage;

        #region IPage Members

        public PageState State { get; set; }

        public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }

        public bool AccessValidLicenseOnly => true;

        public App.HelpContext HelpContextID => App.HelpContext.Blocks;

        #endregion


        /// <summary>
        /// Each task sorts enabled letters, so the level needs at least that many of them.
        /// </summary>
        public static bool HasEnoughLetters(int gameLevel) {
            int enabledCount = 0;
            foreach (Letter letter in ContentState.Letters)
                if (letter.IsEnabled) enabledCount++;
            // For example, with four enabled letters, level 0 (three letters) passes but level 1
            // (five letters) fails.
            return enabledCount >= LettersOnLevel[gameLevel];
        }


        public PageSortLetters(int level) {
            this.InitializeComponent();
            this.level = level;
            this.CmdHidePage = (Storyboard)this.FindResource("CmdHidePage");
            this.CmdShowPage = (Storyboard)this.FindResource("CmdShowPage");

            this.EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;
            PrepareGame();
        }


        #region IPage Members

        public void OnShown() {
            // True only before any task on the screen is active.
            if (curTask < 0)
                AdvanceTask();
        }

        public bool IsEnableBookmark(MainWindow.BookmarkFlags aBM) => true;

        #endregion


        public bool OnDelayElapsed(object aData) {
            AdvanceTask();
            return false;
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }


        private void PrepareGame() {
            score = 0;
            nCompleted = 0;
            MakeTasksVisible(0);
        }


        private void MakeTasksVisible(int newPage) {
            for (int idx = 0; idx < NRows; ++idx) {
                TaskContainer lCnt = ChildTasks(idx);
                ((TaskSortLetters)lCnt.Content).LoadLetters(ContentState.GetRandomLetters(LettersOnLevel[level], null, HasEnoughLetters(level) ? ContentState.BuildMode.Enabled : ContentState.BuildMode.Random).ToArray());
                // Numbers run on across screens: on screen 1, container 2 shows task 7.
                lCnt.TaskNumber = newPage * NRows + idx + 1;
                lCnt.IsTaskActive = lCnt.IsTaskCompleted = false;
            }
            curTaskPage = newPage;
            curTask = -1;
        }


        public void AdvanceTask() {
            // This check comes before ++curTask, so the delay after the eighth completion shows
            // the rating instead of starting a third screen. The rating truncates: scores of 5
            // perfect, 0.5, 0.25 and 0 give 5.75 * 100 / 8 = 71.875, shown as 71.
            if (nCompleted == CMaxTasks) {
                ((MainWindow)Application.Current.MainWindow).ShowRatingExercise((string)Application.Current.FindResource("SKS_EXELLENT"),
                    (int)(score * 100 / CMaxTasks),
                    new PageConfirmedCallback(ResultPage_PageConfirmed));
            }
            else {
                // Past the fourth container, play the hide animation; AnimHidePage_Completed fills
                // the next screen and AnimShowPage_Completed resumes.
                if (++curTask == NRows) {
                    State = PageState.Animating;
                    ChildTasks(3).IsTaskActive = false;
                    // Reset to -1 so the AdvanceTask call after the show animation increments it
                    // to 0, the first container.
                    curTask = -1;
                    CmdHidePage.Begin();
                    return;
                }
                // Container 0 has no previous container on this screen, and container 3 of the
                // last screen was already deactivated before the hide animation.
                if (curTask != 0)
                    ChildTasks(curTask - 1).IsTaskActive = false;
                TaskContainer lCnt = ChildTasks(curTask);
                lCnt.IsTaskActive = true;
                ((ITask)lCnt.Content).Activate();
            }
        }


        private TaskContainer ChildTasks(int aIndex) {
            // Child 1 of each grid is the spacer Border.
            UIElementCollection lCol = (aIndex >= 2 ? rightTaskGrid : leftTaskGrid).Children;
            // Indexes 0 and 1 map to children 0 and 2 of the left grid, and indexes 2 and 3 to the
            // same children of the right grid.
            return (TaskContainer)lCol[aIndex % 2 == 0 ? 0 : 2];
        }


        #region EventHandlers

        private void OnTaskCompleted(object sender, RoutedEventArgs e) {
            TaskSortLetters lTask = (TaskSortLetters)sender;
            int lMistakes = lTask.MistakesCnt;
            // Three or more mistakes add no credit but still count toward nCompleted, so the
            // exercise always ends after eight tasks.
            if (lMistakes <= 2)
                score += lMistakes == 0 ? 1 : (1.0f / (lMistakes * 2));

            ((TaskContainer)lTask.Tag).SetResult(lMistakes == 0 ? TaskContainer.TaskOutcome.Perfect : (lMistakes <= 2 ? TaskContainer.TaskOutcome.Good : TaskContainer.TaskOutcome.Poor));
            nCompleted++;
            // The data value is ignored by OnDelayElapsed, which always advances.
            DelayScheduler.Schedule(this, new TimeSpan(0, 0, 1), 0);
        }


        private void AnimHidePage_Completed(object sender, EventArgs e) {
            // The incremented page is used only for task numbering; each screen gets freshly drawn
            // letters.
            MakeTasksVisible(curTaskPage + 1);
            CmdShowPage.Begin();
        }


        private void AnimShowPage_Completed(object sender, EventArgs e) {
            State = PageState.Running;
            AdvanceTask();
        }


        // Invokes when dialog accepted or rejected.
        private void ResultPage_PageConfirmed(object aSender, ResultEventArgs aArgs) {
            if (aArgs.Result == ConfirmedPageResult.ToRepeat) {
                // Resets score and nCompleted and redraws screen 0 with curTask at -1, so a later
                // OnShown call starts the first task again.
                PrepareGame();
                ((MainWindow)Application.Current.MainWindow).PopPage();
            }
            else
                ((MainWindow)Application.Current.MainWindow).ReturnToRoot();
        }
        #endregion

    }

}
