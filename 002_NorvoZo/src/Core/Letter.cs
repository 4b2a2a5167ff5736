using Core;
using System.Collections.Generic;
namespace Core {
  sealed partial class Letter {
    /// <summary>
    /// Gibt die Schreibweise variantId als Gross- oder Kleinbuchstabe zurück
    /// </summary>
    public string GetText(bool upperCase, int variantId) {
      string spelling = this.spellings[variantId];
      return upperCase ? spelling.ToUpperInvariant() : spelling.ToLowerInvariant();
    }
    /// <summary>
    /// Fills WordsStartWith with the words whose first slot is this letter, and WordsContain with
    /// the words that have it only at later places. No word is in both.
    /// </summary>
    internal void SetWords(Word[] words) {
      List<Word> startWith = new List<Word>();
      List<Word> contain = new List<Word>();
      foreach (Word word in words) {
        int[] positions = word.GetLetterPositions(this);
        if (positions.Length == 0)
          continue;
        if (positions[0] == 0)
          startWith.Add(word);
        else
          contain.Add(word);
      }
      this.WordsStartWith = startWith.ToArray();
      this.WordsContain = contain.ToArray();
    }
  }
}
