/*
 * Tests the random selection of letters and words in each build mode, against freshly loaded
 * shipped content. Related mode leaves out the reference letter, or the words that start with it,
 * and never gives duplicates. Enabled mode draws only enabled letters, or words whose first letter
 * is enabled, and returns fewer than asked when too few qualify. Random mode also draws disabled
 * letters.
 */
using System.Collections.Generic;
using System.Linq;
using Core;
using Xunit;

namespace NorvoZo.Tests {
    public class SelectionTests {
        public SelectionTests() {
            ContentTests.LoadShippedContent();
        }

        [Fact]
        public void RelatedLettersAreDistinctAndLeaveTheReferenceOut() {
            Letter reference = ContentState.Letters[3];
            // It asks for every letter, but the reference is left out, so one fewer comes back.
            List<Letter> letters = ContentState.GetRandomLetters(ContentState.Letters.Length, reference, ContentState.BuildMode.Related);
            Assert.Equal(ContentState.Letters.Length - 1, letters.Count);
            Assert.DoesNotContain(reference, letters);
            Assert.Equal(letters.Count, letters.Distinct().Count());
        }

        [Fact]
        public void EnabledModeDrawsOnlyEnabledLettersAndFewerWhenTooFewAre() {
            // UIDs run from 0 up with no gaps, so the even ones are (n + 1) / 2 letters. For
            // example, with 5 letters, 0, 2 and 4 give 3.
            foreach (Letter letter in ContentState.Letters)
                letter.IsEnabled = letter.UID % 2 == 0;
            List<Letter> letters = ContentState.GetRandomLetters(ContentState.Letters.Length, null, ContentState.BuildMode.Enabled);
            Assert.Equal((ContentState.Letters.Length + 1) / 2, letters.Count);
            Assert.All(letters, letter => Assert.True(letter.IsEnabled));
            List<Word> words = ContentState.SelectWordsRandomly(ContentState.Words.Length, null, ContentState.BuildMode.Enabled);
            Assert.NotEmpty(words);
            Assert.All(words, word => Assert.True(word.Letters[0].Letter.IsEnabled));
            // Random takes disabled letters too.
            Assert.Equal(ContentState.Letters.Length, ContentState.GetRandomLetters(ContentState.Letters.Length, null, ContentState.BuildMode.Random).Count);
        }

        [Fact]
        public void RelatedWordsDoNotStartWithTheReference() {
            Letter reference = ContentState.Letters[0];
            List<Word> words = ContentState.SelectWordsRandomly(ContentState.Words.Length, reference, ContentState.BuildMode.Related);
            // Asking for every word returns all of them except those that start with the
            // reference.
            Assert.Equal(ContentState.Words.Length - reference.WordsStartWith.Length, words.Count);
            Assert.Equal(words.Count, words.Distinct().Count());
            Assert.All(words, word => Assert.NotSame(reference, word.Letters[0].Letter));
        }
    }
}
