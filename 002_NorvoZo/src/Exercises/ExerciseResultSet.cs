namespace Exercises
{
    /// <summary>
    /// Results of a set of exercises.
    /// </summary>
    internal sealed class ExerciseResultSet : ResultStoreBase
    {
        #region construction

        public ExerciseResultSet() : base( 38)
        {
            // The set holds exactly six exercise results.
            ExcercisesResults = new ExerciseResult[ 6];
            // Each slot gets its own empty result, so no entry is null after construction.
            for (int i = 0; i < 6; i++) ExcercisesResults[i] = new ExerciseResult();
        }
        #endregion construction

        #region properties
        /// <summary>
        /// Excercises results
        /// </summary>
        public ExerciseResult[] ExcercisesResults { get; private set; }
        #endregion properties
    }
}
