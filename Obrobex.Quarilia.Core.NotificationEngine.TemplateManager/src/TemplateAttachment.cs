/*
 * Carries one attachment's bytes and file details in memory, keyed by template and attachment IDs.
 * The class has no database mapping and raises no change notifications.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class TemplateAttachment
    {
        #region private variables

        private long templateID;

        private long attachmentID;

        private string attachmentFileName;

        private string attachmentExtension;

        /// <summary>
        /// The setter keeps the caller's array reference, so later changes to that array show
        /// through this property.
        /// </summary>
        private byte[] attachmentContent;

        /// <summary>
        /// The size is set independently, and nothing here keeps it equal to the length of
        /// AttachmentContent.
        /// </summary>
        private long attachmentSize;

        #endregion private variables

        #region public properties

        public long TemplateID
        {
            get { return templateID; }
            set { templateID = value; }
        }

        public long AttachmentID
        {
            get { return attachmentID; }
            set { attachmentID = value; }
        }


        public string AttachmentFileName
        {
            get { return attachmentFileName; }
            set { attachmentFileName = value; }
        }

        public string AttachmentExtension
        {
            get { return attachmentExtension; }
            set { attachmentExtension = value; }
        }

        public byte[] AttachmentContent
        {
            get { return attachmentContent; }
            set { attachmentContent = value; }
        }

        public long AttachmentSize
        {
            get { return attachmentSize; }
            set { attachmentSize = value; }
        }

        #endregion public properties
    }
}
