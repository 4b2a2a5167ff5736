using System.Media;
namespace LanleTor
{
/// <summary>
/// The library's hidden-string table. The texts are not decoded here: each lookup returns its id.
/// </summary>
internal static class Strings
{
internal static string GetString(int id)
{
return id.ToString();
}
}
/// <summary>
/// The interface sounds 0–5 (MenuItem, Bookmark and StaticButton hover and click), embedded as
/// Sounds/0.wav … 5.wav. A clip starts and the call returns at once.
/// </summary>
internal static class SoundEffects
{
private static readonly SoundPlayer[] players = new SoundPlayer[6];
internal static void Play(int id)
{
if (players[id] == null)
{
players[id] = new SoundPlayer(typeof(SoundEffects).Assembly.GetManifestResourceStream("LanleTor.Sounds." + id + ".wav"));
}
players[id].Play();
}
}
}
