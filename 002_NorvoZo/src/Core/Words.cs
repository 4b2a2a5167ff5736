using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
namespace Core {
  /// <summary>
  /// Wort oder Buchstabe
  /// </summary>
  class LexiconItem {
    /// <summary>
    /// Eindeutige ID
    /// </summary>
    private int uid;
    /// <summary>
    /// Wird dieses Wort gerade benutzt?
    /// </summary>
    private bool isInSelection;
    /// <summary>
    /// UID can only be set by subclasses, and IsInSelection is public state that any caller may
    /// flip.
    /// </summary>
    public LexiconItem() {
    }
    /// <summary>
    /// Eindeutige ID
    /// </summary>
    public int UID {
      get {
        return this.uid;
      }
      protected set {
        this.uid = value;
      }
    }
    /// <summary>
    /// Wird dieses Wort gerade benutzt?
    /// </summary>
    public bool IsInSelection {
      get {
        return this.isInSelection;
      }
      set {
        this.isInSelection = value;
      }
    }
    /// <summary>
    /// Gibt den Pfad der Sounddatei zu diesem Wort an
    /// </summary>
    public virtual string SoundPath {
      // Items that do not override this have no sound, so callers get null.
      get {
        return null;
      }
    }
  }
  /// <summary>
  /// Klasse zur Darstellung von Buchstaben
  /// </summary>
  sealed partial class Letter : LexiconItem, IComparable {
    /// <summary>
    /// Schreibweisen des Buchstabens
    /// </summary>
    private string[] spellings;
    /// <summary>
    /// Ist dieser Buchstabe aktiviert?
    /// </summary>
    private bool isEnabled;
    /// <summary>
    /// Alle Wörter, die mit diesem Buchstaben anfangen
    /// </summary>
    private Word[] wordsStartWith;
    /// <summary>
    /// Alle Wörter, die diesen Buchstabe beinhalten
    /// </summary>
    private Word[] wordsContain;
    /// <summary>
    /// Erstellt ein neues Buchstabenobjekt nach dem Binary Reader
    /// </summary>
    public Letter(System.IO.BinaryReader reader) {
      // Letters start enabled. The stream holds one byte for the UID (0 to 255), one byte for the
      // spelling count, then that many length-prefixed strings. A count of zero leaves an empty
      // spelling array.
      this.IsEnabled = true;
      this.UID = reader.ReadByte();
      int count = reader.ReadByte();
      this.spellings = new string[count];
      for (int index = 0; index < count; ++index)
        this.spellings[index] = reader.ReadString();
    }
    /// <summary>
    /// Ist dieser Buchstabe aktiviert?
    /// </summary>
    public bool IsEnabled {
      get {
        return this.isEnabled;
      }
      set {
        this.isEnabled = value;
      }
    }
    /// <summary>
    /// Alle Wörter, die mit diesem Buchstaben anfangen
    /// </summary>
    public Word[] WordsStartWith {
      get {
        return this.wordsStartWith;
      }
      private set {
        this.wordsStartWith = value;
      }
    }
    /// <summary>
    /// Alle Wörter, die diesen Buchstabe beinhalten
    /// </summary>
    public Word[] WordsContain {
      get {
        return this.wordsContain;
      }
      private set {
        this.wordsContain = value;
      }
    }
    public override string SoundPath {
      get {
        // AppData.Path is a shared buffer that each call resets. Only the finished string is safe
        // to keep, because the next path lookup overwrites the buffer.
        AppData.ResetPath(AppData.PathRoot.Base);
        AppData.Path.AppendFormat(EncodedResources.GetString(2487), this.UID);
        return AppData.Path.ToString();
      }
    }
    /// <summary>
    /// Letters sort by UID. Anything that is not a Letter, including null, compares as equal.
    /// </summary>
    public int CompareTo(object aObj) {
      if (aObj is Letter)
        return this.UID.CompareTo((aObj as Letter).UID);
      return 0;
    }
  }
  /// <summary>
  /// Diese Struktur repräsentiert einen einzelnen Buchstaben eines Wortes.
  /// Sie enthält insbesondere die Variante, den Kleinbuchstaben, etc.
  /// </summary>
  struct LetterSlot {
    /// <summary>
    /// Buchstaben-Informationen
    /// Bit 0-7: ID der Variante, Bit 8-30: frei, Bit 31: Grossbuchstabe?
    /// </summary>
    private uint info;
    /// <summary>
    /// Welcher Buchstabe?
    /// </summary>
    private Letter letter;
    /// <summary>
    /// A slot built from a letter is upper case with variant 0.
    /// </summary>
    public LetterSlot(Letter letter) {
      this = new LetterSlot();
      this.Letter = letter;
      this.IsUpperCase = true;
    }
    /// <summary>
    /// A letter byte of 255 marks an empty slot and reads nothing more. Otherwise the variant byte
    /// and case byte follow, and the letter byte indexes ContentState.Letters.
    /// </summary>
    public LetterSlot(System.IO.BinaryReader reader) {
      this = new LetterSlot();
      byte letterId = reader.ReadByte();
      if (letterId == byte.MaxValue) {
        this.Letter = null;
      } else {
        this.Letter = ContentState.Letters[letterId];
        this.VariantID = reader.ReadByte();
        this.IsUpperCase = reader.ReadByte() != 0;
      }
    }
    /// <summary>
    /// Welcher Buchstabe
    /// </summary>
    public Letter Letter {
      get {
        return this.letter;
      }
      set {
        this.letter = value;
      }
    }
    /// <summary>
    /// ID der Variante
    /// </summary>
    public int VariantID {
      get {
        // The variant lives in the low 8 bits. Setting 300 stores 300 & 255 = 44, and bit 31
        // (case) is kept.
        return (int) this.info & (int) byte.MaxValue;
      }
      set {
        this.info &= uint.MaxValue << 8;
        this.info |= (uint) value & (uint) byte.MaxValue;
      }
    }
    /// <summary>
    /// Ist es eine Grossbuchstabe?
    /// </summary>
    public bool IsUpperCase {
      get {
        // Bit 31, mask 0x80000000, is the upper-case flag.
        return (this.info & 2147483648U) != 0U;
      }
      set {
        if (value)
          this.info |= 2147483648U;
        else
          this.info &= 2147483647U;
      }
    }
    /// <summary>
    /// Gibt den Buchstaben zurück
    /// </summary>
    public string Char {
      get {
        // An empty slot yields an empty string.
        if (this.Letter != null)
          return this.Letter.GetText(this.IsUpperCase, this.VariantID);
        return "";
      }
    }
    /// <summary>
    /// Gibt den Buchstaben als Grossbuchstabe zurück
    /// </summary>
    public string CharAsUpperCase {
      get {
        if (this.Letter != null)
          return this.Letter.GetText(true, this.VariantID);
        return "";
      }
    }
    /// <summary>
    /// Gibt den Buchstaben als Kleinbuchstabe zurück
    /// </summary>
    public string CharAsLowerCase {
      get {
        if (this.Letter != null)
          return this.Letter.GetText(false, this.VariantID);
        return "";
      }
    }
  }
  /// <summary>
  /// Diese Klasse repräsentiert ein einzelnes Wort
  /// </summary>
  sealed class Word : LexiconItem, IComparable<Word> {
    /// <summary>
    /// What Pronounce speaks before the word itself
    /// </summary>
    public enum WordKind {
      /// <summary>
      /// The word alone: inside a letter phrase, and where the word is shown without an article
      /// </summary>
      Plain,
      /// <summary>
      /// The language's default article, then the word: the word on its own, after a click on it
      /// </summary>
      WithArticle,
      /// <summary>
      /// The definite article, then the word
      /// </summary>
      WithDefiniteArticle,
      /// <summary>
      /// The indefinite article, then the word
      /// </summary>
      WithIndefiniteArticle,
    }
    /// <summary>
    /// Bestimmter Artikel
    /// </summary>
    private Article definiteArticle;
    /// <summary>
    /// Unbestimmter Artikel
    /// </summary>
    private Article indefiniteArticle;
    /// <summary>
    /// Liste aller aufbauender Buchstaben
    /// </summary>
    private LetterSlot[] letters;
    /// <summary>
    /// Das Wort als Text
    /// </summary>
    private string text;
    /// <summary>
    /// The stream order is Int16 UID, definite-article byte, indefinite-article byte, letter-count
    /// byte, then the slots. An article byte of 255 means none. An index past one article list
    /// continues into the other: with 3 definite articles, definite index 4 takes
    /// IndefinitiveArticles[1].
    /// </summary>
    public Word(System.IO.BinaryReader reader) {
      this.UID = reader.ReadInt16();
      int definiteIndex = reader.ReadByte();
      if (definiteIndex != byte.MaxValue)
        this.DefiniteArticle = definiteIndex >= ContentState.DefinitiveArticles.Length ? ContentState.IndefinitiveArticles[definiteIndex - ContentState.DefinitiveArticles.Length] : ContentState.DefinitiveArticles[definiteIndex];
      int indefiniteIndex = reader.ReadByte();
      if (indefiniteIndex != byte.MaxValue)
        this.IndefiniteArticle = indefiniteIndex >= ContentState.IndefinitiveArticles.Length ? ContentState.DefinitiveArticles[indefiniteIndex - ContentState.IndefinitiveArticles.Length] : ContentState.IndefinitiveArticles[indefiniteIndex];
      int letterCount = reader.ReadByte();
      this.Letters = new LetterSlot[letterCount];
      StringBuilder stringBuilder = new StringBuilder(letterCount);
      for (int index = 0; index < letterCount; ++index) {
        LetterSlot slot = new LetterSlot(reader);
        this.Letters[index] = slot;
        if (slot.Letter != null)
          stringBuilder.Append(slot.Char);
        else
          stringBuilder.Append(' ');
      }
      this.Text = stringBuilder.ToString();
    }
    /// <summary>
    /// Der Standard-Wortartikel beim Ansprechen
    /// </summary>
    public Article DefaultArticle {
      get {
        // Only NoArticle and DefiniteArticle are matched; every other mode falls to the indefinite
        // article.
        switch (LanguageTable.Languages[(int) AppData.Profile.LngUID].GetArticleMode()) {
          case LanguageArticles.ArticleMode.NoArticle:
            return null;
          case LanguageArticles.ArticleMode.DefiniteArticle:
            return this.DefiniteArticle;
          default:
            return this.IndefiniteArticle;
        }
      }
    }
    /// <summary>
    /// Bestimmter Artikel
    /// </summary>
    public Article DefiniteArticle {
      get {
        return this.definiteArticle;
      }
      private set {
        this.definiteArticle = value;
      }
    }
    /// <summary>
    /// Unbestimmter Artikel
    /// </summary>
    public Article IndefiniteArticle {
      get {
        return this.indefiniteArticle;
      }
      private set {
        this.indefiniteArticle = value;
      }
    }
    /// <summary>
    /// Das Wort als Buchstabenkette
    /// </summary>
    public LetterSlot[] Letters {
      get {
        return this.letters;
      }
      private set {
        this.letters = value;
      }
    }
    /// <summary>
    /// Das Wort als Text
    /// </summary>
    public string Text {
      get {
        return this.text;
      }
      private set {
        this.text = value;
      }
    }
    /// <summary>
    /// Gibt das Wort mit dem Standard-Artikel zurück
    /// </summary>
    public string TextWithArticle {
      get {
        Article defaultArticle = this.DefaultArticle;
        // A word stored without the chosen article falls back to the bare text.
        if (defaultArticle == null)
          return this.Text;
        return defaultArticle.ToString() + EncodedResources.GetString(628) + this.Text;
      }
    }
    /// <summary>
    /// Gibt das Wort ohne erste Buchstabe an
    /// </summary>
    public string TextWithoutFirstLetter {
      get {
        // This needs at least one slot. If the first slot is empty its Char is empty, and the
        // whole Text comes back with its leading space.
        return this.Text.Substring(this.Letters[0].Char.Length);
      }
    }
    /// <summary>
    /// Pfad zum Bild
    /// </summary>
    public string ImagePath {
      get {
        // This uses the same shared path buffer as SoundPath.
        AppData.ResetPath(AppData.PathRoot.Base);
        AppData.Path.AppendFormat(EncodedResources.GetString(2536), this.UID);
        return AppData.Path.ToString();
      }
    }
    public override string SoundPath {
      get {
        AppData.ResetPath(AppData.PathRoot.Base);
        AppData.Path.AppendFormat(EncodedResources.GetString(2581), this.UID);
        return AppData.Path.ToString();
      }
    }
    /// <summary>
    /// Die Stellen, an denen der Buchstabe im Wort steht
    /// </summary>
    public int[] GetLetterPositions(Letter letter) {
      List<int> positions = new List<int>();
      for (int index = 0; index < this.Letters.Length; ++index) {
        if (this.Letters[index].Letter == letter)
          positions.Add(index);
      }
      return positions.ToArray();
    }
    /// <summary>
    /// Adds the word's sound to the package, after the article that kind names when the word has
    /// one. append false starts a new sequence with the first sound, true adds to it.
    /// </summary>
    public void Pronounce(Word.WordKind kind, bool append, AudioSyncPackage package) {
      Article article = kind == Word.WordKind.WithArticle ? this.DefaultArticle : (kind == Word.WordKind.WithDefiniteArticle ? this.DefiniteArticle : (kind == Word.WordKind.WithIndefiniteArticle ? this.IndefiniteArticle : null));
      if (article != null) {
        package.AddSound(article.SoundPath, append);
        append = true;
      }
      package.AddSound(this.SoundPath, append);
    }
    /// <summary>
    /// Words sort by UID, and aWord must not be null.
    /// </summary>
    public int CompareTo(Word aWord) {
      return this.UID.CompareTo(aWord.UID);
    }
  }
}
