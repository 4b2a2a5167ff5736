/*
 * Runs a letter-finding exercise of up to eight word-and-letter tasks, shown four at a time.
 * PrepareGame draws the tasks, and MakeTasksVisible loads one page of them into the slot
 * containers. AdvanceTask then activates the slots in turn, with DelayScheduler and AudioPlayer
 * calling back into OnDelayElapsed and OnPlaybackEnded. Tag 0 means advance; tag 1 means pronounce
 * the current task, then enable it. OnTaskCompleted scores each task and schedules the next
 * advance, and a full page is swapped by the hide and show storyboards. curTask, curTaskPage and
 * nCompleted are shared by all these steps and must stay in step.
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


    public sealed partial class PageFindLetter : UserControl, IPage, IDelayedPage, IActionHandler {
        /// <summary>
        /// Four task slots per page, and CMaxTasks allows two pages, so there are at most eight
        /// tasks.
        /// </summary>
        private const int NRows = 4;
        private const int CMaxTasks = 2 * NRows;

        private int curTaskPage;
        /// <summary>
        /// The slot index (0 to NRows-1) of the active task, or -1 before the first task of a page
        /// is activated.
        /// </summary>
        private int curTask;
        private struct WordLetterPair {
            public WordLetterPair(Word w, Letter l) : this() { Word = w; Letter = l; }
            public Word Word { get; private set; }
            public Letter Letter { get; private set; }
        }
        /// <summary>
        /// Tasks in play order; task k sits on page k / NRows in slot k % NRows.
        /// </summary>
        private List<WordLetterPair> tasks;

        private int level;
        private int nCompleted;
        /// <summary>
        /// The sum of per-task points, each from 0 to 1; the final rating is this sum as a
        /// percentage of tasks.Count.
        /// </summary>
        private double score;

        private Storyboard CmdHidePage, CmdShowPage;

        #region IPage Members

        public PageState State { get; set; }

        public MainWindow.BookmarkFlags EnabledBookmarks { get; private set; }

        public bool AccessValidLicenseOnly => true;


        public App.HelpContext HelpContextID => App.HelpContext.TaskGame;

        #endregion



        public PageFindLetter(int level) {
            this.InitializeComponent();
            this.level = level;
            this.CmdHidePage = (Storyboard)this.FindResource("CmdHidePage");
            this.CmdShowPage = (Storyboard)this.FindResource("CmdShowPage");

            this.EnabledBookmarks = MainWindow.BookmarkFlags.BackBookmark | MainWindow.BookmarkFlags.HelpBookmark | MainWindow.BookmarkFlags.ExitBookmark;
            PrepareGame();

        }



        #region IPage Members


        /// <summary>
        /// The intro is played with tag 0, which OnPlaybackEnded turns into the first AdvanceTask
        /// call.
        /// </summary>
        public void OnShown() {
            if (curTask < 0) // Если показывается впервые
                AudioPlayer.Play(App.GetSound(App.SoundCue.FindLetter), AudioPlayer.PlaybackMode.Default, this, 0);
        }


        public bool IsEnableBookmark(MainWindow.BookmarkFlags aBM) => true;

        #endregion


        #region IActionHandler Members

        public bool OnDelayElapsed(object aData) {
            if ((int)aData == 0)
                AdvanceTask();
            else if ((int)aData == 1) {
                // Tasks run in order, so tasks[nCompleted] is the current task.
                WordLetterPair cur = tasks[nCompleted];
                App.CommonAudioSyncPackage.AddSound(cur.Letter.SoundPath, false);
                App.CommonAudioSyncPackage.AddSound(App.GetSound(App.SoundCue.LetterInWord), true);
                cur.Word.Pronounce(Word.WordKind.Plain, true, App.CommonAudioSyncPackage);
                AudioPlayer.Play(App.CommonAudioSyncPackage, AudioPlayer.PlaybackMode.Default, this, 1);
            }
            return false;
        }


        /// <summary>
        /// Tag 0 ends the intro sound; any other tag ends the task pronunciation and re-enables the
        /// slot that AdvanceTask disabled.
        /// </summary>
        public void OnPlaybackEnded(object aArgs) {
            if ((int)aArgs == 0)
                AdvanceTask();
            else {
                ChildTasks(curTask).IsEnabled = true;
            }
        }
        #endregion



        private void UserControl_Loaded(object sender, RoutedEventArgs e) {
            ((MainWindow)Application.Current.MainWindow).ActivatePage(this);
        }


        /// <summary>
        /// Builds the list round-robin: each pass over the letters takes one word from every letter
        /// with words left, using WordsContain before WordsStartWith. For example, three letters
        /// with two contain-words and one start-word each give nine words. Passes one and two add
        /// six contain tasks, and pass three adds two start tasks and stops at eight.
        /// </summary>
        private void PrepareGame() {
            score = 0;
            nCompleted = 0;

            // Letters are drawn with BuildMode.Random, not BuildMode.Enabled as in the memory game.
            List<Letter> letters = ContentState.GetRandomLetters(CMaxTasks, null, ContentState.BuildMode.Random);

            int[] lOnStartCount = new int[letters.Count], lOnContainCount = new int[letters.Count];
            int lWordsCnt = 0;
            for (int i = 0; i < letters.Count; ++i)
                lWordsCnt += (lOnStartCount[i] = letters[i].WordsStartWith.Length) + (lOnContainCount[i] = letters[i].WordsContain.Length);

            tasks = new List<WordLetterPair>(Math.Min(CMaxTasks, lWordsCnt));
            while (tasks.Count != CMaxTasks && lWordsCnt != 0) { // While the tasks are not filled and words are left
                for (int i = 0; i < letters.Count; ++i) {
                    if (lOnStartCount[i] + lOnContainCount[i] == 0) continue;

                    Word[] lWordsArr;
                    if (lOnContainCount[i] != 0) {
                        lOnContainCount[i]--;
                        lWordsArr = letters[i].WordsContain;
                    }
                    else {
                        lOnStartCount[i]--;
                        lWordsArr = letters[i].WordsStartWith;
                    }
                    // Starts at a random index and scans forward with wrap-around past words
                    // already marked IsInSelection, so no word serves two tasks.
                    int lWordInd = RandomSource.Rnd.Next(lWordsArr.Length);
                    Word lW = lWordsArr[lWordInd];
                    while(lW.IsInSelection){
                        if (++lWordInd == lWordsArr.Length)
                            lWordInd = 0;
                        lW = lWordsArr[lWordInd];                        
                    }

                    tasks.Add(new WordLetterPair(lWordsArr[lWordInd], letters[i]));
                    lWordsArr[lWordInd].IsInSelection = true;
                    lWordsCnt--;
                    if (tasks.Count == CMaxTasks)
                        break;
                }
            }
            // IsInSelection lives on the shared Word objects and is only a temporary mark here, so
            // it is cleared once the list is built.
            foreach (WordLetterPair l in tasks)
                l.Word.IsInSelection = false;

            MakeTasksVisible(0);
        }


        /// <summary>
        /// Task idx goes to slot idx - newPage*NRows with number idx+1, and slots past the end are
        /// collapsed. With six tasks, page 1 shows tasks 5 and 6 in slots 0 and 1. Resetting
        /// curTask to -1 makes the next AdvanceTask start at slot 0.
        /// </summary>
        private void MakeTasksVisible(int newPage) {
            int curTasksInd = 0;
            for (int idx = newPage * NRows; idx < newPage* NRows + NRows; ++idx) {
                TaskContainer lCnt = ChildTasks(curTasksInd++);
                // make child container visible if need be or make it invisible.
                if (tasks.Count > idx) {
                    TaskFindLetter task = (TaskFindLetter)lCnt.Content;
                    task.PrepareTask(tasks[idx].Word, tasks[idx].Letter, level);
                    lCnt.TaskNumber = idx + 1;
                    lCnt.IsTaskActive = lCnt.IsTaskCompleted = false;
                    lCnt.Visibility = Visibility.Visible;
                }
                else // Make task invisible.
                    lCnt.Visibility = Visibility.Collapsed;
            }
            curTaskPage = newPage;
            curTask = -1;
        }


        /// <summary>
        /// The finished check comes first, so a short last page never advances into collapsed
        /// slots. With six tasks, nCompleted reaches 6 before curTask passes slot 1.
        /// </summary>
        public void AdvanceTask() {
            if (nCompleted == tasks.Count) { // Done. PageResult
                ((MainWindow)Application.Current.MainWindow).ShowRatingExercise((string)Application.Current.FindResource("SKS_EXELLENT"),
                    (int)(score * 100 / tasks.Count),
                    new PageConfirmedCallback(ResultPage_PageConfirmed));
            }
            else {
                // Past the last slot, the page is hidden. AnimHidePage_Completed then loads the
                // next page, and AnimShowPage_Completed calls back here to activate its slot 0.
                if (++curTask == NRows) { // hide it
                    State = PageState.Animating;
                    ChildTasks(NRows - 1).IsTaskActive = false;
                    curTask = -1;
                    CmdHidePage.Begin();
                    return;                    
                }
                if (curTask != 0) // deactivate the previous task
                    ChildTasks(curTask - 1).IsTaskActive = false;
                TaskContainer lCnt = ChildTasks(curTask);
                lCnt.IsTaskActive = true;
                // The slot stays disabled until its word has been spoken; the one-second delay
                // with tag 1 starts that audio.
                lCnt.IsEnabled = false;
                DelayScheduler.Schedule(this,
                    new TimeSpan(0, 0, 1),
                    1);
            }
        }


        /// <summary>
        /// Slots 0 and 1 are in leftTaskGrid and slots 2 and 3 in rightTaskGrid, with even slots at
        /// child 0 and odd slots at child 2. Slot 3, for example, is rightTaskGrid.Children[2].
        /// </summary>
        private TaskContainer ChildTasks(int aIndex) {
            UIElementCollection lCol = (aIndex >= 2 ? rightTaskGrid : leftTaskGrid).Children;
            return (TaskContainer)lCol[aIndex % 2 == 0 ? 0 : 2];
        }



        #region EventHandlers


        /// <summary>
        /// Scores 1 for no mistakes, 1/(2m) for m = 1 or 2 (0.5 or 0.25), and nothing for more. Six
        /// perfect tasks, one with one mistake and one with three sum to 6.5, which rates 6.5*100/8
        /// = 81. The task's Tag holds its slot container.
        /// </summary>
        private void OnTaskCompleted(object sender, RoutedEventArgs e) {
            TaskFindLetter lTask = (TaskFindLetter)sender;
            int lMistakes = lTask.MistakesCnt;
            if (lMistakes <= 2)
                score += lMistakes == 0 ? 1 : (1.0f / (lMistakes * 2));

            ((TaskContainer)lTask.Tag).SetResult(lMistakes == 0 ? TaskContainer.TaskOutcome.Perfect : (lTask.MistakesCnt <= 2 ? TaskContainer.TaskOutcome.Good : TaskContainer.TaskOutcome.Poor));
            nCompleted++;
            DelayScheduler.Schedule(this,
                new TimeSpan(0, 0, 1),
                0);
        }


        private void AnimHidePage_Completed(object sender, EventArgs e) {
            MakeTasksVisible(curTaskPage + 1);
            CmdShowPage.Begin();
        }


        private void AnimShowPage_Completed(object sender, EventArgs e) {
            State = PageState.Running;
            AdvanceTask();
        }


        // Invokes when dialog accepted or rejected.
        private void ResultPage_PageConfirmed(object aSender, ResultEventArgs aArgs) {
            // Repeating rebuilds the tasks and sets curTask back to -1, so OnShown plays the intro
            // again.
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
