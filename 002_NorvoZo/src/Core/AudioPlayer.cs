using Core;
using System;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Threading;
namespace Core {
  /// <summary>
  /// Spielt Sounds über MediaPlayer ab. Each mode has its own playback: a new one stops the one
  /// before it in the same mode. Play and Stop run on the UI thread, and so do the callbacks.
  /// </summary>
  static class AudioPlayer {
    public enum PlaybackMode {
      /// <summary>
      /// The page's own sounds; stopped when the page is left
      /// </summary>
      Default,
      /// <summary>
      /// Plays to its end along with all other sounds, also when the page is left
      /// </summary>
      all,
      /// <summary>
      /// One short sound at a time, apart from the page's sounds
      /// </summary>
      single,
    }
    /// <summary>
    /// Eine laufende Wiedergabe
    /// </summary>
    private sealed class Playback {
      public MediaPlayer Player;
      public Queue<string> Sounds;
      public IActionHandler Handler;
      public object Value;
    }
    private static Dictionary<AudioPlayer.PlaybackMode, AudioPlayer.Playback> playbacks = new Dictionary<AudioPlayer.PlaybackMode, AudioPlayer.Playback>();
    public static bool Play(object sound, AudioPlayer.PlaybackMode mode) {
      return AudioPlayer.Play(sound, mode, null, null);
    }
    /// <summary>
    /// Plays sound, a path or an AudioSyncPackage's whole sequence. When the playback ends,
    /// handler (unless null) gets value. A sound that is missing or fails ends like one that
    /// finished, so the sequence and the callback go on. Returns whether there was anything to play.
    /// </summary>
    public static bool Play(object sound, AudioPlayer.PlaybackMode mode, IActionHandler handler, object value) {
      AudioPlayer.Stop(mode);
      AudioSyncPackage package = sound as AudioSyncPackage;
      AudioPlayer.Playback playback = new AudioPlayer.Playback();
      playback.Sounds = new Queue<string>(package != null ? package.Sounds : new string[1] { (string) sound });
      playback.Handler = handler;
      playback.Value = value;
      playback.Player = new MediaPlayer();
      playback.Player.MediaEnded += (sender, e) => AudioPlayer.PlayNext(mode, playback);
      playback.Player.MediaFailed += (sender, e) => AudioPlayer.PlayNext(mode, playback);
      AudioPlayer.playbacks[mode] = playback;
      bool started = playback.Sounds.Count != 0;
      AudioPlayer.PlayNext(mode, playback);
      return started;
    }
    /// <summary>
    /// Stops the playback of mode; its callback is dropped.
    /// </summary>
    public static void Stop(AudioPlayer.PlaybackMode mode) {
      AudioPlayer.Playback playback;
      if (!AudioPlayer.playbacks.TryGetValue(mode, out playback))
        return;
      AudioPlayer.playbacks.Remove(mode);
      playback.Player.Close();
    }
    /// <summary>
    /// Drops the callbacks to handler; the sounds play on.
    /// </summary>
    public static void Stop(IActionHandler handler) {
      foreach (AudioPlayer.Playback playback in AudioPlayer.playbacks.Values) {
        if (playback.Handler == handler)
          playback.Handler = null;
      }
    }
    /// <summary>
    /// Starts the next sound of playback, or ends it when none is left. A sound that cannot be
    /// opened moves on through the dispatcher, as MediaFailed would.
    /// </summary>
    private static void PlayNext(AudioPlayer.PlaybackMode mode, AudioPlayer.Playback playback) {
      AudioPlayer.Playback current;
      if (!AudioPlayer.playbacks.TryGetValue(mode, out current) || current != playback)
        return;
      if (playback.Sounds.Count == 0) {
        AudioPlayer.playbacks.Remove(mode);
        playback.Player.Close();
        if (playback.Handler != null)
          playback.Handler.OnPlaybackEnded(playback.Value);
        return;
      }
      string path = playback.Sounds.Dequeue();
      try {
        playback.Player.Open(new Uri(System.IO.Path.GetFullPath(path)));
        playback.Player.Play();
      } catch (Exception) {
        Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => AudioPlayer.PlayNext(mode, playback)));
      }
    }
  }
}
