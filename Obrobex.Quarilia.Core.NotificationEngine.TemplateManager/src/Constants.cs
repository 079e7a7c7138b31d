/*
 * Holds string constants whose values mostly repeat their names in PascalCase. Some are exception
 * names. The rest are pairs named Initiated and Completed: for templates they cover add, update,
 * delete, retrieve, remove and search, and for attachments and images they cover add, update,
 * delete, retrieve and remove. Being const, each value is copied into referencing assemblies at
 * compile time, so changing one needs those assemblies rebuilt, not just this one.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class Constants
    {
     
/// <summary>
/// Message constants required by messages
/// </summary>
        public const string DUPLICATETEMPLATEEXCEPTION = "DuplicateTemplateException";
        /// <summary>
        /// These exception-name constants are sorted by constant name. Several values equal the
        /// names of exception types that Template.Validate throws or catches, such as
        /// InvalidDeliveryModeException, InvalidEffectiveDateException and
        /// InvalidTemplateBodyException.
        /// </summary>
        public const string INVALIDDELIVERYMODEEXCEPTION = "InvalidDeliveryModeException";
        public const string INVALIDEFFECTIVEDATEEXCEPTION = "InvalidEffectiveDateException";
        public const string INVALIDENTITYEXCEPTION = "InvalidIdentityException";
        public const string INVALIDEVENTEXCEPTION = "InvalidEventException";
        public const string INVALIDTEMPLATEBODYEXCEPTION = "InvalidTemplateBodyException";
        public const string INVALIDTEMPLATEEXCEPTION = "InvalidTemplateException";
        public const string INVALIDTEMPLATENAMEEXCEPTION = "InvalidTemplateNameException";
        public const string MESSAGECONSTRUCTIONEXCEPTION = "MessageConstructionException";
        public const string TEMPLATENOTFOUNDEXCEPTION = "TemplateNotFoundException";
	    //Template
        public const string ADDTEMPLATEINITIATED = "AddTemplateInitiated";
        /// <summary>
        /// Each Completed value differs from its Initiated partner only in that suffix, so the two
        /// strings of a pair share the same operation prefix.
        /// </summary>
        public const string ADDTEMPLATECOMPLETED = "AddTemplateCompleted";
        public const string UPDATETEMPLATEINITIATED = "UpdateTemplateInitiated";
        public const string UPDATETEMPLATECOMPLETED = "UpdateTemplateCompleted"; 
        public const string DELETETEMPLATEINITIATED = "DeleteTemplateInitiated";
        public const string DELETETEMPLATECOMPLETED = "DeleteTemplateCompleted";
        public const string RETRIEVETEMPLATEINITIATED = "RetrieveTemplateInitiated";
        public const string RETRIEVETEMPLATECOMPLETED = "RetrieveTemplateCompleted";
        public const string REMOVETEMPLATEINITIATED = "RemoveTemplateInitiated";
        public const string REMOVETEMPLATECOMPLETED = "RemoveTemplateCompleted";
        public const string SEARCHTEMPLATEINITIATED = "SearchTemplateInitiated";
        public const string SEARCHTEMPLATECOMPLETED = "SearchTemplateCompleted";
        /// <summary>
        /// CorruptImageException, EmptyAttachmentException and TemplateSizeLimitExceededException
        /// match the types Template.Validate throws for a zero-size image, a zero-size attachment
        /// and a summed size over the MaximumSize setting.
        /// </summary>
        public const string CORRUPTIMAGEEXCEPTION = "CorruptImageException";
        public const string EMPTYATTACHMENTEXCEPTION = "EmptyAttachmentException";
        public const string TEMPLATESIZELIMITEXCEEDEDEXCEPTION = "TemplateSizeLimitExceededException"; 
        /// <summary>
        /// The UnableTo values cover add, update, delete and retrieve for templates, attachments
        /// and images, plus fetching attachment content; none exists for remove or search.
        /// </summary>
        public const string UNABLETOADDTEMPLATEEXCEPTION = "UnableToAddTemplateException";
        public const string UNABLETOUPDATETEMPLATEEXCEPTION = "UnableToUpdateTemplateException";
        public const string UNABLETODELETETEMPLATEEXCEPTION = "UnableToDeleteTemplateException";
        public const string UNABLETORETRIEVETEMPLATEEXCEPTION = "UnableToRetrieveTemplateException";
        public const string UNABLETOFETCHATTACHMENTCONTENTEXCEPTION = "UnableToFetchAttachmentContentException";
        public const string UNABLETOADDTEMPLATEATTACHMENTSEXCEPTION = "UnableToAddTemplateAttachmentsException";
        public const string UNABLETOADDTEMPLATEIMAGESEXCEPTION = "UnableToAddTemplateImagesException";
        public const string UNABLETODELETETEMPLATEATTACHMENTSEXCEPTION = "UnableToDeleteTemplateAttachmentsException";
        public const string UNABLETODELETETEMPLATEIMAGESEXCEPTION = "UnableToDeleteTemplateImagesException";
        public const string UNABLETOUPDATETEMPLATEATTACHMENTSEXCEPTION = "UnableToUpdateTemplateAttachmentsException";
        public const string UNABLETOUPDATETEMPLATEIMAGESEXCEPTION = "UnableToUpdateTemplateImagesException";
        public const string UNABLETORETRIEVETEMPLATEATTACHMENTSEXCEPTION = "UnableToRetrieveTemplateAttachmentsException";
        public const string UNABLETORETRIEVETEMPLATEIMAGESEXCEPTION = "UnableToRetrieveTemplateImagesException";
        //TemplateAttachment
        public const string ADDTEMPLATEATTACHMENTSINITIATED = "AddTemplateAttachmentsInitiated";
        /// <summary>
        /// Attachment and image values use the plural forms Attachments and Images, while the
        /// template pairs above use the singular Template.
        /// </summary>
        public const string ADDTEMPLATEATTACHMENTSCOMPLETED = "AddTemplateAttachmentsCompleted";
        //TemplateImages
        public const string ADDTEMPLATEIMAGESINITIATED = "AddTemplateImagesInitiated";
        public const string ADDTEMPLATEIMAGESCOMPLETED = "AddTemplateImagesCompleted";  
        /// <summary>
        /// The update, delete, retrieve and remove pairs that follow each list attachments first
        /// and then images, even though they sit under the images heading.
        /// </summary>
        public const string UPDATETEMPLATEATTACHMENTSINITIATED = "UpdateTemplateAttachmentsInitiated";
        public const string UPDATETEMPLATEATTACHMENTSCOMPLETED = "UpdateTemplateAttachmentsCompleted";
        public const string UPDATETEMPLATEIMAGESINITIATED = "UpdateTemplateImagesInitiated";
        public const string UPDATETEMPLATEIMAGESCOMPLETED = "UpdateTemplateImagesCompleted";
        public const string DELETETEMPLATEATTACHMENTSINITIATED = "DeleteTemplateAttachmentsInitiated";
        public const string DELETETEMPLATEATTACHMENTSCOMPLETED = "DeleteTemplateAttachmentsCompleted";
        public const string DELETETEMPLATEIMAGESINITIATED = "DeleteTemplateImagesInitiated";
        public const string DELETETEMPLATEIMAGESCOMPLETED = "DeleteTemplateImagesCompleted";
        public const string RETRIEVETEMPLATEATTACHMENTSINITIATED = "RetrieveTemplateAttachmentsInitiated";
        public const string RETRIEVETEMPLATEATTACHMENTSCOMPLETED = "RetrieveTemplateAttachmentsCompleted";
        public const string RETRIEVETEMPLATEIMAGESINITIATED = "RetrieveTemplateImagesInitiated";
        public const string RETRIEVETEMPLATEIMAGESCOMPLETED = "RetrieveTemplateImagesCompleted";
        public const string REMOVETEMPLATEATTACHMENTSINITIATED = "RemoveTemplateAttachmentsInitiated";
        public const string REMOVETEMPLATEATTACHMENTSCOMPLETED = "RemoveTemplateAttachmentsCompleted";
        public const string REMOVETEMPLATEIMAGESINITIATED = "RemoveTemplateImagesInitiated";
        public const string REMOVETEMPLATEIMAGESCOMPLETED = "RemoveTemplateImagesCompleted";
        /// <summary>
        /// These two exception names sit after the operation pairs rather than with the other
        /// exception names higher up.
        /// </summary>
        public const string TEMPLATEREPOSITORYNOTACCESSIBLEEXCEPTION = "TemplateRepositoryNotAccessibleException";
        public const string TEMPLATEINUSEEXCEPTION = "TemplateInUseException";
        /// <summary>
        /// Its value is just Exception, the suffix that every other exception constant's value ends
        /// with.
        /// </summary>
        public const string EXCEPTION = "Exception";
    }
}
