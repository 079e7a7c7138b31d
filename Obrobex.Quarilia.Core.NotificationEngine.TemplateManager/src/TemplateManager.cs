/*
 * Wraps one tenant's template repository with logging and builds outgoing messages from stored
 * templates. The constructor resolves the repository through a per-tenant dependency resolver. The
 * add, update, delete and retrieve methods log through TemplateManagerEventSource with the current
 * thread principal's name and the tenant id, and rethrow exceptions to the caller.
 * ConstructMessage calls RetrieveTemplate and checks that the event's context values cover every
 * template attribute. It then substitutes those values into the body and, for e-mail, writes
 * attachment and image bytes under a per-instance working folder before handing the files to
 * System.Net.Mail objects. ResolvePathInside keeps each written file name under its base folder.
 */
using System;
using System.Collections.Generic;
using System.Data.Linq;
using System.IO;
using System.Linq;
using System.Net.Mail;
using System.Threading;
using System.Transactions;
using Obrobex.Quarilia.Core;
using Obrobex.Quarilia.Core.NotificationEngine.ContextsHandler;
using Obrobex.Quarilia.Core.NotificationEngine.Message;
using Microsoft.Practices.Unity;

namespace Obrobex.Quarilia.Core.NotificationEngine.TemplateManager
{  
    /// <summary>
    /// Holds one tenant id for its whole lifetime; every log entry and every exception raised here
    /// carries that id.
    /// </summary>
    public class TemplateManager 
    {
        /// <summary>
        /// Resolved once in the constructor; every storage call below goes through it.
        /// </summary>
        private ITemplateRepository templateRepository;
        private Helper helper;
        private long tenantId;
        
        /// <summary>
        /// Working folder for one instance: the application base directory plus a fresh GUID, for
        /// example C:\App\&lt;guid&gt;\, so each instance gets its own folder name;
        /// ConstructMessage creates Images\ and Attachments\ under it.
        /// </summary>
        private string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Guid.NewGuid().ToString()) + Path.DirectorySeparatorChar;
   
        /// <summary>
        /// Tells Unity to use this constructor when the container builds a TemplateManager.
        /// </summary>
        [InjectionConstructor]
        public TemplateManager(long tenantId)
        {
            DependencyResolver dependencyResolver = new DependencyResolver(tenantId);
            // Called before Resolve, so whatever it registers for this tenant is in place when the
            // repository is looked up.
            dependencyResolver.RegisterObject();
            this.tenantId = tenantId;
            // A resolved object that is not an ITemplateRepository fails here with
            // InvalidCastException, at construction time.
            this.templateRepository = (ITemplateRepository)dependencyResolver.Resolve(typeof(ITemplateRepository));
            this.helper = new Helper();            
        }
        
