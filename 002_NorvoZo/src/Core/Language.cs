using System.Globalization;

namespace Core {
  /// <summary>
  /// Die Sprachdefinitionsstruktur enthält alle Informationen, die für die Sprachabhängigen Systemobjekte wichtig sind
  /// </summary>
  partial struct LanguageArticles {
    /// <summary>
    /// Land-ID
    /// </summary>
    private int lcid;
    /// <summary>
    /// Information des Landes
    /// </summary>
    private CultureInfo culture;
    /// <summary>
    /// Definitive Artikel
    /// </summary>
    private string[] definiteArticles;
    /// <summary>
    /// Undefinitive Artikel
    /// </summary>
    private string[] indefiniteArticles;
    /// <summary>
    /// Anzulegender Artikel um das Wort zu beschreiben
    /// </summary>
    private LanguageArticles.ArticleMode articleMode;
    /// <summary>
    /// A struct constructor must assign every field, so culture starts as null rather than being
    /// derived from languageId. definite and indefinite may be null; the table passes null for both
    /// whenever the mode is NoArticle. Word.DefaultArticle finds a language by its position in
    /// LanguageTable.Languages, indexed by the profile's LngUID, not by lcid. The order of that
    /// table therefore matters, and a new language must be appended rather than inserted.
    /// </summary>
    public LanguageArticles(int languageId, string[] definite, string[] indefinite, LanguageArticles.ArticleMode mode) {
      this.lcid = languageId;
      this.culture = null;
      this.definiteArticles = definite;
      this.indefiniteArticles = indefinite;
      this.articleMode = mode;
    }
    /// <summary>
    /// Artikel-Art
    /// </summary>
    public enum ArticleMode {
      /// <summary>
      /// Kein
      /// </summary>
      NoArticle,
      /// <summary>
      /// Bestimmter Artikel
      /// </summary>
      DefiniteArticle,
      /// <summary>
      /// Unbestimmter Artikel
      /// </summary>
      IndefiniteArticle,
    }
  }
}
namespace Core {
  /// <summary>
  /// Liste aller unterstützenden Sprachen
  /// </summary>
  static class LanguageTable {
    /// <summary>
    /// Anzahl unterstützender Sprachen
    /// </summary>
    private const int LanguageCount = 10;
    /// <summary>
    /// Sprachen-Definition
    /// </summary>
    public static readonly LanguageArticles[] Languages = new LanguageArticles[LanguageCount] {
        new LanguageArticles(1033, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle),
        new LanguageArticles(1031, new string[3] { EncodedResources.GetString(2450), EncodedResources.GetString(2457), EncodedResources.GetString(2450) }, new string[3] { EncodedResources.GetString(2466), EncodedResources.GetString(2473), EncodedResources.GetString(2480) }, LanguageArticles.ArticleMode.DefiniteArticle),
        new LanguageArticles(3082, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle),
        new LanguageArticles(1036, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle),
        new LanguageArticles(1040, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle),
        new LanguageArticles(2070, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle),
        new LanguageArticles(1049, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle),
        new LanguageArticles(1029, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle),
        new LanguageArticles(1051, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle),
        new LanguageArticles(1045, (string[]) null, (string[]) null, LanguageArticles.ArticleMode.NoArticle)
      };
  }
}
