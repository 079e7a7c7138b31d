/*
 * Persists notification templates for one tenant through LINQ to SQL and keeps their attachment
 * and image rows in step with them. Every query filters on the tenant id given to the constructor,
 * and every data context is built from the connection string read there. Adding, updating,
 * soft-deleting and removing each run inside a TransactionScope. The first three begin by calling
 * SearchTemplate, which looks the template up by name. Any exception that leaves a scope before
 * Complete lets its disposal roll back the rows already submitted. RetrieveTemplate picks the
 * active, non-deleted template for an event and delivery mode, then fills in its attachments and
 * images, optionally fetching each attachment's bytes through GetAttachmentContent.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.Linq;
using System.Linq;
using Obrobex.Quarilia.Framework.Core.ConfigurationManager;
using System.Transactions;
using System.Threading;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    #region SqlTemplateRepository
    /// <summary>
    /// Class which implements CRUD operations for the Templates repository.
    /// </summary>
    public class SqlTemplateRepository : ITemplateRepository
    {
        /// <summary>
        /// Used only in the constructor, to read the connection string once; no other member
        /// touches it afterwards.
        /// </summary>
        private SqlConfigurationManager configManager;

        /// <summary>
        /// Starts empty and is replaced in the constructor. Each method builds a new
        /// TemplateDataContext from it, so every operation, including the nested SearchTemplate and
        /// GetAttachmentContent calls, works through a context of its own.
        /// </summary>
        private string connectionString = string.Empty;

        /// <summary>
        /// Turns templates into the text payload passed to the log events; it plays no part in what
        /// is written to the database.
        /// </summary>
        private Helper helper;

        /// <summary>
        /// Tenant the repository is bound to for its whole lifetime: it is filtered on in every
        /// query, stamped on every new or updated template row, and passed to every exception and
        /// log event.
        /// </summary>
        private long tenantId;

        /// <summary>
        /// Parametrised Constructor
        /// </summary>
        public SqlTemplateRepository(long tenantId)
        {
            // Retrieval of connection string from the application configuration settings.
            this.configManager = new SqlConfigurationManager();
            // Created once and reused by every log call in the class.
            helper = new Helper();
            this.tenantId = tenantId;
            // The setting is looked up per tenant. Convert.ToString turns a null configuration
            // value into an empty string rather than null.
            this.connectionString = Convert.ToString(this.configManager.GetConfigurationItem
                ("NotificationEngineConnectionString", tenantId, "NotificationEngine"));
        }

        /// <summary>
        /// Method used to add templates to the template repository.
        /// </summary>
        /// <param name="template">Holds template to be added to the database.</param>
        /// <returns></returns>
        public bool AddTemplate(Template template)
        {
            // Row object the insert is built on. LINQ to SQL starts tracking it only when
            // InsertOnSubmit is called further down.
            TemplateRecord insertTemplate = new TemplateRecord();

            // The outer handlers pass every exception on. Only DuplicateTemplateException is
            // logged at this level; attachment, image and reachability failures are logged inside
            // the scope.
            try
            {
                // Logged before validation, so a template that Validate rejects still leaves an
                // initiated event behind.
                TemplateRepositoryEventSource.Log.AddTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                      this.helper.GetListToJsonString(template), this.tenantId.ToString());

                // Template Validation
                if (template.Validate(tenantId))
                {
                    // Everything from the duplicate check to the image insert shares this scope.
                    // Unless Complete is reached, disposing the scope rolls back the template row
                    // and any attachment or image rows already submitted, even though three
                    // separate SubmitChanges calls were made.
                    using (TransactionScope addTransaction = new TransactionScope())
                    {

                        // The context is disposed before the completion log below, while the scope
                        // stays open until the end of its own block.
                        using (TemplateDataContext templateDataContext = new TemplateDataContext(connectionString))
                        {
                            // These handlers log attachment and image failures and handle an
                            // unreachable repository. A TemplateRepositoryNotAccessibleException
                            // thrown by the SqlException handler itself is not seen by the sibling
                            // handler below: it leaves through the outer handlers, and the
                            // uncompleted scope undoes the work.
                            try
                            {
                                // Search Template based on Template name
                                if (this.SearchTemplate(template))
                                {
                                    // Throwing exception if Id already used
                                    throw new DuplicateTemplateException(tenantId);
                                }

                                // Setting template field values for template to be inserted
                                insertTemplate.TemplateName = template.TemplateName;
                                insertTemplate.TemplateDescription = template.TemplateDescription;
                                insertTemplate.EffectiveDate = template.EffectiveDate;
                                insertTemplate.EntityID = template.EntityID;
                                insertTemplate.EntityName = template.EntityName;
                                insertTemplate.EventID = template.EventID;
                                insertTemplate.EventName = template.EventName;
                                // The enum is stored as its integer value; RetrieveTemplate turns
                                // it back into DeliveryMode with Enum.Parse.
                                insertTemplate.DeliveryMode = (int)template.DeliveryMethod;
                                insertTemplate.TemplateBody = template.TemplateBody;
                                insertTemplate.IsActive = template.Active;
                                // New rows always start live, whatever the caller's object says;
                                // only the Active flag is taken from the caller.
                                insertTemplate.IsDeleted = false;
                                // Attribute names are stored as one comma-joined string, e.g.
                                // ["Name","Amount"] becomes "Name,Amount". RetrieveTemplate splits
                                // on the same comma, so a name that itself contains a comma comes
                                // back as two entries.
                                insertTemplate.AttributeList = String.Join(",", template.AttributeList);
                                // The tenant comes from the repository, not from the template
                                // object.
                                insertTemplate.TenantId = tenantId;

                                // AlertEmail rows are stored with an empty subject whatever the
                                // caller supplied. Email and AlertMessage keep the supplied
                                // subject, and any other mode leaves TemplateSubject unset on the
                                // new record.
                                if (template.DeliveryMethod.Equals(DeliveryMode.AlertEmail))
                                {
                                    insertTemplate.TemplateSubject = string.Empty;
                                }
                                else if (template.DeliveryMethod.Equals(DeliveryMode.Email) ||
                                    template.DeliveryMethod.Equals(DeliveryMode.AlertMessage))
                                {
                                    insertTemplate.TemplateSubject = template.TemplateSubject;
                                }

                                // Inserting template in database
                                templateDataContext.TemplateRecords.InsertOnSubmit(insertTemplate);

                                // The template row is submitted on its own, before attachments are
                                // considered, so that it exists inside the transaction when it is
                                // read back below to get its Id.
                                templateDataContext.SubmitChanges();

                                // Holds the row read back after the insert; attachment rows take
                                // their TemplateId from it, image rows from insertTemplate, whose
                                // Id the insert filled in.
                                TemplateRecord newTemplate = new TemplateRecord();

                                // Checking for the attachment count in the attachment collection and if it is of a valid delivery mode
                                if (template.TemplateAttachments.Count > 0 && template.TemplateAttachments != null && template.DeliveryMethod.Equals(DeliveryMode.AlertEmail))
                                {
                                    // If an email template has attachments, the corresponding transaction is rolled back because that template is invalid
                                    throw new UnableToAddTemplateAttachmentsException(tenantId);
                                }

                                // Checking email or alert templates for attachments
                                if (template.TemplateAttachments.Count > 0 && template.TemplateAttachments != null)
                                {
                                    // Only Email and AlertMessage templates get attachment rows.
                                    // An AlertEmail template with attachments was already rejected
                                    // just above. The exception raised there is logged by the
                                    // inner handler and leaves the scope uncompleted, so the
                                    // template row inserted above is rolled back.
                                    if (template.DeliveryMethod.Equals(DeliveryMode.Email) ||
                                        template.DeliveryMethod.Equals(DeliveryMode.AlertMessage))
                                    {
                                        // Failures other than
                                        // UnableToAddTemplateAttachmentsException pass straight
                                        // through to the handlers further out.
                                        try
                                        {
                                            // Reads back the row just inserted, matching name,
                                            // tenant and live state. Single throws
                                            // InvalidOperationException if no such row or more
                                            // than one is found.
                                            newTemplate = templateDataContext.TemplateRecords.Single(t => t.TemplateName.Equals(template.TemplateName) && t.TenantId.Equals
                                                (this.tenantId) && t.IsDeleted.Equals(false));

                                            // Logged only once the template row exists to attach
                                            // to.
                                            TemplateRepositoryEventSource.Log.AddTemplateAttachmentsInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                                   this.helper.GetListToJsonString(template), this.tenantId.ToString());

                                            // Rows are collected first so that all attachment rows
                                            // go to the database in one SubmitChanges.
                                            List<AttachmentRecord> allAttachments = new List<AttachmentRecord>();

                                            #region attachmentLoop
                                            // Each attachment becomes its own row with a fresh
                                            // RowId; for two attachments, two rows are queued,
                                            // both pointing at the new template's Id.
                                            foreach (TemplateAttachment newAttachment in template.TemplateAttachments)
                                            {
                                                AttachmentRecord newInsertionAttachment = new AttachmentRecord()
                                                {
                                                    TemplateId = newTemplate.Id,

                                                    AttachmentFileName = newAttachment.AttachmentFileName,

                                                    RowId = Guid.NewGuid(),

                                                    AttachmentExtension = newAttachment.AttachmentExtension,

                                                    AttachmentSize = newAttachment.AttachmentSize,

                                                    AttachmentData = new Binary(newAttachment.AttachmentContent)
                                                };

                                                //Adding new attachment to list
                                                allAttachments.Add(newInsertionAttachment);
                                            }
                                            #endregion

                                            // Addition of template attachments
                                            templateDataContext.AttachmentRecords.InsertAllOnSubmit(allAttachments);

                                            // This is the second submit in the scope. If it fails,
                                            // the template row submitted earlier is undone with
                                            // it, because Complete is then never reached.
                                            templateDataContext.SubmitChanges();

                                            // The count logged is taken from the list of queued
                                            // rows rather than from the input.
                                            TemplateRepositoryEventSource.Log.AddTemplateAttachmentsCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                   this.helper.GetListToJsonString(template), allAttachments.Count.ToString(), this.tenantId.ToString());
                                        }
                                        catch (UnableToAddTemplateAttachmentsException)
                                        {
                                            // Aborts the ambient transaction at once instead of
                                            // waiting for the scope's disposal, then rethrows to
                                            // the logging handler of the inner try.
                                            Transaction.Current.Rollback();
                                            throw;
                                        }
                                    }
                                }

                                #region TemplateImageHandling
                                // Images are accepted only for AlertMessage. For AlertEmail or
                                // Email the exception below reaches the inner handler, which logs
                                // it, and the template and attachment rows already submitted are
                                // rolled back with the scope.
                                if (template.TemplateImages.Count > 0 && template.TemplateImages != null)
                                {
                                    if (template.DeliveryMethod.Equals(DeliveryMode.AlertEmail) ||
                                    template.DeliveryMethod.Equals(DeliveryMode.Email))
                                    {

                                        throw new UnableToAddTemplateImagesException(tenantId);
                                    }
                                }

                                // Checking for alert messages for images
                                if (template.TemplateImages.Count > 0 && template.TemplateImages != null && template.DeliveryMethod.Equals(DeliveryMode.AlertMessage))
                                {

                                    // Mirrors the attachment block: one row is queued per image,
                                    // and all of them are submitted together.
                                    try
                                    {
                                        TemplateRepositoryEventSource.Log.AddTemplateImagesInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                               this.helper.GetListToJsonString(template), this.tenantId.ToString());

                                        List<ImageRecord> allImages = new List<ImageRecord>();
                                        // Each image gets a fresh RowId, and ImageData wraps the
                                        // caller's bytes in a LINQ Binary value.
                                        foreach (TemplateImage newImage in template.TemplateImages)
                                        {
                                            ImageRecord newInsertionImage = new ImageRecord()
                                            {
                                                TemplateId = insertTemplate.Id,
                                                RowId = Guid.NewGuid(),
                                                ImageName = newImage.ImageName,
                                                ImageExtension = newImage.ImageExtension,
                                                ImageSize = newImage.ImageSize,
                                                ImageData = new Binary(newImage.ImageContent)
                                            };

                                            allImages.Add(newInsertionImage);
                                        }

                                        // Addition of template images
                                        templateDataContext.ImageRecords.InsertAllOnSubmit(allImages);

                                        // This is the third and last submit in the scope.
                                        templateDataContext.SubmitChanges();

                                        TemplateRepositoryEventSource.Log.AddTemplateImagesCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                              this.helper.GetListToJsonString(template), allImages.Count.ToString(), this.tenantId.ToString());
                                    }
                                    catch (UnableToAddTemplateImagesException)
                                    {
                                        // Aborts the ambient transaction before the inner handler
                                        // logs and rethrows.
                                        Transaction.Current.Rollback();
                                        throw;
                                    }
                                }
                                #endregion

                                // Marks the scope as successful. The commit itself happens when
                                // the scope's using block ends, after the completion log below.
                                addTransaction.Complete();
                            }
                            catch (System.Data.SqlClient.SqlException ex)
                            {
                                // Checking for the error that will occur if the database is not accessible
                                if (ex.Number == 4060)
                                {
                                    // Throwing exception if the database cannot be accessed
                                    throw new TemplateRepositoryNotAccessibleException(tenantId);
                                }
                                throw;
                            }
                            catch (UnableToAddTemplateAttachmentsException)
                            {
                                // Logs and rethrows; the scope is left without Complete, so the
                                // inserted template row does not survive.
                                TemplateRepositoryEventSource.Log.UnableToAddTemplateAttachmentsExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                               this.helper.GetListToJsonString(template), this.tenantId.ToString());
                                throw;
                            }
                            catch (UnableToAddTemplateImagesException)
                            {
                                // As with attachments, the already submitted rows are undone when
                                // the uncompleted scope is disposed.
                                TemplateRepositoryEventSource.Log.UnableToAddTemplateImagesExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                              this.helper.GetListToJsonString(template), this.tenantId.ToString());
                                throw;
                            }
                            catch (TemplateRepositoryNotAccessibleException)
                            {
                                // Reached when SearchTemplate reports the database as unreachable,
                                // not when the SqlException handler above throws.
                                TemplateRepositoryEventSource.Log.TemplateRepositoryNotAccessibleLog(Thread.CurrentPrincipal.Identity.Name,
                                              this.tenantId.ToString());
                                // Explicit rollback before rethrowing; otherwise the scope's
                                // disposal does the same when the exception leaves it.
                                Transaction.Current.Rollback();
                                throw;
                            }
                        }

                        // Runs after the data context is disposed but while the scope is still
                        // open, so the commit follows this log entry.
                        TemplateRepositoryEventSource.Log.AddTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                         this.helper.GetListToJsonString(template), this.tenantId.ToString());
                    }
                }
            }
            catch (DuplicateTemplateException)
            {
                // Logged after the scope has been disposed. Nothing had been inserted yet, because
                // the duplicate check runs before any row is queued.
                TemplateRepositoryEventSource.Log.DuplicateTemplateExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.helper.GetListToJsonString(template), this.tenantId.ToString());
                throw;
            }
            catch (TemplateRepositoryNotAccessibleException)
            {
                // This and the remaining handlers rethrow with throw;, which keeps the original
                // stack trace, so callers see each exception type unchanged.
                throw;
            }
            catch (UnableToAddTemplateAttachmentsException)
            {
                throw;
            }
            catch (UnableToAddTemplateImagesException)
            {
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
            catch (Exception)
            {
                throw;
            }
            // true is returned on every path that does not throw.
            return true;
        }

        /// <summary>
        /// Method used to delete a particular template in the Template repository.
        /// </summary>
        /// <param name="template">Holds template to be deleted.</param>
        /// <returns></returns>
        public bool DeleteTemplate(Template template)
        {
            // Placeholder, replaced by the tracked row found below. Only flag changes follow;
            // nothing is removed from the database.
            TemplateRecord deleteTemplate = new TemplateRecord();

            List<ImageRecord> deleteImages = new List<ImageRecord>();

            // The outer handlers log a missing template and pass everything else on unchanged.
            try
            {
                TemplateRepositoryEventSource.Log.DeleteTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                       this.helper.GetListToJsonString(template), this.tenantId.ToString());

                // The flag updates on the template, attachment and image rows are submitted
                // together at the end of this scope, so they commit together or not at all.
                using (TransactionScope deleteTransaction = new TransactionScope())
                {

                    // Flag changes are tracked by this context and written by its single
                    // SubmitChanges.
                    using (TemplateDataContext templateDataContext = new TemplateDataContext(connectionString))
                    {
                        try
                        {
                            // Search template based on template id
                            if (!this.SearchTemplate(template))
                            {
                                // Throwing exception if template cannot be found which is to be deleted
                                throw new TemplateNotFoundException(tenantId);
                            }

                            // Retrieval of row corresponding to the template to be deleted
                            deleteTemplate = templateDataContext.TemplateRecords.Single(t => t.TemplateName.Equals
                                (template.TemplateName) && t.TenantId.Equals(this.tenantId));

                            // Soft delete: the row stays, but IsDeleted hides it from the
                            // live-only lookups in RetrieveTemplate and in AddTemplate's
                            // read-back. SearchTemplate still finds it by name, so AddTemplate
                            // treats that name as taken.
                            deleteTemplate.IsDeleted = true;

                            // Also cleared, so the active filter in RetrieveTemplate excludes the
                            // row on its own as well.
                            deleteTemplate.IsActive = false;

                            // Check for empty attachments
                            if (template.TemplateAttachments.Count > 0)
                            {
                                // Attachment rows are flagged only when the caller's template
                                // lists attachments. The length of that list does not limit which
                                // rows are flagged, because every attachment row of the template
                                // is selected.
                                TemplateRepositoryEventSource.Log.DeleteTemplateAttachmentsInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                        this.helper.GetListToJsonString(template), this.tenantId.ToString());
                                try
                                {
                                    // Selects all attachment rows of the template, including ones
                                    // already flagged; setting the flag again on those changes
                                    // nothing.
                                    List<AttachmentRecord> deleteAttachments = templateDataContext.AttachmentRecords.Where(a =>
                                        a.TemplateId.Equals(deleteTemplate.Id)).ToList();

                                    #region attachmentsDeleteLoop
                                    foreach (AttachmentRecord attachment in deleteAttachments)
                                    {
                                        // The attachment table's flag is IsDelete, spelled
                                        // differently from the template's IsDeleted.
                                        attachment.IsDelete = true;
                                    }
                                    #endregion

                                    // The count logged is the size of the caller's list, not the
                                    // number of rows flagged; e.g. one listed attachment with
                                    // three stored rows logs 1.
                                    TemplateRepositoryEventSource.Log.DeleteTemplateAttachmentsCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                           this.helper.GetListToJsonString(template), template.TemplateAttachments.Count.ToString(),
                                           this.tenantId.ToString());
                                }
                                catch (UnableToDeleteTemplateAttachmentsException)
                                {
                                    // Aborts the ambient transaction before the inner handler logs
                                    // and rethrows.
                                    Transaction.Current.Rollback();

                                    throw;
                                }
                            }

                            // Check for empty images
                            if (template.TemplateImages.Count > 0)
                            {
                                // Images follow the same rule as attachments: rows are flagged
                                // only when the caller's template lists images, and then every
                                // image row of the template is flagged.
                                TemplateRepositoryEventSource.Log.DeleteTemplateImagesInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.helper.GetListToJsonString(template), this.tenantId.ToString());

                                try
                                {
                                    deleteImages = templateDataContext.ImageRecords.Where(i => i.TemplateId.Equals
                                        (deleteTemplate.Id)).ToList();

                                    #region ImageDeleteLoop
                                    foreach (ImageRecord image in deleteImages)
                                    {
                                        image.IsDelete = true;
                                    }
                                    #endregion

                                    TemplateRepositoryEventSource.Log.DeleteTemplateImagesCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                      this.helper.GetListToJsonString(template), deleteImages.Count.ToString(), this.tenantId.ToString());
                                }
                                catch (UnableToDeleteTemplateImagesException)
                                {
                                    Transaction.Current.Rollback();

                                    throw;
                                }
                            }
                            // One submit writes the template flags and every attachment and image
                            // flag set above.
                            templateDataContext.SubmitChanges();

                            // Completed before the log call; the commit happens when the scope is
                            // disposed.
                            deleteTransaction.Complete();

                            TemplateRepositoryEventSource.Log.DeleteTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                         this.helper.GetListToJsonString(template), this.tenantId.ToString());
                        }
                        catch (System.Data.SqlClient.SqlException ex)
                        {
                            // Check for the error which will occur if SQL server is not accessible
                            if (ex.Number == 4060)
                            {
                                // Not caught by the sibling handler below. It leaves through the
                                // outer handler, and the uncompleted scope rolls the flags back.
                                throw new TemplateRepositoryNotAccessibleException(tenantId);
                            }
                            throw;
                        }
                        catch (UnableToDeleteTemplateAttachmentsException)
                        {
                            TemplateRepositoryEventSource.Log.UnableToDeleteTemplateAttachmentsExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.helper.GetListToJsonString(template), this.tenantId.ToString());
                            throw;
                        }
                        catch (UnableToDeleteTemplateImagesException)
                        {
                            TemplateRepositoryEventSource.Log.UnableToDeleteTemplateImagesExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.helper.GetListToJsonString(template), this.tenantId.ToString());
                            throw;
                        }
                        catch (TemplateRepositoryNotAccessibleException)
                        {
                            // Reached when SearchTemplate reports the database as unreachable.
                            TemplateRepositoryEventSource.Log.TemplateRepositoryNotAccessibleLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.tenantId.ToString());
                            Transaction.Current.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (TemplateNotFoundException)
            {
                // Logged after the scope is gone. Nothing was changed, because the search runs
                // before any flag is set.
                TemplateRepositoryEventSource.Log.TemplateNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                       this.helper.GetListToJsonString(template), this.tenantId.ToString());
                throw;
            }
            catch (UnableToDeleteTemplateAttachmentsException)
            {
                throw;
            }
            catch (UnableToDeleteTemplateImagesException)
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
            // true is returned on every path that does not throw.
            return true;
        }

        /// <summary>
        /// Method used to update a particular template in the Template repository.
        /// </summary>
        /// <param name="template">Holds template to be updated.</param>
        /// <returns></returns>
        public bool UpdateTemplate(Template template)
        {
            // Replaced by the tracked row found by name; its Id links the attachment and image
            // changes below.
            TemplateRecord updatedTemplate = new TemplateRecord();

            try
            {
                // Logged before validation, so a rejected template still produces an initiated
                // event.
                TemplateRepositoryEventSource.Log.UpdateTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                       this.helper.GetListToJsonString(template), this.tenantId.ToString());

                // Template Validation
                if (template.Validate(tenantId))
                {
                    // Row edits, the attachment replacement and the image replacement are all
                    // written by one SubmitChanges inside this scope.
                    using (TransactionScope updateTransaction = new TransactionScope())
                    {
                        using (TemplateDataContext templateDataContext = new TemplateDataContext(connectionString))
                        {
                            // An UnableToUpdateTemplateException raised below has no handler in
                            // this try. It passes out to the final catch (Exception), skipping
                            // Complete, so nothing is saved.
                            try
                            {

                                // Search template by Template name
                                if (!this.SearchTemplate(template))
                                {
                                    // Throw exception if template with given id is not found
                                    throw new TemplateNotFoundException(tenantId);
                                }

                                // Retrieval of row corresponding to the template to be updated
                                updatedTemplate = templateDataContext.TemplateRecords.Single(t =>
                                    t.TemplateName.Equals(template.TemplateName) && t.TenantId.Equals(this.tenantId));

                                // Setting updated template fields
                                updatedTemplate.TemplateDescription = template.TemplateDescription;
                                // Setting the name again changes nothing, since the row was found
                                // by this same name.
                                updatedTemplate.TemplateName = template.TemplateName;
                                updatedTemplate.EffectiveDate = template.EffectiveDate;
                                updatedTemplate.EntityID = template.EntityID;
                                updatedTemplate.EntityName = template.EntityName;
                                updatedTemplate.EventID = template.EventID;
                                updatedTemplate.EventName = template.EventName;
                                // Set before the attachment and image checks that read this field,
                                // so those checks test the requested delivery mode rather than the
                                // one stored before the update.
                                updatedTemplate.DeliveryMode = (int)template.DeliveryMethod;
                                updatedTemplate.TemplateBody = template.TemplateBody;
                                // The lookup above does not filter on IsDeleted, so updating a
                                // soft-deleted template clears its deleted flag and takes the
                                // caller's Active flag.
                                updatedTemplate.IsDeleted = false;
                                updatedTemplate.IsActive = template.Active;
                                updatedTemplate.TenantId = tenantId;
                                // Same comma-joined format as AddTemplate, e.g. ["A","B"] becomes
                                // "A,B".
                                updatedTemplate.AttributeList = String.Join(",", template.AttributeList.ToArray());

                                // Subject handling matches AddTemplate: the subject is cleared for
                                // AlertEmail and copied for Email and AlertMessage.
                                if (template.DeliveryMethod.Equals(DeliveryMode.AlertEmail))
                                {
                                    updatedTemplate.TemplateSubject = string.Empty;
                                }
                                else if (template.DeliveryMethod.Equals(DeliveryMode.Email) ||
                                    template.DeliveryMethod.Equals(DeliveryMode.AlertMessage))
                                {
                                    updatedTemplate.TemplateSubject = template.TemplateSubject;
                                }

                                // Checking attachments for deletion
                                try
                                {
                                    // Only live attachment rows are considered; rows flagged by
                                    // earlier updates or deletes are ignored.
                                    List<AttachmentRecord> allAttachments = templateDataContext.AttachmentRecords.Where(a =>
                                        a.TemplateId.Equals(updatedTemplate.Id) && a.IsDelete.Equals(false)).ToList();

                                    // Replacement semantics: every live attachment is flagged as
                                    // deleted, and the caller's list is inserted fresh. An update
                                    // whose template carries no attachments therefore leaves the
                                    // template with none.
                                    if (allAttachments != null && allAttachments.Count > 0)
                                    {
                                        // A mode value of 0 combined with existing live
                                        // attachments stops the update with
                                        // UnableToUpdateTemplateException. Because the value was
                                        // just copied from the caller, this depends on the
                                        // requested mode.
                                        if (updatedTemplate.DeliveryMode.Equals(0))
                                        {
                                            // Attachments cannot exist in an E-mail template
                                            throw new UnableToUpdateTemplateException(tenantId);
                                        }
                                        else
                                        {
                                            TemplateRepositoryEventSource.Log.UpdateTemplateAttachmentsInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                                   this.helper.GetListToJsonString(template), this.tenantId.ToString());

                                            foreach (AttachmentRecord attachment in allAttachments)
                                            {
                                                // Marking the existing attachment as deleted
                                                attachment.IsDelete = true;
                                            }
                                        }

                                    }

                                    // Checking attachments for insertion
                                    if (template.TemplateAttachments.Count > 0)
                                    {
                                        // New attachment rows are queued only for Email and
                                        // AlertMessage. For other modes the caller's attachments
                                        // are not stored, while the old rows stay flagged as
                                        // deleted.
                                        if (template.DeliveryMethod.Equals(DeliveryMode.Email) ||
                                            template.DeliveryMethod.Equals(DeliveryMode.AlertMessage))
                                        {
                                            List<AttachmentRecord> updateAttachments = new List<AttachmentRecord>();

                                            #region AttachmentInsertionLoop
                                            // Each incoming attachment gets a new row and a new
                                            // RowId, even if it matches one just flagged; old rows
                                            // are never reused.
                                            foreach (TemplateAttachment newAttachment in template.TemplateAttachments)
                                            {
                                                AttachmentRecord newInsertionAttachment = new AttachmentRecord()
                                                {
                                                    TemplateId = updatedTemplate.Id,

                                                    AttachmentFileName = newAttachment.AttachmentFileName,

                                                    AttachmentExtension = newAttachment.AttachmentExtension,

                                                    RowId = Guid.NewGuid(),

                                                    AttachmentSize = newAttachment.AttachmentSize,

                                                    AttachmentData = new Binary(newAttachment.AttachmentContent)
                                                };

                                                //Adding new attachment to list
                                                updateAttachments.Add(newInsertionAttachment);
                                            }
                                            #endregion

                                            // Addition of template attachments
                                            templateDataContext.AttachmentRecords.InsertAllOnSubmit(updateAttachments);

                                            // Logged once the rows are queued. They reach the
                                            // database only at the SubmitChanges after the image
                                            // block.
                                            TemplateRepositoryEventSource.Log.UpdateTemplateAttachmentsCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                   this.helper.GetListToJsonString(template), this.tenantId.ToString());
                                        }
                                    }
                                }
                                catch (UnableToUpdateTemplateAttachmentsException)
                                {
                                    // Aborts the ambient transaction before the inner handler logs
                                    // and rethrows.
                                    Transaction.Current.Rollback();
                                    throw;
                                }

                                // Checking images for deletion
                                #region ImageUpdationPreprocessing
                                try
                                {
                                    // Applies the same replacement rule as for attachments, this
                                    // time to live image rows.
                                    List<ImageRecord> allImages = templateDataContext.ImageRecords.Where(i =>
                                        i.TemplateId.Equals(updatedTemplate.Id) && i.IsDelete.Equals(false)).ToList();


                                    if (allImages != null && allImages.Count > 0)
                                    {
                                        // Mode values 0 or 1 combined with existing live images
                                        // stop the update. Again, the mode is the one just copied
                                        // from the caller.
                                        if (updatedTemplate.DeliveryMode.Equals(0) || updatedTemplate.DeliveryMode.Equals(1))
                                        {
                                            throw new UnableToUpdateTemplateException(tenantId);
                                        }
                                        else
                                        {
                                            TemplateRepositoryEventSource.Log.UpdateTemplateImagesInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                                  this.helper.GetListToJsonString(template), this.tenantId.ToString());
                                            foreach (ImageRecord image in allImages)
                                            {
                                                // Marking the existing image as deleted
                                                image.IsDelete = true;
                                            }
                                        }
                                    }

                                    // Checking images for insertion
                                    if (template.TemplateImages.Count > 0 && template.DeliveryMethod.Equals(DeliveryMode.AlertMessage))
                                    {
                                        // Images are inserted only for AlertMessage; with any
                                        // other mode the caller's images are not stored.
                                        List<ImageRecord> updateImages = new List<ImageRecord>();

                                        #region ImageInsertionLoop
                                        foreach (TemplateImage newImage in template.TemplateImages)
                                        {
                                            ImageRecord newInsertionImage = new ImageRecord()
                                            {
                                                TemplateId = updatedTemplate.Id,

                                                ImageName = newImage.ImageName,

                                                ImageExtension = newImage.ImageExtension,

                                                RowId = Guid.NewGuid(),

                                                ImageSize = newImage.ImageSize,

                                                ImageData = new Binary(newImage.ImageContent)
                                            };

                                            updateImages.Add(newInsertionImage);
                                        }
                                        #endregion

                                        // Addition of template images
                                        templateDataContext.ImageRecords.InsertAllOnSubmit(updateImages);

                                        // As with attachments, the queued rows are written by the
                                        // single submit below.
                                        TemplateRepositoryEventSource.Log.UpdateTemplateImagesCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                this.helper.GetListToJsonString(template), this.tenantId.ToString());
                                    }
                                }
                                catch (UnableToUpdateTemplateImagesException)
                                {
                                    // Aborts the ambient transaction before the inner handler logs
                                    // and rethrows.
                                    Transaction.Current.Rollback();
                                    throw;
                                }

                                #endregion

                                // Single submit for the whole update. A failure here throws
                                // SqlException into the handler below before Complete is reached.
                                templateDataContext.SubmitChanges();
                            }
                            catch (System.Data.SqlClient.SqlException ex)
                            {

                                // Error 4060 becomes TemplateRepositoryNotAccessibleException.
                                // That exception bypasses the sibling handler below and leaves
                                // through the outer one.
                                if (ex.Number == 4060)
                                {
                                    throw new TemplateRepositoryNotAccessibleException(tenantId);
                                }
                                throw;
                            }
                            catch (UnableToUpdateTemplateAttachmentsException)
                            {
                                TemplateRepositoryEventSource.Log.UnableToUpdateTemplateAttachmentsExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.helper.GetListToJsonString(template), this.tenantId.ToString());
                                throw;
                            }
                            catch (UnableToUpdateTemplateImagesException)
                            {
                                TemplateRepositoryEventSource.Log.UnableToUpdateTemplateImagesExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.helper.GetListToJsonString(template), this.tenantId.ToString());
                                throw;
                            }
                            catch (TemplateRepositoryNotAccessibleException)
                            {
                                // Reached when SearchTemplate reports the database as unreachable.
                                TemplateRepositoryEventSource.Log.TemplateRepositoryNotAccessibleLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.tenantId.ToString());
                                Transaction.Current.Rollback();
                                throw;
                            }
                        }

                        // Called after the data context is disposed; the commit follows when the
                        // scope ends.
                        updateTransaction.Complete();

                        TemplateRepositoryEventSource.Log.UpdateTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                            this.helper.GetListToJsonString(template), this.tenantId.ToString());
                    }
                }
            }
            catch (TemplateNotFoundException)
            {
                // Logged after the scope is gone. Nothing was written, because the search ran
                // first.
                TemplateRepositoryEventSource.Log.TemplateNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                       this.helper.GetListToJsonString(template), this.tenantId.ToString());
                throw;
            }
            catch (UnableToUpdateTemplateAttachmentsException)
            {
                throw;
            }
            catch (UnableToUpdateTemplateImagesException)
            {
                // Replaced with a new exception for the same tenant, so the stack trace the caller
                // sees starts here rather than at the original throw.
                throw new UnableToUpdateTemplateImagesException(tenantId);
            }
            catch (TemplateRepositoryNotAccessibleException)
            {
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
            catch (Exception)
            {
                throw;
            }
            // true is returned on every path that does not throw.
            return true;
        }

        /// <summary>
        /// Method to retrieve a particular template.
        /// </summary>
        /// <param name="eventID">Holds event ID.</param>
        /// <param name="deliveryMode">Holds delivery mode.</param>
        /// <param name="fetchAttachmentContent">Indicates true or false, based on which attachment content will be fetched.</param>
        /// <returns></returns>
        public Template RetrieveTemplate(long eventID, DeliveryMode deliveryMode, bool fetchAttachmentContent)
        {
            // The handlers at the end convert what they catch, so exceptions raised while reading
            // come out as TemplateRepositoryNotAccessibleException or TemplateNotFoundException.
            // Exceptions from the initiated log call go through unchanged.
            try
            {
                TemplateRepositoryEventSource.Log.RetrieveTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                       eventID.ToString(), deliveryMode.ToString(), this.tenantId.ToString());
                // The read-only work is still wrapped in a scope, so that the explicit rollbacks
                // below can abort it when reading fails.
                using (TransactionScope retrieveTransaction = new TransactionScope())
                {
                    try
                    {
                        using (TemplateDataContext templateDataContext = new TemplateDataContext(connectionString))
                        {
                            try
                            {
                                // Filters on event, tenant, delivery mode, active and not deleted.
                                // FirstOrDefault keeps the first match, or null when none exists;
                                // with several qualifying rows, no ordering decides which comes
                                // first. Enum.Parse and Split run on values already read: stored
                                // "A,B" becomes ["A","B"], and an empty string becomes a list
                                // holding one empty entry.
                                Template retrievedTemplate = templateDataContext.TemplateRecords.Where(template => template.EventID.Equals(eventID) 
                                    && template.TenantId.Equals(this.tenantId) && template.DeliveryMode.Equals(deliveryMode) && template.IsActive.Equals(true)
                                     && template.IsDeleted.Equals(false)).Select(template => new Template
                                {
                                    TemplateID = template.Id,

                                    TemplateName = template.TemplateName,

                                    TemplateDescription = template.TemplateDescription,

                                    EffectiveDate = template.EffectiveDate,

                                    EntityID = template.EntityID,

                                    EntityName = template.EntityName,

                                    EventID = template.EventID,

                                    EventName = template.EventName,

                                    DeliveryMethod = (DeliveryMode)Enum.Parse(typeof(DeliveryMode), template.DeliveryMode.ToString(), true),

                                    TemplateBody = template.TemplateBody,

                                    Active = template.IsActive,

                                    TemplateSubject = template.TemplateSubject,

                                    AttributeList = (template.AttributeList.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)).ToList()
                                }).FirstOrDefault();

                                // A null result skips this block and goes to the not-found path
                                // after it.
                                if (retrievedTemplate != null)
                                {
                                    try
                                    {
                                        // Looks at the object just built by the projection, before
                                        // any attachment has been added to it.
                                        if (retrievedTemplate.TemplateAttachments.Count > 0 && retrievedTemplate.DeliveryMethod.Equals(DeliveryMode.AlertEmail))
                                        {
                                            // E-mail Templates cannot have attachments
                                            throw new UnableToRetrieveTemplateAttachmentsException(tenantId);
                                        }

                                        // Attachment and image rows are loaded only for Email and
                                        // AlertMessage templates; an AlertEmail template is
                                        // returned without them.
                                        if (retrievedTemplate.DeliveryMethod.Equals(DeliveryMode.Email) ||
                                            retrievedTemplate.DeliveryMethod.Equals(DeliveryMode.AlertMessage))
                                        {
                                            // Only live attachment rows are read; those flagged by
                                            // UpdateTemplate or DeleteTemplate stay hidden.
                                            List<AttachmentRecord> attachmentRecords = templateDataContext.AttachmentRecords.Where
                                                (a => a.TemplateId.Equals(retrievedTemplate.TemplateID) 
                                                && a.IsDelete.Equals(false)).ToList();

                                            if (attachmentRecords.Count > 0)
                                            {
                                                try
                                                {
                                                    TemplateRepositoryEventSource.Log.RetrieveTemplateAttachmentsInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                                           this.helper.GetListToJsonString(retrievedTemplate), this.tenantId.ToString());
                                                    foreach (AttachmentRecord attachmentRecord in attachmentRecords)
                                                    {
                                                        // Metadata is copied for each row; the bytes are
                                                        // fetched below only on request.
                                                        TemplateAttachment newAttachment = new TemplateAttachment()
                                                        {
                                                            TemplateID = attachmentRecord.TemplateId,

                                                            AttachmentID = attachmentRecord.Id,

                                                            AttachmentFileName = attachmentRecord.AttachmentFileName,

                                                            AttachmentExtension = attachmentRecord.AttachmentExtension,

                                                            AttachmentSize = attachmentRecord.AttachmentSize,
                                                        };

                                                        // With fetchAttachmentContent true, each attachment
                                                        // costs a separate GetAttachmentContent call with
                                                        // its own data context, e.g. three attachments mean
                                                        // three extra queries. With false, AttachmentContent
                                                        // stays null and can be fetched later by
                                                        // AttachmentID.
                                                        if (fetchAttachmentContent == true)
                                                        {
                                                            newAttachment.AttachmentContent = this.GetAttachmentContent(attachmentRecord.Id);
                                                        }
                                                        else
                                                        {
                                                            newAttachment.AttachmentContent = null;
                                                        }

                                                        retrievedTemplate.TemplateAttachments.Add(newAttachment);
                                                    }

                                                    TemplateRepositoryEventSource.Log.RetrieveTemplateAttachmentsCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                           this.helper.GetListToJsonString(retrievedTemplate), retrievedTemplate.TemplateAttachments.Count.ToString(),
                                                           this.tenantId.ToString());
                                                }
                                                catch (System.Exception)
                                                {
                                                    // A failure while building the attachment list
                                                    // aborts the ambient transaction. The handlers
                                                    // further out convert it, and the caller receives
                                                    // TemplateNotFoundException.
                                                    Transaction.Current.Rollback();
                                                    throw new TemplateNotFoundException(tenantId);
                                                }
                                            }

                                            // Checking for images in records table
                                            List<ImageRecord> imageRecords = templateDataContext.ImageRecords.Where(i => i.TemplateId.Equals
                                                (retrievedTemplate.TemplateID) && i.IsDelete.Equals(false)).ToList();

                                            // Images are read in the same pass. Unlike
                                            // attachments, each image here carries its bytes,
                                            // taken out of the Binary with ToArray.
                                            if (imageRecords.Count > 0)
                                            {
                                                try
                                                {
                                                    TemplateRepositoryEventSource.Log.RetrieveTemplateImagesInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                                           this.helper.GetListToJsonString(retrievedTemplate), this.tenantId.ToString());

                                                    foreach (ImageRecord imageRecord in imageRecords)
                                                    {
                                                        TemplateImage retrievedImage = new TemplateImage()
                                                        {
                                                            TemplateID = imageRecord.TemplateId,

                                                            ImageID = imageRecord.Id,

                                                            ImageName = imageRecord.ImageName,

                                                            ImageExtension = imageRecord.ImageExtension,

                                                            ImageSize = imageRecord.ImageSize,

                                                            ImageContent = imageRecord.ImageData.ToArray()
                                                        };


                                                        retrievedTemplate.TemplateImages.Add(retrievedImage);
                                                    }

                                                    TemplateRepositoryEventSource.Log.RetireveTemplateImagesCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                          this.helper.GetListToJsonString(retrievedTemplate), retrievedTemplate.TemplateImages.Count.ToString(),
                                                          this.tenantId.ToString());
                                                }
                                                catch (UnableToRetrieveTemplateImagesException)
                                                {
                                                    // Aborts the ambient transaction before the handler
                                                    // below logs and rethrows.
                                                    Transaction.Current.Rollback();
                                                    throw;
                                                }
                                            }
                                        }

                                        // Completed before returning. The return leaves the using
                                        // blocks, disposing the context first and then the scope.
                                        retrieveTransaction.Complete();

                                        TemplateRepositoryEventSource.Log.RetrieveTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                               eventID.ToString(), deliveryMode.ToString(), this.tenantId.ToString());

                                        return retrievedTemplate;
                                    }
                                    catch (UnableToRetrieveTemplateException)
                                    {
                                        TemplateRepositoryEventSource.Log.UnableToRetrieveTemplateExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                               eventID.ToString(), deliveryMode.ToString(), this.tenantId.ToString());
                                        throw;
                                    }
                                    catch (UnableToRetrieveTemplateAttachmentsException)
                                    {
                                        // Logged with the template id, which is known by now
                                        // because the template row was found.
                                        TemplateRepositoryEventSource.Log.UnableToRetrieveTemplateAttachmentsExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                               retrievedTemplate.TemplateID.ToString(), this.tenantId.ToString());
                                        throw;
                                    }
                                    catch (UnableToRetrieveTemplateImagesException)
                                    {
                                        TemplateRepositoryEventSource.Log.UnableToRetrieveTemplateImagesExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                               retrievedTemplate.TemplateID.ToString(), this.tenantId.ToString());
                                        throw;
                                    }
                                    catch (System.Exception)
                                    {
                                        // Anything else thrown in this block is rolled back and
                                        // reported as UnableToRetrieveTemplateException. The outer
                                        // Exception handler then turns that into
                                        // TemplateNotFoundException.
                                        Transaction.Current.Rollback();
                                        throw new UnableToRetrieveTemplateException(this.tenantId);
                                    }
                                }

                                // Reached only when no row matched, since every path through the
                                // block above returns or throws; the log call is given the null
                                // result.
                                TemplateRepositoryEventSource.Log.TemplateNotFoundExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                               this.helper.GetListToJsonString(retrievedTemplate), this.tenantId.ToString());
                                throw new TemplateNotFoundException(this.tenantId);
                            }
                            catch (System.Data.SqlClient.SqlException ex)
                            {
                                // Checking for the error that will occur if the database is not accessible
                                if (ex.Number == 4060 || ex.Number == 53 || ex.Number == 5)
                                {
                                    // Here and in SearchTemplate, three SQL error numbers are
                                    // grouped as an unreachable repository; AddTemplate,
                                    // DeleteTemplate and UpdateTemplate check only 4060.
                                    throw new TemplateRepositoryNotAccessibleException(tenantId);
                                }
                                throw;
                            }
                            catch (TemplateNotFoundException)
                            {
                                // Created again for the same tenant, which drops the original
                                // stack trace.
                                throw new TemplateNotFoundException(this.tenantId);
                            }
                        }
                    }
                    catch (TemplateRepositoryNotAccessibleException)
                    {
                        // Logged and rolled back here, then passed on unchanged to the caller.
                        TemplateRepositoryEventSource.Log.TemplateRepositoryNotAccessibleLog(Thread.CurrentPrincipal.Identity.Name,
                                       this.tenantId.ToString());
                        Transaction.Current.Rollback();

                        throw;
                    }
                    catch (TemplateNotFoundException)
                    {
                        Transaction.Current.Rollback();
                        throw;
                    }
                    catch (Exception)
                    {
                        // Any other failure, including UnableToRetrieveTemplateException, is
                        // reported to the caller as TemplateNotFoundException.
                        Transaction.Current.Rollback();
                        throw new TemplateNotFoundException(this.tenantId);
                    }
                }
            }
            catch (TemplateNotFoundException)
            {
                // A fresh instance once more replaces the one thrown inside.
                throw new TemplateNotFoundException(this.tenantId);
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
        /// Method used to remove a template from the template table.
        /// </summary>
        /// <param name="template">Holds template to be removed.</param>
        public void RemoveTemplate(Template template)
        {
            // Hard delete: the image, attachment and template rows are removed for good, unlike
            // DeleteTemplate, which only sets flags. Every handler rethrows, so a failure leaves
            // the scope uncompleted and its submits are rolled back.
            try
            {
                TemplateRepositoryEventSource.Log.RemoveTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                                      this.helper.GetListToJsonString(template), this.tenantId.ToString());
                // Three separate SubmitChanges calls run inside this scope, so the partial
                // removals commit together only if Complete is reached.
                using (TransactionScope removeTransaction = new TransactionScope())
                {
                    using (TemplateDataContext templateDataContext = new TemplateDataContext(connectionString))
                    {
                        // Matches by name and tenant without a deleted filter, so soft-deleted
                        // templates can be removed too. Single throws InvalidOperationException
                        // when no row, or more than one row, matches.
                        TemplateRecord templateRecord = templateDataContext.TemplateRecords.Single(t => t.TemplateName.Equals
                            (template.TemplateName) && t.TenantId.Equals(this.tenantId));

                        // Checking if there is any images corresponding to the template
                        if (templateRecord.ImageRecords.Count > 0)
                        {
                            // Whether this branch runs depends on the stored rows reached through
                            // templateRecord, as does the attachment branch below.
                            TemplateRepositoryEventSource.Log.RemoveTemplateImagesInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                        this.helper.GetListToJsonString(template), this.tenantId.ToString());
                            try
                            {
                                // Selects every image row of the template, flagged or not, so rows
                                // soft-deleted earlier are removed as well.
                                List<ImageRecord> imageRecords = templateDataContext.ImageRecords.Where(i => i.TemplateId.Equals
                                (templateRecord.Id)).ToList();

                                if (imageRecords != null)
                                {
                                    templateDataContext.ImageRecords.DeleteAllOnSubmit(imageRecords);

                                    // Images are submitted before the attachments and the
                                    // template, so the child rows are gone before the parent row
                                    // is deleted.
                                    templateDataContext.SubmitChanges();
                                }
                                // The count logged is the number of rows selected for removal.
                                TemplateRepositoryEventSource.Log.RemoveTemplateImagesCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                      this.helper.GetListToJsonString(template), imageRecords.Count.ToString(), this.tenantId.ToString());
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }

                        // Check for attachments corresponding to the template
                        if (templateRecord.AttachmentRecords.Count > 0)
                        {
                            // As with images, the stored rows decide: all of the template's
                            // attachment rows are removed, whatever the caller's list holds.
                            try
                            {
                                TemplateRepositoryEventSource.Log.RemoveTemplateAttachmentsInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                                      this.helper.GetListToJsonString(template), this.tenantId.ToString());

                                List<AttachmentRecord> attachmentRecords = templateDataContext.AttachmentRecords.Where(a => a.TemplateId.Equals
                                (templateRecord.Id)).ToList();

                                if(attachmentRecords != null)
                                {
                                    templateDataContext.AttachmentRecords.DeleteAllOnSubmit(attachmentRecords);

                                    templateDataContext.SubmitChanges();
                                }
                                // As with images, the count is the number of stored rows selected
                                // for removal.
                                TemplateRepositoryEventSource.Log.RemoveTemplateAttachmentsCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                      this.helper.GetListToJsonString(template), attachmentRecords.Count.ToString(), this.tenantId.ToString());
                            }
                            catch (Exception)
                            {
                                throw;
                            }
                        }

                        // Retrieving template to delete
                        TemplateRecord templateToDelete = templateDataContext.TemplateRecords.Single(t => t.TemplateName.Equals(template.TemplateName) 
                            && t.TenantId.Equals(this.tenantId));

                        // Deleting the row corresponding to template to be deleted
                        templateDataContext.TemplateRecords.DeleteOnSubmit(templateToDelete);

                        // Final submit, which removes the template row. templateToDelete comes from a
                        // second query, but under the context's object tracking it is the same
                        // instance as templateRecord.
                        templateDataContext.SubmitChanges();
                    }
                    // Completed after the context is disposed. The commit happens on leaving the
                    // scope, after the completion log.
                    removeTransaction.Complete();

                    TemplateRepositoryEventSource.Log.RemoveTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                      this.helper.GetListToJsonString(template), this.tenantId.ToString());
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method used to search for a particular template.
        /// </summary>
        /// <param name="template">Holds template to be searched.</param>
        /// <returns></returns>
        public bool SearchTemplate(Template template)
        {
            // Reports whether any row of this tenant has the template's name, deleted or not.
            // AddTemplate treats true as a duplicate, while DeleteTemplate and UpdateTemplate
            // treat false as not found.
            try
            {
                TemplateRepositoryEventSource.Log.SearchTemplateInitiatedLog(Thread.CurrentPrincipal.Identity.Name,
                                                      this.helper.GetListToJsonString(template), this.tenantId.ToString());
                // Uses a data context of its own, separate from the caller's, while running inside
                // whatever transaction scope the caller has open.
                using (TemplateDataContext templateDataContext = new TemplateDataContext(connectionString))
                {
                    try
                    {
                        // Loads every matching row; two rows with the same name, such as a live
                        // one and a soft-deleted one, still give true.
                        List<TemplateRecord> searchResults = templateDataContext.TemplateRecords.Where(t => t.TemplateName.Equals(template.TemplateName) 
                                                            && t.TenantId.Equals(this.tenantId)).ToList();
                        if (searchResults.Count > 0)
                        {
                            // The same completion event is logged whether or not the name was
                            // found.
                            TemplateRepositoryEventSource.Log.SearchTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                      this.helper.GetListToJsonString(template), this.tenantId.ToString());
                            return true;
                        }
                    }
                    catch (System.Data.SqlClient.SqlException ex)
                    {
                        // Checking for the error that will occur if the database is not accessible
                        if (ex.Number == 4060 || ex.Number == 53 || ex.Number == 5)
                        {
                            // This throw is not matched by the SqlException handler of the outer
                            // try; it leaves through the general handler there.
                            throw new TemplateRepositoryNotAccessibleException(this.tenantId);
                        }
                        throw;
                    }
                }
                TemplateRepositoryEventSource.Log.SearchTemplateCompletedLog(Thread.CurrentPrincipal.Identity.Name,
                                                      this.helper.GetListToJsonString(template), this.tenantId.ToString());
                return false;
            }
            catch (System.Data.SqlClient.SqlException)
            {
                // SqlExceptions that escape the inner try are reported as an unreachable
                // repository, whatever their number.
                throw new TemplateRepositoryNotAccessibleException(this.tenantId);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Method which retrieves attachment for a particular template.
        /// </summary>
        /// <param name="attachmentID">Holds attachment ID.</param>
        /// <returns></returns>
        public byte[] GetAttachmentContent(long attachmentID)
        {
            // Looks up one live attachment by id in a data context of its own. RetrieveTemplate
            // calls this once per attachment when content is requested.
            try
            {
                //Methodology for LINQ to SQL connections
                using (TemplateDataContext templateDataContext = new TemplateDataContext(connectionString))
                {
                    // An id whose row is flagged as deleted is treated the same as an id with no
                    // row.
                    var attachment = templateDataContext.AttachmentRecords.Where(a => a.Id.Equals(attachmentID)
                        && a.IsDelete.Equals(false)).FirstOrDefault();

                    if (attachment != null)
                    {
                        // Returns the stored bytes as an array.
                        return attachment.AttachmentData.ToArray();
                    }
                    if (attachment == null)
                    {
                        // No live row was found: the handler below logs this with the attachment
                        // id and rethrows.
                        throw new UnableToFetchAttachmentContentException(this.tenantId);
                    }
                    else
                    {
                        throw new UnableToFetchAttachmentContentException(this.tenantId);
                    }
                }
            }
            catch (UnableToFetchAttachmentContentException)
            {
                TemplateRepositoryEventSource.Log.UnableToFetchAttachmentContentExceptionLog(Thread.CurrentPrincipal.Identity.Name,
                                                      attachmentID.ToString(), this.tenantId.ToString());
                throw;
            }
            catch (Exception)
            {
                throw;
            }
        }

    }
    #endregion
}
