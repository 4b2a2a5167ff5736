using System;
namespace Core {
  /// <summary>
  /// Zufallsgenerator für das ganze Programm
  /// </summary>
  static class RandomSource {
    public static readonly Random Rnd = new Random();
  }
}
