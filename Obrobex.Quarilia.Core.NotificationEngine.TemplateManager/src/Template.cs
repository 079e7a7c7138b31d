/*
 * Holds a notification template's fields and checks them before it is used. Validate tests name,
 * event, entity, body and effective date in that order. It then, by delivery mode, sums attachment
 * sizes (and, for e-mail, image sizes) into the size field and compares the total with a limit
 * read from the MaximumSize app setting. The first failing rule throws an exception tagged with
 * the tenant ID. Most failures are logged through TemplateRepositoryEventSource, with the template
 * serialized to JSON by Helper, and then rethrown, so a caller gets either true or an exception.
 */
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Threading;
 
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public class Template 
    {
         /// <summary>
         /// Running total of attachment and image sizes for the latest Validate call; the
         /// size-limit catch logs it.
         /// </summary>
         long size;
         DeliveryMode deliveryMode;
         long templateID;
         String templateName;
         String templateDescription;
         String templateSubject;
         long entityID;
         String entityName;
         long eventID;
         String eventName;
         Boolean active;
         String templateBody;
         DateTime effectiveDate;
         /// <summary>
         /// Read from the MaximumSize app setting each time a Template is constructed.
         /// Convert.ToInt64 turns a missing setting (null) into 0, so any total above 0 then fails
         /// the limit. A non-numeric value makes construction throw FormatException.
         /// </summary>
         long maxSize = Convert.ToInt64(ConfigurationManager.AppSettings["MaximumSize"]);
         List<String> attributeList;
         List<TemplateAttachment> templateAttachments;
         List<TemplateImage> templateImages;

        /// <summary>
        /// Starts all three lists empty, so Validate's loops run zero times on a fresh template.
        /// The attachment and image setters can still replace them with null, which Validate checks
        /// for.
        /// </summary>
        public Template()
        {
            attributeList = new List<string>();
            templateAttachments = new List<TemplateAttachment>();
            templateImages = new List<TemplateImage>();
        }

        public long TemplateID
        {
            get { return templateID; }
            set { templateID = value; }
        }

        public String TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }

        public String TemplateDescription
        {
            get { return templateDescription; }
            set { templateDescription = value; }
        }

        public long EntityID
        {
            get { return entityID; }
            set { entityID = value; }
        }

        public String EntityName
        {
            get { return entityName; }
            set { entityName = value; }
        }

        public long EventID
        {
            get { return eventID; }
            set { eventID = value; }
        }

       
        public String EventName
        {
            get { return eventName; }
            set { eventName = value; }
        }

        public String TemplateBody
        {
            get { return templateBody; }
            set { templateBody = value; }
        }

        public List<String> AttributeList
        {
            get { return attributeList; }
            set { attributeList = value; }
        }

        public Boolean Active
        {
            get { return active; }
            set { active = value; }
        }


        public String TemplateSubject
        {
            get { return templateSubject; }
            set { templateSubject = value; }
        }

        public DateTime EffectiveDate
        {
            get 
            { return effectiveDate; }
            set 
            { 
                effectiveDate = value; 
            }
        }


        public List<TemplateAttachment> TemplateAttachments
        {
            get { return templateAttachments; }
            set { templateAttachments = value; }
        }

        public List<TemplateImage> TemplateImages
        {
            get { return templateImages; }
            set { templateImages = value; }
        }

        /// <summary>
        /// Decides which size checks Validate runs: Email counts attachments and images, SMS counts
        /// attachments only, and any other mode skips the size checks entirely.
        /// </summary>
        public DeliveryMode DeliveryMethod
        {
            get { return deliveryMode; }
            set { deliveryMode = value; }
        }

        /// <summary>
        /// Returns true when every rule passes and never returns false, because each failure throws
        /// and every catch clause rethrows. Rules stop at the first failure: for example, a
        /// template with no name and no body reports only InvalidTemplateNameException.
        /// </summary>
        public bool Validate(long tenantId)
        {
            Helper helper =new Helper();
            bool isValid=false;
            try
            {
                // Resetting here keeps a second Validate call on the same object from adding to
                // the previous call's sum.
                size = 0;
                if (string.IsNullOrEmpty(this.TemplateName))
                {
                    throw new InvalidTemplateNameException(tenantId);
                }
                // Both a name and a positive ID are required, so an event ID of 0 fails even when
                // EventName is set; the entity check below works the same way.
                if (string.IsNullOrEmpty(this.EventName) || eventID <= 0)
                {
                    throw new InvalidEventException(tenantId);
                }
                if (string.IsNullOrEmpty(this.EntityName) || entityID <= 0)
                {
                    throw new InvalidEntityException(tenantId);
                }
                 if (string.IsNullOrEmpty(this.TemplateBody))
                {
                    throw new InvalidTemplateBodyException(tenantId);
                }
                // Fails for dates before today; see IsValidEffectiveDate.
                if (!IsValidEffectiveDate(this.effectiveDate))
                { 
                   throw new InvalidEffectiveDateException(tenantId); 
                }
            
                // Sizes are summed over all items before the limit is checked. For example, with
                // MaximumSize 1000, attachments of 400 and 500 plus an image of 200 give 1100 and
                // throw, while a total of exactly 1000 passes.
                if (this.DeliveryMethod.Equals(DeliveryMode.Email))
                {
                   if (TemplateAttachments != null && TemplateAttachments.Count > 0)
                    {
                        foreach (TemplateAttachment attachment in TemplateAttachments)
                        {
                            // In this e-mail branch, a zero-size attachment is thrown without a
                            // log entry, because its catch clause below only rethrows.
                            if (attachment.AttachmentSize == 0)
                                throw new EmptyAttachmentException(tenantId);
                            size += attachment.AttachmentSize;
                        }
                    }
                    if (TemplateImages != null && TemplateImages.Count > 0)
                    {
                        foreach (TemplateImage image in TemplateImages)
                        {
                            // A zero-size image is logged with its own JSON before the throw. The
                            // CorruptImageException catch only rethrows, so this log entry is its
                            // only record.
                            if (image.ImageSize == 0)
                            {
                                TemplateRepositoryEventSource.Log.CorruptImageExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(image), tenantId.ToString());
                                throw new CorruptImageException(tenantId);
                            }
                            size += image.ImageSize;
                        }
                    }
                    if (size > maxSize)
                    {
                        throw new TemplateSizeLimitExceededException(tenantId);
                    }
                } 
                    else if (this.DeliveryMethod.Equals(DeliveryMode.SMS))
                {
                    // TemplateImages is not read in this branch, so images never count toward an
                    // SMS template's size.
                    if (TemplateAttachments != null && TemplateAttachments.Count > 0)
                    {
                        foreach (TemplateAttachment attachment in TemplateAttachments)
                        {
                            if (attachment.AttachmentSize == 0) {
                                // An empty SMS attachment is logged with the attachment's JSON
                                // before the throw, since its catch clause only rethrows.
                                TemplateRepositoryEventSource.Log.EmptyAttachmentExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(attachment), tenantId.ToString());
                                throw new EmptyAttachmentException(tenantId);
                            }
                            size += attachment.AttachmentSize;
                        }
                    }
                    if (size > maxSize)
                    {
                        throw new TemplateSizeLimitExceededException(tenantId);
                    }
                }

                isValid = true;
            }
            catch (InvalidTemplateException)
            {
                // Each catch logs the current principal's identity name, the whole template as
                // JSON and the tenant ID. It then rethrows with throw;, which keeps the original
                // stack trace.
                TemplateRepositoryEventSource.Log.InvalidTemplateExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(this), tenantId.ToString());
                throw;
            }
            catch (InvalidTemplateNameException)
            {
                TemplateRepositoryEventSource.Log.InvalidTemplateNameExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(this), tenantId.ToString());
                throw;
            }
            catch (InvalidEventException)
            {
                TemplateRepositoryEventSource.Log.InvalidEventExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(this), tenantId.ToString());
                throw;
            }
            catch (InvalidDeliveryModeException)
            {
                TemplateRepositoryEventSource.Log.InvalidDeliveryModeExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(this), tenantId.ToString());
                throw;
            }
            catch (InvalidEntityException)
            {
                TemplateRepositoryEventSource.Log.InvalidEntityExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(this), tenantId.ToString());
                throw;
            }
            catch (InvalidTemplateBodyException)
            {
                TemplateRepositoryEventSource.Log.InvalidTemplateBodyExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(this), tenantId.ToString());
                throw;
            }
            catch (InvalidEffectiveDateException)
            {
                TemplateRepositoryEventSource.Log.InvalidEffectiveDateExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(this), tenantId.ToString());
                throw;
            }
            catch (TemplateSizeLimitExceededException)
            {
                // Logs the summed size instead of the template JSON, so the entry shows the total
                // that went over maxSize.
                TemplateRepositoryEventSource.Log.TemplateSizeLimitExceededExceptionLog(Thread.CurrentPrincipal.Identity.Name, size.ToString(), tenantId.ToString());
                throw;
            }
            catch (EmptyAttachmentException) {
                throw;
            }
            catch (CorruptImageException) {
                throw;
            }
          
            return isValid;
        }

        /// <summary>
        /// DateTime.CompareTo compares ticks with DateTime.Today, which is midnight at the start of
        /// today. So any moment today or later returns true, and one minute before that midnight
        /// gives -1 and false. CompareTo ignores DateTime.Kind, so a UTC value is compared as if it
        /// were local time.
        /// </summary>
        bool IsValidEffectiveDate(DateTime effectiveDate) 
        {
            try
            {
                int comparevalue=effectiveDate.CompareTo(DateTime.Today);
                if (comparevalue < 0)
                {
                    return false; 
                }
                    return true;
 
            }
            catch (Exception )
            {
                return false;
            }
        }
    }
}
