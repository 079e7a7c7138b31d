/*
 * Ids that the subscription manager passes to an exception in place of a tenant that can't be used;
 * InvalidTenant is 0, the tenant whose resource rows are the defaults.
 */
namespace Obrobex.Quarilia.Core.NotificationEngine
{
    public enum ErrorIds
    {
        InvalidTenant
    }
}
