using Core;
using Exercises;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
namespace Core {
  /// <summary>
  /// Daten eines Kindes: Sitzungen, Ergebnisse, Bestwerte und gewählte Buchstaben
  /// </summary>
  sealed class UserProfile : IUser {
    private const int LevelCount = 3;
    /// <summary>
    /// Anzahl beendeter Sitzungen
    /// </summary>
    private int sessionCount;
    private ExerciseResultSet results;
    /// <summary>
    /// Bestes Ergebnis im Galgenmännchen
    /// </summary>
    private int bestScore;
    /// <summary>
    /// Beste Zeit im Kreuzworträtsel je Layout, in Sekunden; 0 heisst noch keine
    /// </summary>
    private int[] dotsConnectBestTimes;
    /// <summary>
    /// Bestes Ergebnis im Memory je Stufe
    /// </summary>
    private int[] memoryBestScores;
    /// <summary>
    /// Ist Buchstabe i aktiviert? Letters past the end keep their own state (enabled).
    /// </summary>
    private List<bool> lettersEnabled;
    public UserProfile() {
      this.results = new ExerciseResultSet();
      this.dotsConnectBestTimes = new int[LevelCount];
      this.memoryBestScores = new int[LevelCount];
      this.lettersEnabled = new List<bool>();
      foreach (ExerciseResult result in this.results.ExcercisesResults)
        result.PropertyChanged += new PropertyChangedEventHandler(this.Result_PropertyChanged);
    }
    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Ergebnisse der sechs Übungen
    /// </summary>
    public ExerciseResult[] ExcercisesResults {
      get {
        return this.results.ExcercisesResults;
      }
    }
    public int GetSessionCount() {
      return this.sessionCount;
    }
    /// <summary>
    /// Counts a finished session.
    /// </summary>
    public void AddSession() {
      ++this.sessionCount;
      this.OnPropertyChanged("SessionCount");
    }
    public int GetBestScore() {
      return this.bestScore;
    }
    public void SetBestScore(int score) {
      this.bestScore = score;
      this.OnPropertyChanged("BestScore");
    }
    public int GetDotsConnectBestTime(int level) {
      return this.dotsConnectBestTimes[level];
    }
    public void SetDotsConnectBestTime(int level, int seconds) {
      this.dotsConnectBestTimes[level] = seconds;
      this.OnPropertyChanged("DotsConnectBestTime");
    }
    public int GetMemoryBestScore(int level) {
      return this.memoryBestScores[level];
    }
    public void SetMemoryBestScore(int level, int score) {
      this.memoryBestScores[level] = score;
      this.OnPropertyChanged("MemoryBestScore");
    }
    /// <summary>
    /// Keeps the choice for the letter at letterIndex in ContentState.Letters.
    /// </summary>
    public void SetLetterEnabled(int letterIndex, bool enabled) {
      while (this.lettersEnabled.Count <= letterIndex)
        this.lettersEnabled.Add(true);
      this.lettersEnabled[letterIndex] = enabled;
      this.OnPropertyChanged("LetterEnabled");
    }
    /// <summary>
    /// The current user's letter choices go to ContentState.Letters.
    /// </summary>
    public void OnSelected() {
      for (int index = 0; index < this.lettersEnabled.Count && index < ContentState.Letters.Length; ++index)
        ContentState.Letters[index].IsEnabled = this.lettersEnabled[index];
    }
    /// <summary>
    /// The record: session count, best score, the best times and the memory scores per level,
    /// each result, then the count of letter choices and the choices.
    /// </summary>
    public void Read(BinaryReader reader) {
      this.sessionCount = reader.ReadInt32();
      this.bestScore = reader.ReadInt32();
      for (int level = 0; level < LevelCount; ++level)
        this.dotsConnectBestTimes[level] = reader.ReadInt32();
      for (int level = 0; level < LevelCount; ++level)
        this.memoryBestScores[level] = reader.ReadInt32();
      foreach (ExerciseResult result in this.results.ExcercisesResults)
        result.Read(reader);
      int count = reader.ReadInt32();
      for (int index = 0; index < count; ++index)
        this.lettersEnabled.Add(reader.ReadBoolean());
    }
    public void Write(BinaryWriter writer) {
      writer.Write(this.sessionCount);
      writer.Write(this.bestScore);
      for (int level = 0; level < LevelCount; ++level)
        writer.Write(this.dotsConnectBestTimes[level]);
      for (int level = 0; level < LevelCount; ++level)
        writer.Write(this.memoryBestScores[level]);
      foreach (ExerciseResult result in this.results.ExcercisesResults)
        result.Write(writer);
      writer.Write(this.lettersEnabled.Count);
      foreach (bool enabled in this.lettersEnabled)
        writer.Write(enabled);
    }
    private void Result_PropertyChanged(object sender, PropertyChangedEventArgs e) {
      this.OnPropertyChanged("ExcercisesResults");
    }
    private void OnPropertyChanged(string propertyName) {
      if (this.PropertyChanged != null)
        this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
