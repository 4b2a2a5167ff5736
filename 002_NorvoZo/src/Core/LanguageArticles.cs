using Core;
namespace Core {
  partial struct LanguageArticles {
    /// <summary>
    /// Anzulegender Artikel um das Wort zu beschreiben
    /// </summary>
    public LanguageArticles.ArticleMode GetArticleMode() {
      return this.articleMode;
    }
  }
}
