using Core;
using System.IO;
namespace Core {
  /// <summary>
  /// Artikel eines Wortes
  /// </summary>
  sealed class Article {
    /// <summary>
    /// Der Artikel als Text
    /// </summary>
    private string text;
    /// <summary>
    /// Name der Sounddatei, relativ zum Basisordner
    /// </summary>
    private string soundFile;
    /// <summary>
    /// The stream holds two length-prefixed strings: the text, then the sound file name.
    /// </summary>
    public Article(BinaryReader reader) {
      this.text = reader.ReadString();
      this.soundFile = reader.ReadString();
    }
    /// <summary>
    /// Gibt den Pfad der Sounddatei zu diesem Artikel an
    /// </summary>
    public string SoundPath {
      get {
        AppData.ResetPath(AppData.PathRoot.Base);
        AppData.Path.Append(this.soundFile);
        return AppData.Path.ToString();
      }
    }
    public override string ToString() {
      return this.text;
    }
  }
}
