/*
 * Publishes template-manager trace events through one shared EventSource instance reached through
 * Log. Each method writes a fixed event id and its string arguments. Events 675 to 684 are Error
 * level, for validation and lookup failures. Events 685 to 692 pair an Initiated event at Verbose
 * with a Completed event at Informational, for add, update, delete and retrieve. A listener
 * enabled at Informational therefore sees completions and errors but no initiations. Most events
 * carry user id, template details and tenant id. Message construction and retrieval events carry
 * event id and delivery mode in place of template details.
 */
using System;
using System.Diagnostics.Tracing;

namespace Obrobex.Quarilia.Core.NotificationEngine
{
    /// <summary>
    /// This Name is the provider name that listeners and tracing tools use to enable the source,
    /// and EventSource derives the provider id from it. Changing it changes what a consumer must
    /// subscribe to.
    /// </summary>
    [EventSource(Name = "Template Manager Event Source")]
    public class TemplateManagerEventSource : EventSource
    {
        #region Private Members

        /// <summary>
        /// Created by the static initializer when the class is first used, so every caller of Log
        /// shares one source.
        /// </summary>
        private static readonly TemplateManagerEventSource instance = new TemplateManagerEventSource();

        #endregion Private Members

        #region Public Members

        /// <summary>
        /// Callers log through this property, for example
        /// TemplateManagerEventSource.Log.AddTemplateInitiatedLog(userId, details, tenantId).
        /// </summary>
        public static TemplateManagerEventSource Log
        {
            get
            {
                return instance;
            }
        }

        #region Exception Logs

        /// <summary>
        /// The id in each Event attribute must equal the id passed to WriteEvent. Arguments must be
        /// written in the order the parameters are declared, or the manifest EventSource builds and
        /// the written payload disagree.
        /// </summary>
        [Event(675, Level = EventLevel.Error, Message = "DuplicateTemplateException")]
        public void DuplicateTemplateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(675, userId, templateDetails, tenantId);
        }

        [Event(676, Level = EventLevel.Error, Message = "InvalidDeliveryModeException")]
        public void InvalidDeliveryModeExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(676, userId, templateDetails, tenantId);
        }

        [Event(677, Level = EventLevel.Error, Message = "InvalidEffectiveDateException")]
        public void InvalidEffectiveDateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(677, userId, templateDetails, tenantId);
        }

        /// <summary>
        /// The method name uses "Entity" while the event Message reads "InvalidIdentityException".
        /// Listeners see the Message text and the id 678.
        /// </summary>
        [Event(678, Level = EventLevel.Error, Message = "InvalidIdentityException")]
        public void InvalidEntityExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(678, userId, templateDetails, tenantId);
        }

        [Event(679, Level = EventLevel.Error, Message = "InvalidEventException")]
        public void InvalidEventNameExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(679, userId, templateDetails, tenantId);
        }

        [Event(680, Level = EventLevel.Error, Message = "InvalidTemplateBodyException")]
        public void InvalidTemplateBodyExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(680, userId, templateDetails, tenantId);
        }

        [Event(681, Level = EventLevel.Error, Message = "InvalidTemplateException")]
        public void InvalidTemplateExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(681, userId, templateDetails, tenantId);
        }

        [Event(682, Level = EventLevel.Error, Message = "InvalidTemplateNameException")]
        public void InvalidTemplateNameExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(682, userId, templateDetails, tenantId);
        }

        /// <summary>
        /// Takes four strings, so WriteEvent uses the params object[] overload rather than the
        /// three-string overload the three-argument events use.
        /// </summary>
        [Event(683, Level = EventLevel.Error, Message = "MessageConstructionException")]
        public void MessageConstructionExceptionLog(string userId, string eventId, string deliveryMode, string tenantId)
        {
            WriteEvent(683, userId, eventId, deliveryMode, tenantId);
        }

        /// <summary>
        /// Event 684 ends the Error range. A new event needs an id not already used in this source,
        /// such as one after 692.
        /// </summary>
        [Event(684, Level = EventLevel.Error, Message = "TemplateNotFoundException")]
        public void TemplateNotFoundExceptionLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(684, userId, templateDetails, tenantId);
        }

        #endregion Exception Logs

        #region Other Logs

        /// <summary>
        /// Initiated events are Verbose, so they are written only when a listener enables that
        /// level.
        /// </summary>
        [Event(685, Level = EventLevel.Verbose, Message = "AddTemplateInitiated")]
        public void AddTemplateInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(685, userId, templateDetails, tenantId);
        }

        [Event(686, Level = EventLevel.Informational, Message = "AddTemplateCompleted")]
        public void AddTemplateCompletedLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(686, userId, templateDetails, tenantId);
        }

        [Event(687, Level = EventLevel.Verbose, Message = "UpdateTemplateInitiated")]
        public void UpdateTemplateInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(687, userId, templateDetails, tenantId);
        }

        [Event(688, Level = EventLevel.Informational, Message = "UpdateTemplateCompleted")]
        public void UpdateTemplateCompletedLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(688, userId, templateDetails, tenantId);
        }

        [Event(689, Level = EventLevel.Verbose, Message = "DeleteTemplateInitiated")]
        public void DeleteTemplateInitiatedLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(689, userId, templateDetails, tenantId);
        }

        [Event(690, Level = EventLevel.Informational, Message = "DeleteTemplateCompleted")]
        public void DeleteTemplateCompletedLog(string userId, string templateDetails, string tenantId)
        {
            WriteEvent(690, userId, templateDetails, tenantId);
        }

        /// <summary>
        /// Carries the same event id and delivery mode pair as event 683, so a retrieval's start,
        /// finish and any message construction failure share those values.
        /// </summary>
        [Event(691, Level = EventLevel.Verbose, Message = "RetrieveTemplateInitiated")]
        public void RetrieveTemplateInitiatedLog(string userId, string eventId, string deliveryMode, string tenantId)
        {
            WriteEvent(691, userId, eventId, deliveryMode, tenantId);
        }

        [Event(692, Level = EventLevel.Informational, Message = "RetrieveTemplateCompleted")]
        public void RetrieveTemplateCompletedLog(string userId, string eventId, string deliveryMode, string tenantId)
        {
            WriteEvent(692, userId, eventId, deliveryMode, tenantId);
        }

        #endregion Other Logs

        #region Constructors

        /// <summary>
        /// The static field calls this once. All other shown use reaches the source only through
        /// Log.
        /// </summary>
        public TemplateManagerEventSource() { }

        #endregion Constructors

        #endregion Public Members

    }
}
