/*
 * Defines two serializable exception types for the project code, each constructor passing its
 * arguments straight to the base Exception.
 */
using System;
using System.Security;
using System.Xml.Serialization;
using System.Security.Cryptography;

namespace ELSAVIO.Project
{
    #region NetProjectException

    /// <summary>
    /// This class defines a Project Management Exception
    /// </summary>
    [Serializable]
    public class mpNetProjectException : Exception
    {
        #region Constructor

        /// <summary>
        /// The only constructor here needs a message, so this type cannot be raised empty or wrap a
        /// cause.
        /// </summary>
        public mpNetProjectException(string message) : base(message) { }
        #endregion Constructor
    }
    #endregion NetProjectException

    [Serializable]
    public class pelsaVioException : Exception
    {
        public pelsaVioException()
            : base()
        { }
        public pelsaVioException(String message)
            : base(message)
        { }
        /// <summary>
        /// Keeps the causing exception, which stays reachable through InnerException.
        /// </summary>
        public pelsaVioException(String message, Exception inner)
            : base(message, inner)
        { }
    }
}
