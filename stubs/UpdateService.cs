// Stands in for the maker's update and bulletin service, which can't be had: it reads the
// service's answer from a plain file, when there is one.
using System;
using System.IO;
namespace Stubs {
  static class UpdateService {
    /// <summary>
    /// What the service tells: the latest version and its download address, and a bulletin.
    /// Whatever the file does not give stays null (flags 0).
    /// </summary>
    public sealed class Answer {
      public Version LatestVersion;
      public string DownloadURL;
      public string BulletinID;
      public int BulletinFlags;
      public string BulletinTitle;
      public string BulletinText;
    }
    /// <summary>
    /// Reads the file at path, lines of "name=value" with the names version (such as 1.2), url,
    /// bulletin (an id that tells bulletins apart), flags, title and text.
    /// </summary>
    public static UpdateService.Answer Ask(string path) {
      UpdateService.Answer answer = new UpdateService.Answer();
      if (!File.Exists(path))
        return answer;
      foreach (string line in File.ReadAllLines(path)) {
        int split = line.IndexOf('=');
        if (split < 0)
          continue;
        string value = line.Substring(split + 1);
        switch (line.Substring(0, split)) {
          case "version":
            answer.LatestVersion = Version.Parse(value);
            break;
          case "url":
            answer.DownloadURL = value;
            break;
          case "bulletin":
            answer.BulletinID = value;
            break;
          case "flags":
            answer.BulletinFlags = int.Parse(value);
            break;
          case "title":
            answer.BulletinTitle = value;
            break;
          case "text":
            answer.BulletinText = value;
            break;
        }
      }
      return answer;
    }
  }
}
