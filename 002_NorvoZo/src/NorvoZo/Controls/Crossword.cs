using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Core;

namespace NorvoZo.Controls {
    public delegate void WordRoutedEventHandler(object sender, WordRoutedEventArgs e);

    /// <summary>
    /// A grid of letters with words hidden in it. The user drags over a straight line of cells; on
    /// release SelectionConfirmed tells the index of the word found there, or -1.
    /// </summary>
    public sealed class Crossword : UserControl {
        /// <summary>
        /// Normal grids hide words from left to right and from top to bottom; Extended grids also
        /// on the two diagonals.
        /// </summary>
        public enum CellKind {
            Normal,
            Extended
        }

        /// <summary>Occurs when the user lets go of a selection.</summary>
        public static readonly RoutedEvent SelectionConfirmedEvent = EventManager.RegisterRoutedEvent(
            "SelectionConfirmed", RoutingStrategy.Bubble, typeof(WordRoutedEventHandler), typeof(Crossword));

        private readonly UniformGrid grid = new UniformGrid();
        private List<PuzzleWord> words = new List<PuzzleWord>();
        private bool extended;
        private int startColumn, startRow, endColumn, endRow;

        public Crossword() {
            this.Content = new Viewbox { Child = this.grid };
        }

        internal List<PuzzleWord> Words {
            get { return this.words; }
        }

        public int FoundWordsCount { get; private set; }

        public event WordRoutedEventHandler SelectionConfirmed {
            add { this.AddHandler(SelectionConfirmedEvent, value); }
            remove { this.RemoveHandler(SelectionConfirmedEvent, value); }
        }

        /// <summary>
        /// Builds a new board of columns by rows cells with up to count words in it.
        /// </summary>
        public void Build(int columns, int rows, int count, CellKind kind) {
            LetterSlot[,] cells = new LetterSlot[columns, rows];
            this.extended = kind == CellKind.Extended;
            // All words in random order: Place takes the first count that find room.
            this.words = PuzzleWord.Place(cells, ContentState.SelectWordsRandomly(ContentState.Words.Length, null, ContentState.BuildMode.Random),
                count, this.extended ? 4 : 2);
            this.FoundWordsCount = 0;
            this.grid.Columns = columns;
            this.grid.Rows = rows;
            this.grid.Children.Clear();
            for (int row = 0; row < rows; row++)
                for (int column = 0; column < columns; column++) {
                    TextBlock letter = new TextBlock();
                    letter.Text = cells[column, row].CharAsUpperCase;
                    letter.FontSize = 28;
                    letter.HorizontalAlignment = HorizontalAlignment.Center;
                    letter.VerticalAlignment = VerticalAlignment.Center;
                    this.grid.Children.Add(new Border { Width = 40, Height = 40, Background = Brushes.White, Child = letter });
                }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
            base.OnMouseLeftButtonDown(e);
            // A finished board takes no more selections, so nothing cuts off its last sound.
            if (this.FoundWordsCount == this.words.Count)
                return;
            this.CellAt(e, out this.startColumn, out this.startRow);
            this.endColumn = this.startColumn;
            this.endRow = this.startRow;
            this.CaptureMouse();
            this.Highlight(true);
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            if (!this.IsMouseCaptured)
                return;
            int column, row;
            this.CellAt(e, out column, out row);
            // The selection follows the mouse only along a row, a column or, on an extended grid, a
            // diagonal.
            int columnOffset = column - this.startColumn;
            int rowOffset = row - this.startRow;
            if (columnOffset == 0 || rowOffset == 0 || (this.extended && Math.Abs(columnOffset) == Math.Abs(rowOffset))) {
                this.endColumn = column;
                this.endRow = row;
                this.Highlight(true);
            }
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e) {
            base.OnMouseLeftButtonUp(e);
            if (!this.IsMouseCaptured)
                return;
            this.ReleaseMouseCapture();
            // A word already found counts as no word.
            int index = this.words.FindIndex(w => !w.IsFound && w.Matches(this.startColumn, this.startRow, this.endColumn, this.endRow));
            if (index >= 0) {
                this.words[index].IsFound = true;
                this.FoundWordsCount++;
            }
            this.Highlight(false);
            this.RaiseEvent(new WordRoutedEventArgs(index));
        }

        private void CellAt(MouseEventArgs e, out int column, out int row) {
            Point point = e.GetPosition(this.grid);
            column = Math.Max(0, Math.Min(this.grid.Columns - 1, (int)(point.X * this.grid.Columns / this.grid.ActualWidth)));
            row = Math.Max(0, Math.Min(this.grid.Rows - 1, (int)(point.Y * this.grid.Rows / this.grid.ActualHeight)));
        }

        /// <summary>
        /// Paints found words green and, while selecting, the selected line gold.
        /// </summary>
        private void Highlight(bool selecting) {
            foreach (Border cell in this.grid.Children)
                cell.Background = Brushes.White;
            foreach (PuzzleWord word in this.words)
                if (word.IsFound)
                    this.Paint(word.Column, word.Row, word.StepColumn, word.StepRow, word.Length, Brushes.LightGreen);
            if (selecting)
                this.Paint(this.startColumn, this.startRow, Math.Sign(this.endColumn - this.startColumn), Math.Sign(this.endRow - this.startRow),
                    Math.Max(Math.Abs(this.endColumn - this.startColumn), Math.Abs(this.endRow - this.startRow)) + 1, Brushes.Gold);
        }

        private void Paint(int column, int row, int stepColumn, int stepRow, int length, Brush brush) {
            for (int i = 0; i < length; i++)
                ((Border)this.grid.Children[(row + stepRow * i) * this.grid.Columns + column + stepColumn * i]).Background = brush;
        }
    }
}
