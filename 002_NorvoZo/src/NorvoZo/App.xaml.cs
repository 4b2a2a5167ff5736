using System.Reflection;
using System.Windows;
using Core;

namespace NorvoZo {
    /// <summary>
    /// The start: sets Core up, loads the users, starts the update and bulletin checks and shows the
    /// main window. A finished session is counted when the program ends.
    /// </summary>
    public partial class App : Application {
        /// <summary>
        /// Sound cues. The first eight are the home menu's items in menu order, and Level1 to Level3
        /// follow each other.
        /// </summary>
        public enum SoundCue {
            MenuAlphabet,
            MenuIdentifyLetter,
            MenuFillInLetter,
            MenuFindWords,
            MenuFindLetter,
            MenuFillInLetterAlt,
            MenuSortLetters,
            MenuGames,
            Level1,
            Level2,
            Level3,
            IdentifyLetterIntro,
            FindLetter,
            CrosswordIntro,
            HangmanIntro,
            WordDefinition,
            AsIn,
            LetterInWord,
            LetterStartsWord,
            Correct,
            Wrong,
            Right,
            RightPlaced,
            WrongPlaced,
            Match,
            Mismatch,
            ResultWellcome,
            ResultTryMore,
            Success,
            GameOver,
            RatingTitle,
            Failure,
            HangmanLost,
            RatingStart,
            ExerciseStart,
            MenuBack,
            ExitConfirm,
            ExitCancel,
            ExitQuestion,
            ChooseGame,
            ChooseDifficulty,
            GameMemory,
            GameChallenge,
            GameDotsConnect,
        }

        /// <summary>
        /// Help topics; the value is the topic id in the help file.
        /// </summary>
        public enum HelpContext {
            None,
            Home,
            Alphabet,
            IdentifyLetter,
            SortLetters,
            WordsCaptor,
            CFindWords,
            TaskGame,
            CollectBalls,
            Blocks,
            TaskMemory,
            Memory,
            Hangman,
            Crossword,
            DotsConnect,
            GameSelection,
            MainSettings,
            CParentControl,
            HelpLicensing,
        }

        /// <summary>
        /// The one package that the pages fill with a sequence of sounds before they play it.
        /// </summary>
        public static readonly AudioSyncPackage CommonAudioSyncPackage = new AudioSyncPackage();

        /// <summary>
        /// The help file in the program's folder, named after the program.
        /// </summary>
        public static readonly string HelpFileName = Assembly.GetExecutingAssembly().GetName().Name + ".chm";

        /// <summary>
        /// The help topic shown by the help bookmark.
        /// </summary>
        public static HelpContext CurHelpContext;

        /// <summary>
        /// Returns the path of the cue's sound file.
        /// </summary>
        public static string GetSound(SoundCue cue) {
            AppData.ResetPath(AppData.PathRoot.Base);
            AppData.Path.AppendFormat(@"Cues\{0}.wav", cue);
            return AppData.Path.ToString();
        }

        private void Application_Startup(object sender, StartupEventArgs e) {
            AppData.Load();
            new AppState();
            AppData.Update.Start();
            AppData.Bulletin.Start();
            NorvoZo.MainWindow window = new NorvoZo.MainWindow();
            this.MainWindow = window;
            window.Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e) {
            ((UserProfile)AppState.Users.CurUser.Profile).AddSession();
        }
    }
}
