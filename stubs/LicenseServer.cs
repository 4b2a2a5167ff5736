// Stands in for the licence server, which can't be had: it refuses every activation, confirmation
// and deactivation, and keeps no status report.
namespace Stubs {
  static class LicenseServer {
    /// <summary>
    /// The activation code for key on the machine, or null when refused: always null.
    /// </summary>
    public static string Activate(string key, string machineCode, bool reactivate) {
      return null;
    }
    /// <summary>
    /// Whether a stored activation is still accepted: never.
    /// </summary>
    public static bool Confirm(string key, string activationCode, string machineCode) {
      return false;
    }
    /// <summary>
    /// The deactivation code, or null when refused: always null.
    /// </summary>
    public static string Deactivate(string key, string activationCode, string machineCode, bool fullVersion) {
      return null;
    }
    public static void Report(string machineCode, string status) {
    }
  }
}
