/*
 * Declares the persistence contract for templates; implementations decide all storage behaviour,
 * and this interface holds no logic of its own.
 */
using Obrobex.Quarilia.Core.NotificationEngine.Message;
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public interface ITemplateRepository
    {
        bool AddTemplate(Template template);
        bool DeleteTemplate(Template template);
        bool UpdateTemplate(Template template);
        Template RetrieveTemplate(long eventID, DeliveryMode deliveryMode, bool fetchAttachmentContent);
        /// <summary>
        /// Returns only a bool, so a caller learns whether a match exists, not which stored
        /// template matched.
        /// </summary>
        bool SearchTemplate(Template template);
        void RemoveTemplate(Template template);
    }
}
