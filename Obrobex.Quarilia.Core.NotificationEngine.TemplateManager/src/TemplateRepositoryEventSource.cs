/*
 * Publishes template repository activity as tracing events through one shared EventSource instance
 * reached by Log. Each public method is bound to a fixed event id from 551 to 609 and passes that
 * same id, with its string arguments in order, to WriteEvent. Odd ids 561–569 and 585–605 are
 * Verbose start events, and each following even id is the Informational completion event for the
 * same operation. The rest, 551–560, 571–584 and 607–609, are Error-level failure events. Beyond
 * the singleton the class keeps no state, so callers decide when each event fires and which values
 * it carries.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    using System.Diagnostics.Tracing;
    /// <summary>
    /// This is a structure to represent Template event source.
    /// </summary>
    [EventSource(Name = "Template Repository Event Source")]
    public class TemplateRepositoryEventSource : EventSource
    {
        #region Static variables

        /// <summary>
        /// The singleton instance of TemplateRepositoryEventSource.
        /// </summary>
        private static readonly TemplateRepositoryEventSource instance = new TemplateRepositoryEventSource();

        #endregion Static variables

        #region Static properties

        /// <summary>
        /// Gets the singleton instance of TemplateRepositoryEventSource.
        /// </summary>
        public static TemplateRepositoryEventSource Log
        {
            // Returns the one instance built during static initialisation, so every caller writes
            // through the same provider, registered under the name given in the class attribute;
            // building another instance of this class would register a second source with that
            // same name.
            get { return instance; }
        }

        #endregion Static properties

        #region Public methods

        /// <summary>
        /// Logging when raising DuplicateTemplateException 
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(551,
            Level = EventLevel.Error,
            Message = "DuplicateTemplateException")]
        public void DuplicateTemplateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // The id passed here must equal the id in the attribute, because EventSource maps the
            // method to its manifest entry by that number and a mismatch breaks the mapping. The
            // three strings become payload fields named userId, templateDetails and tenantId, in
            // that order.
            WriteEvent(551, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising InvalidDeliveryModeException 
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(552,
           Level = EventLevel.Error,
           Message = "InvalidDeliveryModeException")]
        public void InvalidDeliveryModeExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Error level has the value 2, and a listener gets events whose level is at or below
            // the level it enabled; a listener enabled at Informational (4) therefore receives
            // this event, since 2 ≤ 4.
            WriteEvent(552, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when raising InvalidEffectiveDateException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(553,
           Level = EventLevel.Error,
           Message = "InvalidEffectiveDateException")]
        public void InvalidEffectiveDateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // The attribute Message holds no placeholders, so the rendered message is always the
            // same fixed text and the details of the failing call travel only in the payload
            // fields.
            WriteEvent(553, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising InvalidEntityException 
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(554,
           Level = EventLevel.Error,
           Message = "InvalidIdentityException")]
        public void InvalidEntityExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Argument order matters: swapping userId and tenantId here would put each value in
            // the other's field with no error, since all three are strings and EventSource pairs
            // them with the method's parameters by position.
            WriteEvent(554, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when raising InvalidEventException 
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(555,
           Level = EventLevel.Error,
           Message = "InvalidEventException")]
        public void InvalidEventExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // When no listener has enabled this source, WriteEvent returns without recording
            // anything, so the cost of the call is mostly whatever the caller spends building the
            // three strings.
            WriteEvent(555, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising InvalidTemplateBodyException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(556,
           Level = EventLevel.Error,
           Message = "InvalidTemplateBodyException")]
        public void InvalidTemplateBodyExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Adding a parameter to this method means adding it to this call at the same position
            // as well; otherwise the payload no longer lines up with the parameter list that the
            // manifest is built from.
            WriteEvent(556, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising InvalidTemplateException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(557,
           Level = EventLevel.Error,
           Message = "InvalidTemplateException")]
        public void InvalidTemplateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // The payload field names in the generated manifest come from this method's parameter
            // names, so renaming a parameter changes the field name that log consumers read.
            WriteEvent(557, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising InvalidTemplateNameException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(558,
           Level = EventLevel.Error,
           Message = "InvalidTemplateNameException")]
        public void InvalidTemplateNameExceptionLog(string userId, string templateDetails, string tenantId)
        {

            // Like the other three-string events, this records strings only; a caller that holds
            // the details in another form has to turn them into text before calling, and nothing
            // here checks or trims them.
            WriteEvent(558, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising MessageConstructionException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(559,
           Level = EventLevel.Error,
           Message = "MessageConstructionException")]
        public void MessageConstructionExceptionLog(string userId, string templateDetails, string tenantId)
        {

            // Event ids must be unique within this source; giving 559 to a second method would
            // make manifest generation fail for the whole source, not just for that event.
            WriteEvent(559, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising TemplateNotFoundException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(560,
           Level = EventLevel.Error,
           Message = "TemplateNotFoundException")]
        public void TemplateNotFoundExceptionLog(string userId, string templateDetails, string tenantId)
        {

            // Closes the first block of Error events, 551 to 560; the next id starts the Verbose
            // and Informational pairs for whole-template operations.
            WriteEvent(560, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when AddTemplate is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> Template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(561,
           Level = EventLevel.Verbose,
           Message = "AddTemplateInitiated")]
        public void AddTemplateInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose (5) is the most detailed level, so this start event reaches only listeners
            // enabled at Verbose; a listener enabled at Informational (4) skips it but still
            // receives the matching completion event 562.
            WriteEvent(561, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when AddTemplate completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(562,
            Level = EventLevel.Informational,
            Message = "AddTemplateCompleted")]
        public void AddTemplateCompletedLog(string userId, string templateDetails, string tenantId)
        {
            // Nothing here ties this event to start event 561 except the values the caller passes,
            // so matching the start and end of one add in a trace depends on the caller passing
            // the same userId and tenantId to both.
            WriteEvent(562, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when UpdateTemplate is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> Template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(563,
            Level = EventLevel.Verbose,
            Message = "UpdateTemplateInitiated")]
        public void UpdateTemplateInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Start of the update pair 563/564; like the other start events it is Verbose, so it
            // is dropped unless a listener asks for that level.
            WriteEvent(563, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when UpdateTemplate completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(564,
            Level = EventLevel.Informational,
            Message = "UpdateTemplateCompleted")]
        public void UpdateTemplateCompletedLog(string userId, string templateDetails, string tenantId)
        {
            // Informational (4) completion for 563; a listener enabled at Informational or Verbose
            // receives it, while one enabled only at Warning (3) or Error (2) does not.
            WriteEvent(564, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when DeleteTemplate is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> Template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(565,
            Level = EventLevel.Verbose,
            Message = "DeleteTemplateInitiated")]
        public void DeleteTemplateInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Delete uses the pair 565/566, following the same pattern as add and update: odd id
            // for the Verbose start, next even id for the Informational end.
            WriteEvent(565, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when DeleteTemplate completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(566,
            Level = EventLevel.Informational,
            Message = "DeleteTemplateCompleted")]
        public void DeleteTemplateCompletedLog(string userId, string templateDetails, string tenantId)
        {
            // As with the other completion events, the message text is fixed, so any result the
            // caller wants recorded has to be placed in the templateDetails string.
            WriteEvent(566, userId, templateDetails, tenantId);
        }

        /// <summary>
        /// Logging when RetrieveTemplate is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="eventId"> EventId</param>
        /// <param name="deliveryMode"> DeliveryMode</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(567,
            Level = EventLevel.Verbose,
            Message = "RetrieveTemplateInitiated")]
        public void RetrieveTemplateInitiatedLog(string userId, string eventId, string deliveryMode, string tenantId)
        {
            // With four strings there is no matching typed WriteEvent overload in .NET 4.5, so
            // this call binds to WriteEvent(int, params object[]); the argument array is allocated
            // at every call, even when no listener is enabled.
            WriteEvent(567, userId, eventId, deliveryMode, tenantId);
        }

        /// <summary>
        ///  Logging when RetrieveTemplate completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="eventId"> EventId</param>
        /// <param name="deliveryMode"> DeliveryMode</param>
        /// <param name="tenantId">TenantId</param>
        [Event(568,
            Level = EventLevel.Informational,
            Message = "RetrieveTemplateCompleted")]
        public void RetrieveTemplateCompletedLog(string userId, string eventId, string deliveryMode, string tenantId)
        {
            // Carries eventId and deliveryMode as two separate fields rather than one detail
            // string, so in a trace this completion can be matched to start event 567 on all four
            // values.
            WriteEvent(568, userId, eventId, deliveryMode, tenantId);
        }

        /// <summary>
        /// Logging when SearchTemplate is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> TemplateId</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(569,
            Level = EventLevel.Verbose,
            Message = "SearchTemplateInitiated")]
        public void SearchTemplateInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Search uses the pair 569/570, the last of the whole-template start and completion
            // events.
            WriteEvent(569, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when SearchTemplate completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails"> TemplateId</param>
        /// <param name="tenantId">TenantId</param>
        [Event(570,
            Level = EventLevel.Informational,
            Message = "SearchTemplateCompleted")]
        public void SearchTemplateCompletedLog(string userId, string templateDetails, string tenantId)
        {
            // After this completion the ids return to Error level for image, attachment, size and
            // per-operation failures, running from 571 through 584.
            WriteEvent(570, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising CorruptImageException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="image">image</param>
        /// <param name="tenantId">TenantId</param>
        [Event(571,
           Level = EventLevel.Error,
           Message = "CorruptImageException")]
        public void CorruptImageExceptionLog(string userId, string image, string tenantId)
        {
            // The image value is recorded as a string under the field name image; a caller holding
            // image bytes has to turn them into text first, and a long string makes an equally
            // long event payload.
            WriteEvent(571, userId, image, tenantId);
        }
        /// <summary>
        /// Logging when raising EmptyAttachmentException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="attachment">attachment name</param>
        /// <param name="tenantId">TenantId</param>
        [Event(572,
           Level = EventLevel.Error,
           Message = "EmptyAttachmentException")]
        public void EmptyAttachmentExceptionLog(string userId, string attachment, string tenantId)
        {
            // The second field is named attachment here, not templateDetails, so a consumer
            // reading this event by field name has to ask for attachment.
            WriteEvent(572, userId, attachment, tenantId);
        }
        /// <summary>
        /// Logging when raising TemplateSizeLimitExceededException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="size">size</param>
        /// <param name="tenantId">TenantId</param>
        [Event(573,
           Level = EventLevel.Error,
           Message = "TemplateSizeLimitExceededException")]
        public void TemplateSizeLimitExceededExceptionLog(string userId, string size, string tenantId)
        {
            // The size travels as text in the size field, so the caller formats the number; for
            // example a size of 5242880 is passed as "5242880" and a consumer reads it back as a
            // string, not as a number.
            WriteEvent(573, userId, size, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToAddTemplateException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">template</param>
        /// <param name="tenantId">TenantId</param>
        [Event(574,
           Level = EventLevel.Error,
           Message = "UnableToAddTemplateException")]
        public void UnableToAddTemplateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Uses the same three field names as the add start and completion events 561/562, so
            // one query on userId, templateDetails and tenantId covers an add's start, end and
            // failure.
            WriteEvent(574, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToDeleteTemplateException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">templateDetails</param>
        /// <param name="tenantId">TenantId</param>
        [Event(575,
           Level = EventLevel.Error,
           Message = "UnableToDeleteTemplateException")]
        public void UnableToDeleteTemplateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // The arguments are passed on as given, without checks for null or empty values, so
            // whatever the caller supplies is what the trace records.
            WriteEvent(575, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToRetrieveTemplateException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="eventId"> EventId</param>
        /// <param name="deliveryMode"> DeliveryMode</param>
        /// <param name="tenantId">TenantId</param>
        [Event(576,
           Level = EventLevel.Error,
           Message = "UnableToRetrieveTemplateException")]
        public void UnableToRetrieveTemplateExceptionLog(string userId, string eventId, string deliveryMode, string tenantId)
        {
            // Has the same four fields as 567 and 568, so a retrieve failure can be lined up with
            // its start event by eventId and deliveryMode; like them it goes through the
            // object-array overload.
            WriteEvent(576, userId, eventId, deliveryMode, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToUpdateTemplateException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">templateDetails</param>
        /// <param name="tenantId">TenantId</param>
        [Event(577,
           Level = EventLevel.Error,
           Message = "UnableToUpdateTemplateException")]
        public void UnableToUpdateTemplateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Update failure; its fields share their names with the update start 563 and
            // completion 564, so all three can be grouped in a trace by the same values.
            WriteEvent(577, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToFetchAttachmentContentException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="attachmentId">attachmentId</param>
        /// <param name="tenantId">TenantId</param>
        [Event(578,
           Level = EventLevel.Error,
           Message = "UnableToFetchAttachmentContentException")]
        public void UnableToFetchAttachmentContentExceptionLog(string userId, string attachmentId, string tenantId)
        {
            // Records attachmentId as its second field, not the templateDetails used by most
            // events here, so filters or queries on this event have to use that field name.
            WriteEvent(578, userId, attachmentId, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToAddTemplateAttachmentsException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">templateDetails</param>
        /// <param name="tenantId">TenantId</param>
        [Event(579,
           Level = EventLevel.Error,
           Message = "UnableToAddTemplateAttachmentsException")]
        public void UnableToAddTemplateAttachmentsExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // First of six Error events, 579 to 584, for add, delete and update failures on
            // attachments and images; each takes the same three strings in the same order.
            WriteEvent(579, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToAddTemplateImagesException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">templateDetails</param>
        /// <param name="tenantId">TenantId</param>
        [Event(580,
           Level = EventLevel.Error,
           Message = "UnableToAddTemplateImagesException")]
        public void UnableToAddTemplateImagesExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Image counterpart of 579 with the same fields; only the id and message differ, which
            // is how a trace tells an image failure from an attachment failure.
            WriteEvent(580, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToDeleteTemplateAttachmentsException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">templateDetails</param>
        /// <param name="tenantId">TenantId</param>
        [Event(581,
           Level = EventLevel.Error,
           Message = "UnableToDeleteTemplateAttachmentsException")]
        public void UnableToDeleteTemplateAttachmentsExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Attachment delete failure; the id 581 alone separates it from the whole-template
            // delete failure 575, which has the same fields.
            WriteEvent(581, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToDeleteTemplateImagesException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">templateDetails</param>
        /// <param name="tenantId">TenantId</param>
        [Event(582,
           Level = EventLevel.Error,
           Message = "UnableToDeleteTemplateImagesException")]
        public void UnableToDeleteTemplateImagesExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Image delete failure, paired with 581 in the same way as 580 is with 579.
            WriteEvent(582, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToUpdateTemplateAttachmentsException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">templateDetails</param>
        /// <param name="tenantId">TenantId</param>
        [Event(583,
           Level = EventLevel.Error,
           Message = "UnableToUpdateTemplateAttachmentsException")]
        public void UnableToUpdateTemplateAttachmentsExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Attachment update failure; it shares the field layout of the update start and
            // completion events 595/596.
            WriteEvent(583, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToUpdateTemplateImagesException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">templateDetails</param>
        /// <param name="tenantId">TenantId</param>
        [Event(584,
           Level = EventLevel.Error,
           Message = "UnableToUpdateTemplateImagesException")]
        public void UnableToUpdateTemplateImagesExceptionLog(string userId, string templateDetails, string tenantId)
        {
            // Last of the 579–584 block; the next id goes back to start and completion pairs, now
            // for removal and for attachments and images.
            WriteEvent(584, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when RemoveTemplate is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> Template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(585,
           Level = EventLevel.Verbose,
           Message = "RemoveTemplateInitiated")]
        public void RemoveTemplateInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Remove uses the pair 585/586, separate from delete's 565/566; the ids and messages
            // differ, so a trace shows which of the two operations ran.
            WriteEvent(585, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when RemoveTemplate completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(586,
            Level = EventLevel.Informational,
            Message = "RemoveTemplateCompleted")]
        public void RemoveTemplateCompletedLog(string userId, string templateDetails, string tenantId)
        {
            // Informational end of the remove pair, reaching the same listeners as the other
            // completion events.
            WriteEvent(586, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when AddTemplateAttachments is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(587,
           Level = EventLevel.Verbose,
           Message = "AddTemplateAttachmentsInitiated")]
        public void AddTemplateAttachmentsInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of adding attachments; its completion 588 carries one more field than
            // this start event does.
            WriteEvent(587, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when AddTemplateAttachments completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(588,
            Level = EventLevel.Informational,
            Message = "AddTemplateAttachmentsCompleted")]
        public void AddTemplateAttachmentsCompletedLog(string userId, string templateDetails, string count, string tenantId)
        {
            // Takes a fourth string, count, recorded as text between templateDetails and tenantId;
            // for example a caller formats the number 3 as "3". With four strings this call also
            // binds to the params object[] overload.
            WriteEvent(588, userId, templateDetails, count, tenantId);
        }
        /// <summary>
        /// Logging when AddTemplateImages is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(589,
           Level = EventLevel.Verbose,
           Message = "AddTemplateImagesInitiated")]
        public void AddTemplateImagesInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of adding images, shaped like 587 with three fields.
            WriteEvent(589, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when AddTemplateImages completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(590,
            Level = EventLevel.Informational,
            Message = "AddTemplateImagesCompleted")]
        public void AddTemplateImagesCompletedLog(string userId, string templateDetails, string count, string tenantId)
        {
            // Image counterpart of 588, also carrying count as its third field and going through
            // the object-array overload.
            WriteEvent(590, userId, templateDetails, count, tenantId);
        }
        /// <summary>
        /// Logging when DeleteTemplateAttachments is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(591,
            Level = EventLevel.Verbose,
            Message = "DeleteTemplateAttachmentsInitiated")]
        public void DeleteTemplateAttachmentsInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of deleting attachments; the matching completion is 592.
            WriteEvent(591, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when DeleteTemplateAttachments completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(592,
            Level = EventLevel.Informational,
            Message = "DeleteTemplateAttachmentsCompleted")]
        public void DeleteTemplateAttachmentsCompletedLog(string userId, string templateDetails, string count, string tenantId)
        {
            // Completion with count; a consumer reading it by position finds count third and
            // tenantId fourth, not third as in the three-field events.
            WriteEvent(592, userId, templateDetails, count, tenantId);
        }
        /// <summary>
        /// Logging when DeleteTemplateImages is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(593,
            Level = EventLevel.Verbose,
            Message = "DeleteTemplateImagesInitiated")]
        public void DeleteTemplateImagesInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of deleting images, three fields like the other start events.
            WriteEvent(593, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when DeleteTemplateImages completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(594,
            Level = EventLevel.Informational,
            Message = "DeleteTemplateImagesCompleted")]
        public void DeleteTemplateImagesCompletedLog(string userId, string templateDetails, string count, string tenantId)
        {
            // Image counterpart of 592, with the same four fields in the same order.
            WriteEvent(594, userId, templateDetails, count, tenantId);
        }
        /// <summary>
        /// Logging when UpdateTemplateAttachments is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(595,
           Level = EventLevel.Verbose,
           Message = "UpdateTemplateAttachmentsInitiated")]
        public void UpdateTemplateAttachmentsInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of updating attachments, ids 595/596.
            WriteEvent(595, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when UpdateTemplateAttachments completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(596,
            Level = EventLevel.Informational,
            Message = "UpdateTemplateAttachmentsCompleted")]
        public void UpdateTemplateAttachmentsCompletedLog(string userId, string templateDetails, string tenantId)
        {
            // Unlike the add, delete, retrieve and remove completions for attachments, this update
            // completion carries no count field, only the usual three strings.
            WriteEvent(596, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when UpdateTemplateImages is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(597,
            Level = EventLevel.Verbose,
            Message = "UpdateTemplateImagesInitiated")]
        public void UpdateTemplateImagesInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of updating images, the pair 597/598.
            WriteEvent(597, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when UpdateTemplateImages completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(598,
            Level = EventLevel.Informational,
            Message = "UpdateTemplateImagesCompleted")]
        public void UpdateTemplateImagesCompletedLog(string userId, string templateDetails, string tenantId)
        {
            // Like 596, this image update completion has three fields and no count.
            WriteEvent(598, userId, templateDetails, tenantId);
        }
        /// <summary>
        /// Logging when RetrieveTemplateAttachments is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(599,
            Level = EventLevel.Verbose,
            Message = "RetrieveTemplateAttachmentsInitiated")]
        public void RetrieveTemplateAttachmentsInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of retrieving attachments; its completion 600 adds a count field.
            WriteEvent(599, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when RetrieveTemplateAttachments completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(600,
            Level = EventLevel.Informational,
            Message = "RetrieveTemplateAttachmentsCompleted")]
        public void RetrieveTemplateAttachmentsCompletedLog(string userId, string templateDetails, string count, string tenantId)
        {
            // Retrieve completion with count, written through the four-argument object-array
            // overload like 588.
            WriteEvent(600, userId, templateDetails, count, tenantId);
        }
        /// <summary>
        /// Logging when RetrieveTemplateImages is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(601,
            Level = EventLevel.Verbose,
            Message = "RetrieveTemplateImagesInitiated")]
        public void RetrieveTemplateImagesInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of retrieving images, pair 601/602.
            WriteEvent(601, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when RetrieveTemplateImages completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(602,
            Level = EventLevel.Informational,
            Message = "RetrieveTemplateImagesCompleted")]
        public void RetireveTemplateImagesCompletedLog(string userId, string templateDetails, string count, string tenantId)
        {

            // Consumers see the attribute's Message text, while the event's name in the manifest
            // is taken from this method's name; the id 602 is what ties the two together.
            WriteEvent(602, userId, templateDetails, count, tenantId);
        }
        /// <summary>
        /// Logging when RemoveTemplateAttachments is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(603,
            Level = EventLevel.Verbose,
            Message = "RemoveTemplateAttachmentsInitiated")]
        public void RemoveTemplateAttachmentsInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of removing attachments, the pair 603/604.
            WriteEvent(603, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when RemoveTemplateAttachments completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(604,
            Level = EventLevel.Informational,
            Message = "RemoveTemplateAttachmentsCompleted")]
        public void RemoveTemplateAttachmentsCompletedLog(string userId, string templateDetails, string count, string tenantId)
        {
            // Remove completion with count, same four-field order as the other counted
            // completions.
            WriteEvent(604, userId, templateDetails, count, tenantId);
        }
        /// <summary>
        /// Logging when RemoveTemplateImages is called.
        /// </summary>
        /// <param name="userId"> UserId</param>
        /// <param name="templateDetails"> template</param>
        /// <param name="tenantId"> TenantId</param>
        [Event(605,
           Level = EventLevel.Verbose,
           Message = "RemoveTemplateImagesInitiated")]
        public void RemoveTemplateImagesInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            // Verbose start of removing images, the last start event in this source.
            WriteEvent(605, userId, templateDetails, tenantId);
        }
        /// <summary>
        ///  Logging when RemoveTemplateImages completes.
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateDetails">Result</param>
        /// <param name="tenantId">TenantId</param>
        [Event(606,
            Level = EventLevel.Informational,
            Message = "RemoveTemplateImagesCompleted")]
        public void RemoveTemplateImagesCompletedLog(string userId, string templateDetails, string count, string tenantId)
        {
            // Last of the counted completions; after it the ids return to Error level.
            WriteEvent(606, userId, templateDetails, count, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToRetrieveTemplateAttachmentsException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateId"> templateId</param>
        /// <param name="tenantId">TenantId</param>
        [Event(607,
           Level = EventLevel.Error,
           Message = "UnableToRetrieveTemplateAttachmentsException")]
        public void UnableToRetrieveTemplateAttachmentsExceptionLog(string userId, string templateId, string tenantId)
        {
            // Records templateId as its second field name rather than templateDetails, so the
            // field a consumer reads differs from that of the retrieve start event 599.
            WriteEvent(607, userId, templateId, tenantId);
        }
        /// <summary>
        /// Logging when raising UnableToRetrieveTemplateImagesException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="templateId">Template Id </param>
        /// <param name="tenantId">TenantId</param>
        [Event(608,
           Level = EventLevel.Error,
           Message = "UnableToRetrieveTemplateImagesException")]
        public void UnableToRetrieveTemplateImagesExceptionLog(string userId, string templateId, string tenantId)
        {
            // Image counterpart of 607, also using the field name templateId.
            WriteEvent(608, userId, templateId, tenantId);
        }
        /// <summary>
        /// Logging when  TemplateRepositoryNotAccessibleException
        /// </summary>
        /// <param name="userId">UserId</param>
        /// <param name="tenantId">TenantId</param>
        [Event(609,
           Level = EventLevel.Error,
           Message = "TemplateRepositoryNotAccessibleException")]
        public void TemplateRepositoryNotAccessibleLog(string userId, string tenantId)
        {
            // Only event here with two fields, userId and tenantId, and no template detail; this
            // call binds to the two-string WriteEvent overload, so no object array is built.
            WriteEvent(609, userId, tenantId);
        }
        #endregion

    }
}
