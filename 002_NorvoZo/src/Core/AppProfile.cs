using Core;
using System.IO;
namespace Core {
  /// <summary>
  /// Programmprofil: Sprache, Version und Aktivierung, gespeichert bei jeder Änderung
  /// </summary>
  sealed class AppProfile {
    private string path;
    /// <summary>
    /// Index in LanguageTable.Languages
    /// </summary>
    private uint lngUID;
    private string activationKey;
    private string activationCode;
    private string hiddenBulletin;
    private AppProfile(string path) {
      this.path = path;
      this.activationKey = "";
      this.activationCode = "";
      this.hiddenBulletin = "";
    }
    /// <summary>
    /// The profile saved at path, or a new one when there is none. The file holds the UInt32
    /// LngUID, then the activation key, the activation code and the hidden bulletin as strings.
    /// </summary>
    public static AppProfile Load(string path) {
      AppProfile profile = new AppProfile(path);
      if (!File.Exists(path))
        return profile;
      using (BinaryReader reader = new BinaryReader(File.OpenRead(path))) {
        profile.lngUID = reader.ReadUInt32();
        profile.activationKey = reader.ReadString();
        profile.activationCode = reader.ReadString();
        profile.hiddenBulletin = reader.ReadString();
      }
      return profile;
    }
    public void Save() {
      Directory.CreateDirectory(Path.GetDirectoryName(this.path));
      using (BinaryWriter writer = new BinaryWriter(File.Create(this.path))) {
        writer.Write(this.lngUID);
        writer.Write(this.activationKey);
        writer.Write(this.activationCode);
        writer.Write(this.hiddenBulletin);
      }
    }
    public uint LngUID {
      get {
        return this.lngUID;
      }
    }
    public int MajorVersion {
      get {
        return AppData.ProgramVersion.Major;
      }
    }
    public int MinorVersion {
      get {
        return AppData.ProgramVersion.Minor;
      }
    }
    /// <summary>
    /// True while no activation is stored.
    /// </summary>
    public bool IsTrial() {
      return this.activationCode.Length == 0;
    }
    public string GetActivationKey() {
      return this.activationKey;
    }
    public void SetActivationKey(string key) {
      this.activationKey = key;
      this.Save();
    }
    public string GetFullVerActivationCode() {
      return this.activationCode;
    }
    /// <summary>
    /// Stores the code the licence server gave for the activation; an empty code removes it.
    /// </summary>
    public void SetFullVerActivationCode(string code) {
      this.activationCode = code;
      this.Save();
    }
    /// <summary>
    /// Id of the bulletin the user chose not to see again
    /// </summary>
    public string HiddenBulletin {
      get {
        return this.hiddenBulletin;
      }
      set {
        this.hiddenBulletin = value;
        this.Save();
      }
    }
  }
}
