namespace WelreVio.Program
{
    using System;

    /// <summary>
    /// Class for program attachments
    /// </summary>
    public class Attachment
    {
        /// <summary>
        /// Available icon types for attachments
        /// </summary>
        public enum IconType
        {
            Attachement,
            Help
        }

        /// <summary>
        /// The server path variable name
        /// </summary>
        private const string ServerPathVarName = "$ServerPath$";

        /// <summary>
        /// Gets the type of the attachment.
        /// </summary>
        /// <value>
        /// The type of the attachment.
        /// </value>
        public AttachmentType Type { get; private set; }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the message of tooltip.
        /// </summary>
        /// <value>
        /// The message of tooltip.
        /// </value>
        public string Message { get; private set; }

        /// <summary>
        /// Gets the icon.
        /// </summary>
        /// <value>
        /// The icon.
        /// </value>
        public IconType Icon { get; private set; }

        /// <summary>
        /// Gets a value indicating whether show automatically on startup.
        /// </summary>
        /// <value>
        ///   <c>true</c> if show automatically on startup; otherwise, <c>false</c>.
        /// </value>
        public bool ShowOnStartup { get; internal set; }

        /// <summary>
        /// Gets a value indicating whether this instance is server page.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is server page; otherwise, <c>false</c>.
        /// </value>
        public bool IsServerPage { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance should NOT be deployed to target.
        /// </summary>
        /// <value>
        ///   <c>true</c> if prevent this instance from deploying; otherwise, <c>false</c>.
        /// </value>
        public bool Deploy { get; set; }

        /// <summary>
        /// Gets the name of the file. If using server page, can be used as
        /// the path to an AST or ADD variable file to which deploy server code.
        /// </summary>
        /// <value>
        /// The name of the file or empty string if not set.
        /// </value>
        public string FileName { get; set; }

        /// <summary>
        /// Gets the path to the document in AProgram directory.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public string ServerPath
        {
            get
            {
                if (!this.IsServerPage)
                {
                    return null;
                }

                // Removes every occurrence of the marker, not only the leading one.
                return this.FileName.Replace(ServerPathVarName, "");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Attachment" /> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="name">The name.</param>
        /// <param name="attachmentType">Type of the attachment.</param>
        /// <param name="showOnStartup">if set to <c>true</c> document will be opened to the user
        /// specified folder on each program load.</param>
        /// <param name="message">The message to be shown as a tooltip when hovering mouse over the attachment</param>
        /// <param name="preventDeploy">if set to <c>true</c> the attachment can prevent from deploying.</param>
        public Attachment(string fileName, string name, AttachmentType attachmentType, bool showOnStartup, string message = "", bool preventDeploy = false)
        {
            this.ShowOnStartup = showOnStartup;
            this.Type = attachmentType;
            this.FileName = fileName;
            // Decided once from the file name given here; changing FileName later does not update
            // it.
            this.IsServerPage = IsValidServerPage(fileName);
            this.Message = message;
            this.Name = name;
            // Deploy takes the preventDeploy argument unchanged.
            this.Deploy = preventDeploy;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Attachment"/> class as a copy of given attachment
        /// </summary>
        /// <param name="stencil">Attachment to copy </param>
        private Attachment(Attachment stencil)
        {
            this.Type = stencil.Type;
            this.Name = stencil.Name;
            this.ShowOnStartup = stencil.ShowOnStartup;
            this.IsServerPage = stencil.IsServerPage;
            this.FileName = stencil.FileName;
            this.Message = stencil.Message;
            this.Deploy = stencil.Deploy;
        }

        /// <summary>
        /// Gets the HTTP connection string.
        /// </summary>
        /// <returns></returns>
        public string GetUrl()
        {
            if (Uri.TryCreate(FileName, UriKind.Absolute, out var uri) && uri.Scheme != Uri.UriSchemeFile)
            {
                return FileName;
            }

            return "http://" + FileName;
        }

        /// <summary>
        /// Gets connection string to the system
        /// </summary>
        /// <returns></returns>
        public string GetUrlToLocalhost()
        {
            if (Uri.TryCreate(FileName, UriKind.Absolute, out var uri) && uri.Scheme != Uri.UriSchemeFile)
            {
                return FileName;
            }

            var serverPath = FileName.Replace(ServerPathVarName, "localhost/");
            return "http://" + serverPath;
        }

        /// <summary>
        /// Determines whether the specified file name is valid (starts with server path).
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        ///   <c>true</c> if is a valid server page file string; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsValidServerPage(string fileName)
        {
            // The check is case-sensitive and uses the current culture.
            return fileName.StartsWith(ServerPathVarName);
        }

        /// <summary>
        /// Determines whether the specified link string is valid URI (starts with http:// or https://).
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        ///   <c>true</c> if [is valid URL] [the specified file name]; otherwise, <c>false</c>.
        /// </returns>
        private static bool IsValidUrl(string fileName)
        {
            Uri uriResult;
            string uriScheme = string.Empty;

            if (Uri.TryCreate(fileName, UriKind.Absolute, out uriResult))
            {
                uriScheme = uriResult.Scheme;
            }

            // Only http and https count; an unparsable string leaves the scheme empty and fails.
            return (uriScheme == Uri.UriSchemeHttp) || (uriScheme == Uri.UriSchemeHttps);
        }

        /// <summary>
        /// Determines whether the given string represents a proper link or server page.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        /// <returns>
        ///   <c>true</c> if [is file url attachment] [the specified file name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsValidUrlAttachment(string fileName)
        {
            // A string is accepted either as a web link or as a server page starting with the
            // marker.
            return IsValidUrl(fileName) || IsValidServerPage(fileName);
        }

        public Attachment CloneDeep()
        {
            // Every field is a value or a string, so copying them one by one gives a separate
            // copy.
            return new Attachment(this);
        }
    }
}
