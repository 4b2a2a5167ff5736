using Core;
using Stubs;
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
namespace Core {
  /// <summary>
  /// Programmdaten: Profil, Pfade, Updates und Bulletin
  /// </summary>
  static class AppData {
    /// <summary>
    /// Wurzel für AppData.Path
    /// </summary>
    public enum PathRoot {
      /// <summary>
      /// The program's folder
      /// </summary>
      Base,
    }
    public enum AppCursorType {
      /// <summary>
      /// No cursor of the program's own: the system's cursor
      /// </summary>
      None,
    }
    /// <summary>
    /// Where a support request comes from
    /// </summary>
    public enum PageDisplayResult {
      AtActivation,
    }
    /// <summary>
    /// Folder of the saved profile and users, and of the update service's answer; it can be set
    /// before Load and before the users are loaded.
    /// </summary>
    public static string DataFolder = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorvoZo");
    /// <summary>
    /// Das Programmprofil, von Load geladen
    /// </summary>
    public static AppProfile Profile;
    public static readonly AppData.UpdateCheck Update = new AppData.UpdateCheck();
    public static readonly AppData.BulletinCheck Bulletin = new AppData.BulletinCheck();
    private static StringBuilder path = new StringBuilder();
    /// <summary>
    /// Shared path buffer; ResetPath empties it and puts the root in.
    /// </summary>
    public static StringBuilder Path {
      get {
        return AppData.path;
      }
      set {
        AppData.path = value;
      }
    }
    /// <summary>
    /// Loads the saved profile from DataFolder, or starts a new one.
    /// </summary>
    public static void Load() {
      AppData.Profile = AppProfile.Load(System.IO.Path.Combine(AppData.DataFolder, "profile.dat"));
    }
    public static void ResetPath(AppData.PathRoot root) {
      AppData.Path.Length = 0;
      AppData.Path.Append(AppDomain.CurrentDomain.BaseDirectory);
    }
    /// <summary>
    /// Die Ressourcen der Anwendung
    /// </summary>
    public static ResourceDictionary GetStrings() {
      return Application.Current.Resources;
    }
    public static Cursor SetAppCursor(AppData.AppCursorType type) {
      return null;
    }
    /// <summary>
    /// The support address: the activation page's support link and MakeRequest's recipient.
    /// </summary>
    public static string GetSupportAddress() {
      return string.Format(EncodedResources.GetString(5790), (string) Application.Current.FindResource(EncodedResources.GetString(5114)), (string) Application.Current.FindResource(EncodedResources.GetString(5835)));
    }
    /// <summary>
    /// Hands a support request to the system's mail client, addressed to GetSupportAddress: the
    /// lines, then this machine's code when withMachineCode is true, make the body. A failed
    /// launch is swallowed.
    /// </summary>
    public static void MakeRequest(AppData.PageDisplayResult place, string[] lines, bool withMachineCode) {
      StringBuilder body = new StringBuilder();
      foreach (string line in lines)
        body.AppendLine(line);
      if (withMachineCode)
        body.AppendLine(Licensing.LocalMachineCode);
      try {
        string address = AppData.GetSupportAddress();
        ProcessStartInfo startInfo = new ProcessStartInfo(address + (address.Contains("?") ? "&body=" : "?body=") + Uri.EscapeDataString(body.ToString()));
        startInfo.UseShellExecute = true;
        Process.Start(startInfo);
      }
      catch (Exception) {
      }
    }
    /// <summary>
    /// Version of the running program
    /// </summary>
    internal static Version ProgramVersion {
      get {
        return typeof(AppData).Assembly.GetName().Version;
      }
    }
    /// <summary>
    /// Asks the update service in the background; Waiter is signalled when the answer is in.
    /// </summary>
    public abstract class ServiceCheck {
      private ManualResetEvent waiter = new ManualResetEvent(false);
      protected UpdateService.Answer answer;
      public void Start() {
        ThreadPool.QueueUserWorkItem(state => {
          this.answer = UpdateService.Ask(System.IO.Path.Combine(AppData.DataFolder, "update.txt"));
          this.waiter.Set();
        });
      }
      public WaitHandle Waiter {
        get {
          return this.waiter;
        }
      }
    }
    /// <summary>
    /// The latest version and where to get it
    /// </summary>
    public sealed class UpdateCheck : AppData.ServiceCheck {
      public bool NewVersionExists() {
        return this.answer.LatestVersion != null && this.answer.LatestVersion > AppData.ProgramVersion;
      }
      public string DownloadURL {
        get {
          return this.answer.DownloadURL;
        }
      }
    }
    /// <summary>
    /// The bulletin. A bulletin hidden once stays hidden.
    /// </summary>
    public sealed class BulletinCheck : AppData.ServiceCheck {
      public bool IsAvailable() {
        return this.answer.BulletinID != null && this.answer.BulletinID != AppData.Profile.HiddenBulletin;
      }
      /// <summary>
      /// Bit 1 preselects "don't show again".
      /// </summary>
      public int MessageFlags {
        get {
          return this.answer.BulletinFlags;
        }
      }
      public string MessageTitle {
        get {
          return this.answer.BulletinTitle;
        }
      }
      public string MessageText {
        get {
          return this.answer.BulletinText;
        }
      }
      public void Hide() {
        AppData.Profile.HiddenBulletin = this.answer.BulletinID;
      }
    }
  }
}
