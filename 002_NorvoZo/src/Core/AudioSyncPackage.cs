using Core;
using System.Collections.Generic;
namespace Core {
  /// <summary>
  /// Eine Folge von Sounds, die AudioPlayer nacheinander abspielt
  /// </summary>
  public sealed class AudioSyncPackage {
    private List<string> sounds;
    public AudioSyncPackage() {
      this.sounds = new List<string>();
    }
    /// <summary>
    /// append false clears the sequence and starts a new one with soundPath; true adds soundPath
    /// at its end.
    /// </summary>
    public void AddSound(string soundPath, bool append) {
      if (!append)
        this.sounds.Clear();
      this.sounds.Add(soundPath);
    }
    /// <summary>
    /// A copy of the sequence, so that filling the package anew does not change a playback.
    /// </summary>
    internal string[] Sounds {
      get {
        return this.sounds.ToArray();
      }
    }
  }
}
