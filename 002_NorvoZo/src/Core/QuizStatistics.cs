namespace Core {
  /// <summary>
  /// Diese Klasse speichert eine Anzahl von Antworten und wie viele gute und wie viele falsche Antworten
  /// </summary>
  sealed class QuizStatistics {
    /// <summary>
    /// Anzahl guter Antworten
    /// </summary>
    private int goodAnswersCnt;
    /// <summary>
    /// Anzahl falscher Antworten
    /// </summary>
    private int wrongAnswersCnt;
    /// <summary>
    /// Both counts start at zero. Their setters are private, so they can only change from inside
    /// this class.
    /// </summary>
    public QuizStatistics() {
    }
    /// <summary>
    /// Anzahl guter Antworten
    /// </summary>
    public int GoodAnswersCnt {
      get {
        return this.goodAnswersCnt;
      }
      private set {
        this.goodAnswersCnt = value;
      }
    }
    /// <summary>
    /// Anzahl falscher Antworten
    /// </summary>
    public int WrongAnswersCnt {
      get {
        return this.wrongAnswersCnt;
      }
      private set {
        this.wrongAnswersCnt = value;
      }
    }
  }
}