        /// <summary>
        /// Logs the start, validates against the tenant, stores the template, then logs completion.
        /// The result is true whenever no exception escapes, and the repository is not called when
        /// Validate returns false.
        /// </summary>
        public bool AddTemplate(Template template)
        {
            TemplateManagerEventSource.Log.AddTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
            try
            {
                // Performs a template validation before adding to the repository.
                if (template.Validate(tenantId))
                {
                    templateRepository.AddTemplate(template);
                }
                TemplateManagerEventSource.Log.AddTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                return true;
            }
            catch (DuplicateTemplateException)
            {
                // Only a duplicate gets its own log entry; a bare throw rethrows the same
                // exception with its stack trace intact.
                TemplateManagerEventSource.Log.DuplicateTemplateExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                throw;
            }
            catch (InvalidTemplateException)
            {                
                // These clauses rethrow unchanged, so callers still see the exact validation or
                // repository exception type.
                throw;
            }
            catch (InvalidTemplateNameException)
            {                
                throw;
            }
            catch (InvalidEventException)
            {
                throw;
            }
            catch (InvalidDeliveryModeException)
            {
                throw;
            }
            catch (InvalidEntityException)
            {
                throw;
            }
            catch (InvalidTemplateBodyException)
            {
                throw;
            }
            catch (InvalidEffectiveDateException)
            {
                throw;
            }
            catch (TemplateSizeLimitExceededException)
            {
                throw;
            }
            catch (EmptyAttachmentException)
            {
                throw;
            }
            catch (CorruptImageException)
            {
                throw;
            }
            catch (TemplateRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Deletes only when SearchTemplate reports a match; completion is logged and true returned
        /// whether or not a delete ran.
        /// </summary>
        public bool DeleteTemplate(Template template)
        {
            try
            {
                if (templateRepository.SearchTemplate(template))
                {
                    templateRepository.DeleteTemplate(template);
                }
                TemplateManagerEventSource.Log.DeleteTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                return true;
            }
            catch (TemplateNotFoundException)
            {
                // Reached when the repository signals TemplateNotFoundException from the search or
                // the delete.
                TemplateManagerEventSource.Log.TemplateNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                throw;
            }
            catch (TemplateRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Same validate-then-store order as AddTemplate, but the start log sits inside the try,
        /// and a missing template is logged before rethrowing.
        /// </summary>
        public bool UpdateTemplate(Template template)
        {
            try
            {
                TemplateManagerEventSource.Log.UpdateTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                if (template.Validate(tenantId))
                {
                    templateRepository.UpdateTemplate(template);
                }
                TemplateManagerEventSource.Log.UpdateTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                return true;
            }
            catch (TemplateNotFoundException)
            {
                TemplateManagerEventSource.Log.TemplateNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                throw;
            }
            catch (InvalidTemplateException)
            {
                throw;
            }
            catch (InvalidTemplateNameException)
            {
                throw;
            }
            catch (InvalidEventException)
            {
                throw;
            }
            catch (InvalidDeliveryModeException)
            {
                throw;
            }
            catch (InvalidEntityException)
            {
                throw;
            }
            catch (InvalidTemplateBodyException)
            {
                throw;
            }
            catch (InvalidEffectiveDateException)
            {
                throw;
            }
            catch (TemplateSizeLimitExceededException)
            {
                throw;
            }
            catch (EmptyAttachmentException)
            {
                throw;
            }
            catch (CorruptImageException)
            {
                throw;
            }
            catch (TemplateRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// fetchAttachmentContent is passed straight to the repository. A null result becomes
        /// TemplateNotFoundException, which the catch below logs and rethrows, so this method never
        /// returns null.
        /// </summary>
        public Template RetrieveTemplate(long eventID, DeliveryMode deliveryMode, bool fetchAttachmentContent)
        {
            Template template = new Template();

            try
            {
                TemplateManagerEventSource.Log.RetrieveTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name, eventID.ToString(), deliveryMode.ToString(), tenantId.ToString());
                template = templateRepository.RetrieveTemplate(eventID, deliveryMode, fetchAttachmentContent);
                if (template != null)
                {
                    TemplateManagerEventSource.Log.RetrieveTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name, eventID.ToString(), deliveryMode.ToString(), tenantId.ToString());
                    return template;
                }
                throw new TemplateNotFoundException(tenantId);                
            }
            catch (TemplateNotFoundException)
            {
                TemplateManagerEventSource.Log.TemplateNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                throw;
            }
            catch (TemplateRepositoryNotAccessibleException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }
        
        /// <summary>
        /// Produces a Message for the event context. The sequence is retrieve, verify attributes,
        /// substitute placeholders, then add e-mail attachments and inline images. Failures while
        /// building are wrapped as MessageConstructionException and logged once in the outer catch.
        /// </summary>
        public Message.Message ConstructMessage(EventContext eventContext, DeliveryMode deliveryMode, bool fetchAttachmentContent)
        {
            string imageDirectory = Path.Combine(path, "Images") + Path.DirectorySeparatorChar;
            string attachmentDirectory = Path.Combine(path, "Attachments") + Path.DirectorySeparatorChar;
            try
            {
                // RetrieveTemplate throws rather than returning null, so template is non-null from
                // here on.
                Template template = RetrieveTemplate(eventContext.EventId, deliveryMode, fetchAttachmentContent);
                // Guards against the repository returning a template for a different event than
                // the one requested.
                if (eventContext.EventId != template.EventID)
                {
                    TemplateManagerEventSource.Log.InvalidTemplateExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                    throw new InvalidTemplateException(tenantId);
                }

                // Turns the context values into a key lookup; per ToDictionary, two context values
                // with the same EventKey throw ArgumentException here.
                IDictionary<string, object> eventdataDictionary = eventContext.ContextValues.ToDictionary(item => item.EventKey, item => (object)item.EventValue);
                if (eventdataDictionary != null && template.AttributeList != null) 
                {
                    // Quick count check before the name check: 2 context values against 3 template
                    // attributes fail at once with MessageConstructionException.
                    if (eventdataDictionary.Count < template.AttributeList.Count)
                    {
                        throw new MessageConstructionException(tenantId);
                    }
                }

                // Counts alone are not enough. Attributes {Name, Amount} against keys {Name, Date,
                // Total} pass the count check but fail here with InvalidTemplateException.
                foreach (string attribute in template.AttributeList)
                {
                    if (!eventdataDictionary.ContainsKey(attribute))
                    {
                        TemplateManagerEventSource.Log.InvalidTemplateExceptionLog(Thread.CurrentPrincipal.Identity.Name, helper.GetListToJsonString(template), tenantId.ToString());
                        throw new InvalidTemplateException(tenantId);
                    }
                }
                // The message type comes from the stored template's DeliveryMethod, not from the
                // deliveryMode argument; the two enumerations share their numbers.
                Message.Message message = new Message.Message() { MsgType = (MessageType)template.DeliveryMethod, MessageBody = template.TemplateBody };

                if(template.AttributeList.Count > 0 && template.AttributeList != null)
                {
                    foreach (string attribute in template.AttributeList)
                    {
                        if (eventdataDictionary.ContainsKey(attribute))
                        {
                            // Placeholders are delimited by pipes and every occurrence is
                            // replaced. For example, body "Hi |Name|" with Name = "Ann" becomes
                            // "Hi Ann", using the value's ToString.
                            template.TemplateBody = template.TemplateBody.Replace("|" + attribute + "|", eventdataDictionary[attribute].ToString());
                        }
                    }
                    // A template without attributes keeps the body it was created with above.
                    message.MessageBody = template.TemplateBody;
                }
                
                // An SMS carries only the body; subject and e-mail object are cleared and
                // attachments and images are ignored.
                if (message.MsgType.Equals(MessageType.SMS))
                {
                    try
                    {
                        message.Subject = null;
                        message.Email = null;
                        return message;
                    }
                    catch (Exception)
                    {
                        throw new MessageConstructionException(tenantId);
                    }
                }                
                else if (message.MsgType.Equals(MessageType.HTMLEmail) || message.MsgType.Equals(MessageType.PlainTextEmail))
                {
                    // The subject is copied as stored, because placeholder substitution above
                    // touches only the body.
                    message.Subject = template.TemplateSubject;
                    message.Email = new MailMessage();
                    if(template.TemplateAttachments.Count > 0)
                    {
                        try
                        {
                            foreach (TemplateAttachment templateAttachment in template.TemplateAttachments)
                            {
                                if (!Directory.Exists(attachmentDirectory))
                                {
                                    Directory.CreateDirectory(attachmentDirectory);
                                }
                                // Throws IOException when the stored file name would resolve
                                // outside the working folder; the catch below turns that into
                                // MessageConstructionException.
                                string attachmentPath = ResolvePathInside(attachmentDirectory, templateAttachment.AttachmentFileName);
                                // Written on every message, so a file left by an earlier message
                                // does not stand in for this template's bytes.
                                File.WriteAllBytes(attachmentPath, templateAttachment.AttachmentContent);
                                // System.Net.Mail reads the attachment from the file just written,
                                // so the file must exist at this point.
                                System.Net.Mail.Attachment attachment = new System.Net.Mail.Attachment(attachmentPath);
                                message.Email.Attachments.Add(attachment);
                            }
                        }
                        catch (Exception)
                        {
                            throw new MessageConstructionException(tenantId);
                        }
                    }

                    // Inline images apply only to HTML e-mail; plain-text e-mail keeps just its
                    // attachments.
                    if (message.MsgType.Equals(MessageType.HTMLEmail) && template.TemplateImages.Count > 0)
                    {
                        try
                        {
                            // The HTML view is built from the already substituted body, so linked
                            // images sit alongside the final text.
                            AlternateView alternateView = AlternateView.CreateAlternateViewFromString(template.TemplateBody, null, System.Net.Mime.MediaTypeNames.Text.Html);
                            foreach (TemplateImage templateImage in template.TemplateImages)
                            {
                                if (!Directory.Exists(imageDirectory))
                                {
                                    Directory.CreateDirectory(imageDirectory);
                                }
                                // Images are resolved against the Images subfolder, as
                                // attachments are against the Attachments one.
                                string imagePath = ResolvePathInside(imageDirectory, templateImage.ImageName);
                                File.WriteAllBytes(imagePath, templateImage.ImageContent);
                                LinkedResource resource = new LinkedResource(imagePath);
                                // The content id is the image name, so the HTML body refers to
                                // each image as cid: followed by its ImageName.
                                resource.ContentId = templateImage.ImageName;
                                resource.TransferEncoding = System.Net.Mime.TransferEncoding.Base64;

                                alternateView.LinkedResources.Add(resource);
                            }
                            // The view is attached only after every image has been linked; a
                            // failure on any image drops the whole view through the catch.
                            message.Email.AlternateViews.Add(alternateView);
                            message.Email.Body = message.MessageBody;
                            message.Email.Subject = message.Subject;
                        }
                        catch (Exception)
                        {
                            throw new MessageConstructionException(tenantId);
                        }
                    }
                    // Removes the per-instance working folder once the message is assembled.
                    if(Directory.Exists(path))
                    {
                        Directory.Delete(path, true);
                    }
                    return message;
                }
                // Delivery methods other than SMS, HTMLEmail and PlainTextEmail produce null rather
                // than an exception.
                return null;
            }
            catch (MessageConstructionException)
            {
                // Logged with the event id and the requested delivery mode, because the template
                // may not be available at this point.
                TemplateManagerEventSource.Log.MessageConstructionExceptionLog(Thread.CurrentPrincipal.Identity.Name, eventContext.EventId.ToString(), deliveryMode.ToString(), tenantId.ToString());
                throw;
            }
            catch (InvalidTemplateException)
            {
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Normalizes both paths before comparing them. With base C:\App\g\, "a.pdf" gives
        /// C:\App\g\a.pdf and is returned, while "..\x.txt" gives C:\App\x.txt, which fails the
        /// prefix check and throws IOException. The comparison ignores case.
        /// </summary>
        private static string ResolvePathInside(string baseDirectory, string fileName)
        {
            string basePath = Path.GetFullPath(baseDirectory);
            string fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            if (!fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("File name resolves outside of the working directory.");
            }
            return fullPath;
        }

        /// <summary>
        /// Passes straight to the repository's RemoveTemplate with no search, validation or
        /// logging, unlike DeleteTemplate; any exception is rethrown unchanged.
        /// </summary>
        public void RemoveTemplate(Template template)
        {
            try
            {
                templateRepository.RemoveTemplate(template);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
