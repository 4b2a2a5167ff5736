using Core;
using System;
using System.Collections.Generic;
using System.IO;
namespace Core {
  /// <summary>
  /// Inhalt des Programms: Artikel, Buchstaben und Wörter
  /// </summary>
  /// <remarks>
  /// The content file (data/content.dat beside the program) is read with a BinaryReader, in this
  /// order: a byte count of definite articles and that many Article records, the same for the
  /// indefinite articles, a byte count of letters and that many Letter records, an Int16 count of
  /// words and that many Word records (each with its LetterSlot records). Letter i must have UID i,
  /// because a LetterSlot's letter byte indexes Letters.
  /// </remarks>
  sealed class ContentState {
    /// <summary>
    /// How GetRandomLetters and SelectWordsRandomly draw. In every mode the items come in random
    /// order, each at most once, the reference letter (for words: every word that starts with it)
    /// is left out, and IsInSelection is neither read nor set. Fewer than count come back only when
    /// fewer are left to draw from.
    /// </summary>
    public enum BuildMode {
      /// <summary>
      /// Items that go with a reference letter as the other choices: all but the reference
      /// </summary>
      Related,
      /// <summary>
      /// Any items, enabled letters or not
      /// </summary>
      Random,
      /// <summary>
      /// Only enabled letters (for words: only words whose first letter is enabled)
      /// </summary>
      Enabled,
    }
    private static Letter[] letters;
    private static Word[] words;
    private static Article[] definitiveArticles;
    private static Article[] indefinitiveArticles;
    /// <summary>
    /// Lädt den mitgelieferten Inhalt
    /// </summary>
    public ContentState() {
      using (Stream stream = File.OpenRead(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "content.dat")))
        ContentState.Load(stream);
    }
    /// <summary>
    /// Alle Buchstaben, nach UID
    /// </summary>
    public static Letter[] Letters {
      get {
        return ContentState.letters;
      }
      private set {
        ContentState.letters = value;
      }
    }
    /// <summary>
    /// Alle Wörter
    /// </summary>
    public static Word[] Words {
      get {
        return ContentState.words;
      }
      private set {
        ContentState.words = value;
      }
    }
    public static Article[] DefinitiveArticles {
      get {
        return ContentState.definitiveArticles;
      }
      private set {
        ContentState.definitiveArticles = value;
      }
    }
    public static Article[] IndefinitiveArticles {
      get {
        return ContentState.indefinitiveArticles;
      }
      private set {
        ContentState.indefinitiveArticles = value;
      }
    }
    /// <summary>
    /// Reads the content (layout above) and fills each letter's word lists. The articles and the
    /// letters are set before the words are read, because Word and LetterSlot look them up.
    /// </summary>
    public static void Load(Stream stream) {
      BinaryReader reader = new BinaryReader(stream);
      ContentState.DefinitiveArticles = ContentState.ReadArticles(reader);
      ContentState.IndefinitiveArticles = ContentState.ReadArticles(reader);
      ContentState.Letters = new Letter[reader.ReadByte()];
      for (int index = 0; index < ContentState.Letters.Length; ++index)
        ContentState.Letters[index] = new Letter(reader);
      ContentState.Words = new Word[reader.ReadInt16()];
      for (int index = 0; index < ContentState.Words.Length; ++index)
        ContentState.Words[index] = new Word(reader);
      foreach (Letter letter in ContentState.Letters)
        letter.SetWords(ContentState.Words);
    }
    private static Article[] ReadArticles(BinaryReader reader) {
      Article[] articles = new Article[reader.ReadByte()];
      for (int index = 0; index < articles.Length; ++index)
        articles[index] = new Article(reader);
      return articles;
    }
    /// <summary>
    /// Up to count letters drawn by mode (see BuildMode), in a new list.
    /// </summary>
    public static List<Letter> GetRandomLetters(int count, Letter reference, ContentState.BuildMode mode) {
      List<Letter> candidates = new List<Letter>();
      foreach (Letter letter in ContentState.Letters) {
        if (letter != reference && (mode != ContentState.BuildMode.Enabled || letter.IsEnabled))
          candidates.Add(letter);
      }
      return ContentState.Draw<Letter>(candidates, count);
    }
    /// <summary>
    /// Up to count words drawn by mode (see BuildMode), in a new list.
    /// </summary>
    public static List<Word> SelectWordsRandomly(int count, Letter reference, ContentState.BuildMode mode) {
      List<Word> candidates = new List<Word>();
      foreach (Word word in ContentState.Words) {
        Letter first = word.Letters[0].Letter;
        if (first != reference && (mode != ContentState.BuildMode.Enabled || first.IsEnabled))
          candidates.Add(word);
      }
      return ContentState.Draw<Word>(candidates, count);
    }
    private static List<T> Draw<T>(List<T> candidates, int count) {
      List<T> drawn = new List<T>(count);
      while (drawn.Count < count && candidates.Count != 0) {
        int index = RandomSource.Rnd.Next(candidates.Count);
        drawn.Add(candidates[index]);
        candidates.RemoveAt(index);
      }
      return drawn;
    }
  }
}
