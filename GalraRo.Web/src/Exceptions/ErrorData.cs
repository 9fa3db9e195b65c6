namespace GalraRo.Web.Exceptions
{
    /// <summary>
    /// Class responsible by to save the exceptions details.
    /// </summary>
    public class ErrorData
    {
        #region Properties

        /// <summary>
        /// Gets or sets the col.
        /// </summary>
        public int Col { get; set; }

        /// <summary>
        /// Gets or sets the error.
        /// </summary>
        public string Error { get; set; }

        /// <summary>
        /// Gets or sets the line.
        /// </summary>
        public int Line { get; set; }

        /// <summary>
        /// Gets or sets the stack.
        /// </summary>
        public string Stack { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        public string Url { get; set; }

        #endregion
    }
}
