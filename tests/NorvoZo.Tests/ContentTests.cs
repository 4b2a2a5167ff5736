using System.Collections.Generic;
using System.IO;
using Core;
using Xunit;

// The content, the data folder and the licence state are static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NorvoZo.Tests {
    public class ContentTests {
        internal static void LoadShippedContent() {
            using (Stream stream = File.OpenRead("content.dat"))
                ContentState.Load(stream);
        }

        [Fact]
        public void ShippedContentGivesEveryLetterItsWords() {
            LoadShippedContent();
            Assert.NotEmpty(ContentState.Letters);
            for (int index = 0; index < ContentState.Letters.Length; index++) {
                Letter letter = ContentState.Letters[index];
                Assert.Equal(index, letter.UID);
                // Alphabet shows a letter's words on two pages of six.
                Assert.InRange(letter.WordsStartWith.Length, 1, 12);
                foreach (Word word in letter.WordsStartWith)
                    Assert.Same(letter, word.Letters[0].Letter);
                foreach (Word word in letter.WordsContain) {
                    int[] positions = word.GetLetterPositions(letter);
                    Assert.NotEmpty(positions);
                    Assert.NotEqual(0, positions[0]);
                }
            }
        }

        /// <summary>
        /// One definite article, two indefinite ones, letters a (spellings "a" and "b") and c, and
        /// the words given as (definite, indefinite, slots), each slot as its bytes.
        /// </summary>
        private static void LoadContent(params (byte, byte, byte[][])[] words) {
            MemoryStream stream = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(stream);
            writer.Write((byte)1);
            writer.Write("the"); writer.Write("the.wav");
            writer.Write((byte)2);
            writer.Write("a"); writer.Write("a.wav");
            writer.Write("an"); writer.Write("an.wav");
            writer.Write((byte)2);
            writer.Write((byte)0); writer.Write((byte)2); writer.Write("a"); writer.Write("b");
            writer.Write((byte)1); writer.Write((byte)1); writer.Write("c");
            writer.Write((short)words.Length);
            short uid = 0;
            foreach ((byte definite, byte indefinite, byte[][] slots) in words) {
                writer.Write(uid++);
                writer.Write(definite);
                writer.Write(indefinite);
                writer.Write((byte)slots.Length);
                foreach (byte[] slot in slots)
                    writer.Write(slot);
            }
            stream.Position = 0;
            ContentState.Load(stream);
        }

        [Fact]
        public void WordRecordReadsArticlesAcrossListsAndEmptySlots() {
            LoadContent(((byte)1, (byte)2, new[] { new byte[] { 1, 0, 1 }, new byte[] { 255 }, new byte[] { 0, 1, 0 } }),
                        ((byte)255, (byte)255, new[] { new byte[] { 0, 0, 0 } }));
            Word word = ContentState.Words[0];
            // An index past one article list continues into the other.
            Assert.Equal("a", word.DefiniteArticle.ToString());
            Assert.Equal("the", word.IndefiniteArticle.ToString());
            Assert.Null(ContentState.Words[1].DefiniteArticle);
            Assert.Null(ContentState.Words[1].IndefiniteArticle);
            // An empty slot reads as a space; the variant and case bytes choose the spelling.
            Assert.Equal("C b", word.Text);
            Assert.Null(word.Letters[1].Letter);
            Assert.Equal("", word.Letters[1].Char);
        }

        [Fact]
        public void LetterPositionsAndWordListsKeepStartAndInsideApart() {
            LoadContent(((byte)255, (byte)255, new[] { new byte[] { 0, 0, 1 }, new byte[] { 1, 0, 0 }, new byte[] { 0, 0, 0 } }),
                        ((byte)255, (byte)255, new[] { new byte[] { 1, 0, 1 }, new byte[] { 0, 0, 0 } }));
            Letter a = ContentState.Letters[0];
            Assert.Equal(new[] { 0, 2 }, ContentState.Words[0].GetLetterPositions(a));
            Assert.Equal(new[] { 1 }, ContentState.Words[1].GetLetterPositions(a));
            Assert.Empty(ContentState.Words[1].GetLetterPositions(new Letter(new BinaryReader(new MemoryStream(new byte[] { 9, 0 })))));
            // A word that starts with the letter is not also counted among the words containing it.
            Assert.Equal(new[] { ContentState.Words[0] }, a.WordsStartWith);
            Assert.Equal(new[] { ContentState.Words[1] }, a.WordsContain);
        }
    }
}
