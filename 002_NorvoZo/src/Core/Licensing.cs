using Core;
using Stubs;
using System;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
namespace Core {
  /// <summary>
  /// Lizenzstatus des Programms
  /// </summary>
  sealed class LicenseInfo : INotifyPropertyChanged {
    private bool statusConfirmed;
    private bool isLicenseValid;
    public LicenseInfo(bool isLicenseValid) {
      this.isLicenseValid = isLicenseValid;
    }
    public event PropertyChangedEventHandler PropertyChanged;
    public bool StatusConfirmed {
      get {
        return this.statusConfirmed;
      }
      set {
        this.statusConfirmed = value;
      }
    }
    /// <summary>
    /// True only with an activation that the licence server accepted.
    /// </summary>
    public bool IsLicenseValid {
      get {
        return this.isLicenseValid;
      }
      internal set {
        this.isLicenseValid = value;
        if (this.PropertyChanged != null)
          this.PropertyChanged((object) this, new PropertyChangedEventArgs("IsLicenseValid"));
      }
    }
  }
  /// <summary>
  /// Ergebnis einer Deaktivierung
  /// </summary>
  struct LicenseResult {
    public enum ErrorCode {
      Success,
      NetworkError,
      Refused,
    }
    private LicenseResult.ErrorCode result;
    private string code;
    public LicenseResult(LicenseResult.ErrorCode result, string code) {
      this.result = result;
      this.code = code;
    }
    public LicenseResult.ErrorCode Result {
      get {
        return this.result;
      }
    }
    /// <summary>
    /// Deactivation code from the server, empty when refused
    /// </summary>
    public string Code {
      get {
        return this.code;
      }
    }
  }
  /// <summary>
  /// Ergebnis einer Aktivierung
  /// </summary>
  struct ActivationEvent {
    public enum TypeOfActivation {
      Successfully,
      StolenProduct,
      Refused,
    }
    private ActivationEvent.TypeOfActivation type;
    private string activationCode;
    private int keyReceivingID;
    private Exception lastAction;
    public ActivationEvent(ActivationEvent.TypeOfActivation type, string activationCode, int keyReceivingID, Exception lastAction) {
      this.type = type;
      this.activationCode = activationCode;
      this.keyReceivingID = keyReceivingID;
      this.lastAction = lastAction;
    }
    public ActivationEvent.TypeOfActivation Type {
      get {
        return this.type;
      }
    }
    public string ActivationCode {
      get {
        return this.activationCode;
      }
    }
    /// <summary>
    /// Number of the activation attempt in this run; 0 before the first
    /// </summary>
    public int KeyReceivingID {
      get {
        return this.keyReceivingID;
      }
    }
    /// <summary>
    /// The error of the last step, null when there was none
    /// </summary>
    public Exception LastAction {
      get {
        return this.lastAction;
      }
    }
  }
  /// <summary>
  /// Aktivierung über den Lizenzserver (stubs/LicenseServer.cs)
  /// </summary>
  static class Licensing {
    /// <summary>
    /// Code of this machine, from its name
    /// </summary>
    public static readonly string LocalMachineCode = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).Substring(0, 20);
    /// <summary>
    /// A stored activation counts only when the server confirms it.
    /// </summary>
    public static readonly LicenseInfo Info = new LicenseInfo(!AppData.Profile.IsTrial() && LicenseServer.Confirm(AppData.Profile.GetActivationKey(), AppData.Profile.GetFullVerActivationCode(), Licensing.LocalMachineCode));
    private static int lastKeyReceivingID;
    public static ActivationEvent ActivateLocalMachine(string key, bool reactivate) {
      int keyReceivingID = ++Licensing.lastKeyReceivingID;
      string activationCode = LicenseServer.Activate(key, Licensing.LocalMachineCode, reactivate);
      if (activationCode == null)
        return new ActivationEvent(ActivationEvent.TypeOfActivation.Refused, (string) null, keyReceivingID, (Exception) null);
      Licensing.Info.IsLicenseValid = true;
      return new ActivationEvent(ActivationEvent.TypeOfActivation.Successfully, activationCode, keyReceivingID, (Exception) null);
    }
    public static LicenseResult DeactivateCurrent(bool fullVersion) {
      string code = LicenseServer.Deactivate(AppData.Profile.GetActivationKey(), AppData.Profile.GetFullVerActivationCode(), Licensing.LocalMachineCode, fullVersion);
      if (code == null)
        return new LicenseResult(LicenseResult.ErrorCode.Refused, "");
      return new LicenseResult(LicenseResult.ErrorCode.Success, code);
    }
    /// <summary>
    /// Reports status to the server; after a deactivation (deactivated true) the stored activation
    /// is removed and the licence is no longer valid.
    /// </summary>
    public static void ReportStatus(string status, bool deactivated) {
      LicenseServer.Report(Licensing.LocalMachineCode, status);
      if (!deactivated)
        return;
      AppData.Profile.SetFullVerActivationCode("");
      Licensing.Info.IsLicenseValid = false;
    }
  }
}
