using System.Collections.Generic;
using Core;

namespace NorvoZo.Controls {
    /// <summary>
    /// A word laid out in the crossword grid: its first cell and the step from each letter to the
    /// next. Place builds a whole grid and touches no WPF type.
    /// </summary>
    internal sealed class PuzzleWord {
        /// <summary>
        /// Column and row steps of the directions: right and down, then the two diagonals (down and
        /// up to the right) that only the extended grid uses.
        /// </summary>
        private static readonly int[] Steps = { 1, 0, 0, 1, 1, 1, 1, -1 };
        /// <summary>Random positions tried for one word before it is given up.</summary>
        private const int Attempts = 100;

        private PuzzleWord(Word word, int column, int row, int stepColumn, int stepRow) {
            this.Word = word;
            this.Column = column;
            this.Row = row;
            this.StepColumn = stepColumn;
            this.StepRow = stepRow;
        }

        public Word Word { get; private set; }
        public int Column { get; private set; }
        public int Row { get; private set; }
        public int StepColumn { get; private set; }
        public int StepRow { get; private set; }
        public bool IsFound { get; set; }

        public int Length {
            get { return this.Word.Letters.Length; }
        }

        /// <summary>
        /// True when the line between the two end cells is this word, read from either end.
        /// </summary>
        public bool Matches(int column1, int row1, int column2, int row2) {
            int lastColumn = this.Column + this.StepColumn * (this.Length - 1);
            int lastRow = this.Row + this.StepRow * (this.Length - 1);
            return (column1 == this.Column && row1 == this.Row && column2 == lastColumn && row2 == lastRow)
                || (column2 == this.Column && row2 == this.Row && column1 == lastColumn && row1 == lastRow);
        }

        /// <summary>
        /// Places up to count of the candidate words in the empty grid cells[column, row], in the
        /// first directions (2: right and down; 4: the diagonals too). Words may cross on the same
        /// letter; a word with a space, or one that finds no room, is left out. Every cell left empty
        /// gets a random letter.
        /// </summary>
        public static List<PuzzleWord> Place(LetterSlot[,] cells, List<Word> candidates, int count, int directions) {
            List<PuzzleWord> placed = new List<PuzzleWord>(count);
            foreach (Word word in candidates) {
                if (placed.Count == count)
                    break;
                for (int attempt = 0; attempt < Attempts; attempt++) {
                    int direction = RandomSource.Rnd.Next(directions) * 2;
                    PuzzleWord puzzleWord = new PuzzleWord(word, RandomSource.Rnd.Next(cells.GetLength(0)),
                        RandomSource.Rnd.Next(cells.GetLength(1)), Steps[direction], Steps[direction + 1]);
                    if (puzzleWord.Fits(cells)) {
                        for (int i = 0; i < puzzleWord.Length; i++)
                            cells[puzzleWord.Column + puzzleWord.StepColumn * i, puzzleWord.Row + puzzleWord.StepRow * i] = word.Letters[i];
                        placed.Add(puzzleWord);
                        break;
                    }
                }
            }
            for (int column = 0; column < cells.GetLength(0); column++)
                for (int row = 0; row < cells.GetLength(1); row++)
                    if (cells[column, row].Letter == null)
                        cells[column, row] = new LetterSlot(ContentState.Letters[RandomSource.Rnd.Next(ContentState.Letters.Length)]);
            return placed;
        }

        private bool Fits(LetterSlot[,] cells) {
            for (int i = 0; i < this.Length; i++) {
                int column = this.Column + this.StepColumn * i;
                int row = this.Row + this.StepRow * i;
                if (column >= cells.GetLength(0) || row < 0 || row >= cells.GetLength(1))
                    return false;
                Letter letter = this.Word.Letters[i].Letter;
                Letter there = cells[column, row].Letter;
                if (letter == null || (there != null && there.UID != letter.UID))
                    return false;
            }
            return true;
        }
    }
}
