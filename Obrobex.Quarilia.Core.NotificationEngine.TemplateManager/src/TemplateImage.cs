/*
 * Holds one image that belongs to a template: the owning template id, its own id, name, extension,
 * raw bytes and a size. Each value sits in a private field behind a property that stores and
 * returns it unchanged, with no checks or derived values.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
   
    /// <summary>
    ///Image is uploaded as part of a template. 
    ///This entity represents the Image.
    /// </summary>
    public class TemplateImage
    {
        #region Variables

        /// <summary>
        /// Zero until set, as is imageID; nothing here checks that either id is positive.
        /// </summary>
        private long templateID;
        private long imageID;
        /// <summary>
        /// Null until set; the properties enforce no format or length on the name or the extension.
        /// </summary>
        private string imageName;
        private string imageExtension;
        /// <summary>
        /// Arrays are reference types, so the getter hands out this same array and changes made
        /// through any holder show up in this object.
        /// </summary>
        private byte[] imageContent;
        /// <summary>
        /// Kept apart from imageContent: nothing sets it from the array's length, so the two differ
        /// unless the caller keeps them in step.
        /// </summary>
        private long imageSize;
        #endregion

        #region Properties

        
        
        /// <summary>
        /// Gets or sets the Template Id
        /// </summary>
        public long TemplateID
        {
            get
            {
                return this.templateID;
            }
            set
            {
                this.templateID = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image Id
        /// </summary>
        public long ImageID
        {
            get
            {
                return this.imageID;
            }
            set
            {
                this.imageID = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image's name
        /// </summary>
        public string ImageName
        {
            get
            {
                return this.imageName;
            }
            set
            {
                this.imageName = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image's extension
        /// </summary>
        public string ImageExtension
        {
            get
            {
                return this.imageExtension;
            }
            set
            {
                this.imageExtension = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image's binary content
        /// </summary>
        public byte[] ImageContent
        {
            get
            {
                return this.imageContent;
            }
            // Stores the caller's array itself, not a copy, and accepts null.
            set
            {
                this.imageContent = value;
            }
        }

        /// <summary>
        /// Gets or sets the Image's size
        /// </summary>
        public long ImageSize
        {
            get
            {
                return this.imageSize;
            }
            // Accepts any long, including zero or negative values.
            set
            {
                this.imageSize = value;
            }
        }

        #endregion
    }
}
