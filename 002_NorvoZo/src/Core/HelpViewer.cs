using Core;
using System;
using System.Diagnostics;
namespace Core {
  /// <summary>
  /// Zeigt die Hilfe mit Windows HTML Help (hh.exe)
  /// </summary>
  static class HelpViewer {
    /// <summary>
    /// Opens the topic mapped to contextId in helpFile (relative to the program's folder). hh.exe
    /// opens a window of its own, so ownerWindow is not passed on.
    /// </summary>
    public static void Show(int ownerWindow, string helpFile, uint contextId) {
      Process.Start("hh.exe", "-mapid " + contextId.ToString() + " \"" + System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, helpFile) + "\"");
    }
  }
}
