/*
 * Search filter for events. An EventId of 0 matches every event of the tenant.
 */
namespace Obrobex.Quarilia.Core.EventManager
{
    public class EventSearchParameters
    {
        public long EventId { get; set; }
        public long TenantId { get; set; }
    }
}
