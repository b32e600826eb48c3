using System.Diagnostics.CodeAnalysis;



namespace CsvFile {
    #region EmptyLineBehavior

    /// <summary>
    /// Defines how empty lines are handled in the parser.
    /// </summary>
    public enum EmptyLineBehavior {
        /// <summary>
        /// Empty lines are interpreted as lines with zero columns.
        /// </summary>
        NoColumns,
        /// <summary>
        /// Empty lines are interpreted as line with a single empty column.
        /// </summary>
        EmptyColumn,
        /// <summary>
        /// Empty lines are skipped over as though they did not exist.
        /// </summary>
        Ignore,
        /// <summary>
        /// Empty lines are interpreted as the end of the file.
        /// </summary>
        EndOfFile
    }
    #endregion


}
