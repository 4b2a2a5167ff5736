using Core;
using System;
using System.Collections.Generic;
using System.Windows.Threading;
namespace Core {
  /// <summary>
  /// Ruft Seiten nach einer Wartezeit zurück, auf dem UI-Thread
  /// </summary>
  static class DelayScheduler {
    /// <summary>
    /// Ein laufender Timer
    /// </summary>
    private sealed class Entry {
      public DispatcherTimer Timer;
      public IDelayedPage Page;
    }
    private static Dictionary<uint, DelayScheduler.Entry> entries = new Dictionary<uint, DelayScheduler.Entry>();
    private static uint lastTimerId;
    /// <summary>
    /// After delay, page.OnDelayElapsed(value) runs; while it returns true the timer runs again with
    /// the same delay and value. Returns the timer's id for Cancel.
    /// </summary>
    public static uint Schedule(IDelayedPage page, TimeSpan delay, object value) {
      uint timerId = ++DelayScheduler.lastTimerId;
      DelayScheduler.Entry entry = new DelayScheduler.Entry();
      entry.Page = page;
      entry.Timer = new DispatcherTimer();
      entry.Timer.Interval = delay;
      entry.Timer.Tick += (sender, e) => {
        if (!page.OnDelayElapsed(value))
          DelayScheduler.Cancel(timerId);
      };
      DelayScheduler.entries[timerId] = entry;
      entry.Timer.Start();
      return timerId;
    }
    public static void Cancel(uint timerId) {
      DelayScheduler.Entry entry;
      if (!DelayScheduler.entries.TryGetValue(timerId, out entry))
        return;
      entry.Timer.Stop();
      DelayScheduler.entries.Remove(timerId);
    }
    /// <summary>
    /// Cancels every timer of page.
    /// </summary>
    public static void Cancel(IDelayedPage page) {
      foreach (uint timerId in new List<uint>(DelayScheduler.entries.Keys)) {
        if (DelayScheduler.entries[timerId].Page == page)
          DelayScheduler.Cancel(timerId);
      }
    }
  }
}
