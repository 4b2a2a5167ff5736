using Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
namespace Core {
  /// <summary>
  /// Daten eines Benutzers, die mit der Benutzerliste gespeichert werden
  /// </summary>
  interface IUser : INotifyPropertyChanged {
    /// <summary>
    /// Runs when this user becomes the current one.
    /// </summary>
    void OnSelected();
    void Read(BinaryReader reader);
    void Write(BinaryWriter writer);
  }
  /// <summary>
  /// Liste der Benutzer, gespeichert in der Datei users.dat im Datenordner (AppData.DataFolder)
  /// </summary>
  sealed class UserCollection : INotifyPropertyChanged {
    /// <summary>
    /// Ein Benutzer der Liste
    /// </summary>
    public sealed class User {
      private IUser profile;
      public User(IUser profile) {
        this.profile = profile;
      }
      public IUser Profile {
        get {
          return this.profile;
        }
      }
    }
    private string path;
    private List<UserCollection.User> users;
    private UserCollection.User curUser;
    /// <summary>
    /// Loads the stored users; each profile is created as profileType, which implements IUser.
    /// The file holds an Int32 count, then each profile's own record.
    /// </summary>
    public UserCollection(Type profileType) {
      this.path = Path.Combine(AppData.DataFolder, "users.dat");
      this.users = new List<UserCollection.User>();
      if (!File.Exists(this.path))
        return;
      using (BinaryReader reader = new BinaryReader(File.OpenRead(this.path))) {
        int count = reader.ReadInt32();
        for (int index = 0; index < count; ++index) {
          IUser profile = (IUser) Activator.CreateInstance(profileType);
          profile.Read(reader);
          this.AddUser(profile);
        }
      }
    }
    /// <summary>
    /// Raised when a user is added, the current user changes, or a user's data changes.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;
    public List<UserCollection.User> Users {
      get {
        return this.users;
      }
    }
    public UserCollection.User CurUser {
      get {
        return this.curUser;
      }
      set {
        this.curUser = value;
        value.Profile.OnSelected();
        this.OnPropertyChanged("CurUser");
      }
    }
    public void AddUser(IUser profile) {
      profile.PropertyChanged += new PropertyChangedEventHandler(this.Profile_PropertyChanged);
      this.users.Add(new UserCollection.User(profile));
      this.OnPropertyChanged("Users");
    }
    public void Save() {
      Directory.CreateDirectory(Path.GetDirectoryName(this.path));
      using (BinaryWriter writer = new BinaryWriter(File.Create(this.path))) {
        writer.Write(this.users.Count);
        foreach (UserCollection.User user in this.users)
          user.Profile.Write(writer);
      }
    }
    private void Profile_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      this.OnPropertyChanged("Users");
    }
    private void OnPropertyChanged(string propertyName) {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
