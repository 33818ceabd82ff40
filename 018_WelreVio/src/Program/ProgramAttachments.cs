namespace WelreVio.Program
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Class for ProgramAttachments
    /// </summary>
    public class ProgramAttachments
    {
        /// <summary>
        /// The attachment files
        /// </summary>
        private List<Attachment> attachmentFiles = new List<Attachment>();

        /// <summary>
        /// Gets an indication wheter an attachment file with a given name exists in the program
        /// </summary>
        /// <param name="fullProgramPath">The path to the program file</param>
        /// <param name="filename">Full file name to be checked</param>
        /// <returns></returns>
        public bool AttachmentExists(string fullProgramPath, string filename)
        {
            // Both sides are joined to the same folder so relative names can be compared; an
            // absolute filename stays absolute after the join.
            filename = Path.Combine(fullProgramPath, filename);
            return Files.Any(doc => Path.Combine(fullProgramPath, doc.FileName) == filename);
        }

        /// <summary>
        /// Adds the new attachment.
        /// </summary>
        /// <param name="document">The document.</param>
        internal void AddNewAttachment(Attachment document)
        {
            this.attachmentFiles.Add(document);
        }

        /// <summary>
        /// Gets the attachment files list.
        /// </summary>
        /// <value>
        /// The files.
        /// </value>
        public ReadOnlyCollection<Attachment> Files
        {
            // A read-only view over the live list, so later adds and removes show up in it.
            get { return this.attachmentFiles.AsReadOnly(); }
        }

        /// <summary>
        /// Gets information about a document specified by name
        /// </summary>
        /// <param name="fileName">FileName for the document to get info for</param>
        /// <returns>Document's information</returns>
        public Attachment GetDocumentation(string fileName)
        {
            // The match is exact and case-sensitive; with duplicate names the first wins.
            return this.attachmentFiles.FirstOrDefault(document => fileName == document.FileName);
        }

        /// <summary>
        /// Removes the attachment.
        /// </summary>
        /// <param name="document">The document.</param>
        public void RemoveAttachment(Attachment document)
        {
            this.attachmentFiles.Remove(document);
        }

        /// <summary>
        /// Returns null and changes nothing when no attachment has the given file name.
        /// </summary>
        public Attachment ModifyAttachment(string fileName, bool showOnStartup)
        {
            var attachment = this.attachmentFiles.Find(x => x.FileName == fileName);
            if (attachment != null)
            {
                attachment.ShowOnStartup = showOnStartup;
            }

            return attachment;
        }

        public ProgramAttachments CloneDeep()
        {
            ProgramAttachments result = new ProgramAttachments();
            // Each attachment is cloned, so changes to the copy never reach this list.
            result.attachmentFiles = new List<Attachment>();
            foreach (var file in this.attachmentFiles)
            {
                result.attachmentFiles.Add(file.CloneDeep());
            }
            
            return result;
        }
    }
}
