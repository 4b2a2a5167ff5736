namespace Exercises
{
    /// <summary>
    /// Base of a store of exercise results.
    /// </summary>
    internal class ResultStoreBase
    {
        #region construction

        protected ResultStoreBase(int version)
        {
            Version = version;
        }
        #endregion construction

        #region properties
        /// <summary>
        /// Version of the store's layout, given by the derived store
        /// </summary>
        public int Version { get; private set; }
        #endregion properties
    }
}
