using System.ComponentModel;
using System.IO;

namespace Exercises
{
    /// <summary>
    /// Answers given in one exercise, right and wrong.
    /// </summary>
    internal sealed class ExerciseResult : INotifyPropertyChanged
    {
        #region construction

        public ExerciseResult()
        {
        }
        #endregion construction

        #region properties
        /// <summary>
        /// Right answers
        /// </summary>
        public int RightAnswers { get; private set; }
        /// <summary>
        /// Wrong answers
        /// </summary>
        public int WrongAnswers { get; private set; }
        #endregion properties

        public event PropertyChangedEventHandler PropertyChanged;

        #region methods
        /// <summary>
        /// Records one answer.
        /// </summary>
        public void AddResult(bool correct)
        {
            if (correct) RightAnswers++;
            else WrongAnswers++;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(correct ? "RightAnswers" : "WrongAnswers"));
        }

        /// <summary>
        /// Share of right answers among all recorded ones, 0 to 100; 0 while there is none.
        /// </summary>
        public int GetRating()
        {
            int total = RightAnswers + WrongAnswers;
            return total == 0 ? 0 : RightAnswers * 100 / total;
        }

        /// <summary>
        /// Reads the two counts, right then wrong.
        /// </summary>
        public void Read(BinaryReader reader)
        {
            RightAnswers = reader.ReadInt32();
            WrongAnswers = reader.ReadInt32();
        }

        public void Write(BinaryWriter writer)
        {
            writer.Write(RightAnswers);
            writer.Write(WrongAnswers);
        }
        #endregion methods
    }
}
