/*
 * Checks word placement in a 12 by 10 grid, using eight words drawn at random from all the shipped
 * words. Each placed word must run right or down. Its letters must sit in the cells given by its
 * start plus its step times the letter index. Matches must accept the word's two end cells given
 * in either order. After placement, no cell may be left without a letter.
 */
using System.Collections.Generic;
using Core;
using NorvoZo.Controls;
using Xunit;

namespace NorvoZo.Tests {
    public class CrosswordTests {
        [Fact]
        public void PlacedWordsReadAlongTheirLineAndEveryCellHasALetter() {
            ContentTests.LoadShippedContent();
            // Cells are indexed [column, row], as the checks below read them.
            LetterSlot[,] cells = new LetterSlot[12, 10];
            List<PuzzleWord> words = PuzzleWord.Place(cells, ContentState.SelectWordsRandomly(ContentState.Words.Length, null, ContentState.BuildMode.Random), 8, 2);
            Assert.Equal(8, words.Count);
            foreach (PuzzleWord word in words) {
                // A normal grid runs words right or down only.
                Assert.True((word.StepColumn == 1 && word.StepRow == 0) || (word.StepColumn == 0 && word.StepRow == 1));
                for (int i = 0; i < word.Length; i++)
                    Assert.Same(word.Word.Letters[i].Letter, cells[word.Column + word.StepColumn * i, word.Row + word.StepRow * i].Letter);
                int lastColumn = word.Column + word.StepColumn * (word.Length - 1);
                int lastRow = word.Row + word.StepRow * (word.Length - 1);
                Assert.True(word.Matches(lastColumn, lastRow, word.Column, word.Row));
                // A cell paired with itself matches only a one-letter word.
                Assert.False(word.Matches(word.Column, word.Row, word.Column, word.Row) && word.Length > 1);
            }
            foreach (LetterSlot cell in cells)
                Assert.NotNull(cell.Letter);
        }
    }
}
