namespace ELSAVIO.Common.NamedPipes
{
    using System;
    using System.IO.Pipes;
    using System.Security.AccessControl;

    /// <summary>
    /// Names and settings shared by the named pipe client and server.
    /// </summary>
    public static class NamedPipeShared
    {
        /// <summary>
        /// Gets the name of the server.
        /// </summary>
        /// <value>
        /// The name of the server.
        /// </value>
        public static string ServerName { get; private set; }

        /// <summary>
        /// Gets the name of the pipe part1.
        /// </summary>
        /// <value>
        /// The name of the pipe part1.
        /// </value>
        private static string PipeNamePart1 { get; set; }

        /// <summary>
        /// Gets the user account.
        /// </summary>
        /// <value>
        /// The user account.
        /// </value>
        private static string UserAccount { get; set; }



        /// <summary>
        /// Initializes static members of the <see cref="NamedPipeShared"/> class.
        /// </summary>
        static NamedPipeShared()
        {
            // "." means the local machine, so both ends must run on the same computer.
            ServerName = ".";
            PipeNamePart1 = "mpa";
            UserAccount = Environment.UserDomainName + "\\" + Environment.UserName;
        }

        #region Pipe Server Item           // name must not contain spaces

        /// <summary>
        /// Gets the pipe name of the specified server.
        /// </summary>
        /// <param name="aPipeServerPart2">The pipe server.</param>
        /// <returns>The pipe name.</returns>
        public static string PipeName(PipeServer aPipeServerPart2)
        {
            // The name is "mpa" followed by the enum member name. For example, PipeServer.Analyzer
            // gives "mpaAnalyzer", so renaming a member changes the pipe name on both ends.
            return PipeNamePart1 + aPipeServerPart2.ToString();
        }

        public static PipeSecurity PipeSecurity()
        {
            PipeSecurity pipeSecurity = new PipeSecurity();

            pipeSecurity.SetAccessRule(new PipeAccessRule(UserAccount, PipeAccessRights.ReadWrite,
                   AccessControlType.Allow));

            pipeSecurity.SetAuditRule(new PipeAuditRule(UserAccount, PipeAccessRights.ReadWrite, AuditFlags.None));

            // Protection stops inherited rules from flowing in. With preserveInheritance true, the
            // inherited rules already present are kept as explicit rules.
            pipeSecurity.SetAccessRuleProtection(isProtected: true, preserveInheritance: true);
            pipeSecurity.SetAuditRuleProtection(isProtected: true, preserveInheritance: true);

            return pipeSecurity;
        }

        #endregion

        /// <summary>
        /// The pipe clients.
        /// </summary>
        public enum PipeClient
        {
            /// <summary>
            /// The none
            /// </summary>
            None = 0,

            /// <summary>
            /// The mode properties
            /// </summary>
            ModeProperties,

            /// <summary>
            /// The measurements editor
            /// </summary>
            MeasurementsEditor,
        }

        /// <summary>
        /// The pipe servers.
        /// </summary>
        public enum PipeServer
        {
            /// <summary>
            /// The analyzer
            /// </summary>
            Analyzer = 0,

            /// <summary>
            /// The project browser
            /// </summary>
            ProjectBrowser,
        }
    }
}
