/*
 * Holds the filters for a heartbeat search (tenant, service id, host, service name and status)
 * together with paging settings in a PagingParameters object. Every field starts at a default:
 * zero ids, a null Host, an empty ServiceName, HeartbeatStatus.None and a new PagingParameters for
 * each instance. ToString turns the whole object, including the nested paging, into JSON.
 */
namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    using Newtonsoft.Json;

    /// <summary>
    /// Class holds heartbeat search information
    /// </summary>
    public class HeartbeatSearchParameter
    {
        /// <summary>
        /// Tenant id
        /// </summary>
        private long tenantID;

        /// <summary>
        /// Service id
        /// </summary>
        private int serviceID;

        /// <summary>
        /// Host
        /// </summary>
        private string host;

        /// <summary>
        /// Service name
        /// </summary>
        private string serviceName = string.Empty;

        /// <summary>
        /// Heartbeat status.
        /// </summary>
        private HeartbeatStatus status;

        /// <summary>
        /// Paging parameters
        /// </summary>
        private PagingParameters pagingParameters = new PagingParameters();

        /// <summary>
        /// Gets and sets the tenantid
        /// </summary>
        public long TenantID
        {
            get
            {
                return tenantID;
            }
            set
            {
                tenantID = value;
            }
        }

        /// <summary>
        ///  Sets and Returns the service id
        /// </summary>
        public int ServiceID
        {
            get
            {
                return serviceID;
            }
            set
            {
                serviceID = value;
            }
        }

        /// <summary>
        /// Sets and returns host
        /// </summary>
        public string Host
        {
            get
            {
                return host;
            }
            set
            {
                host = value;
            }
        }

        /// <summary>
        /// Sets and returns service name
        /// </summary>
        public string ServiceName
        {
            get
            {
                return serviceName;
            }
            set
            {
                serviceName = value;
            }
        }

        /// <summary>
        /// Sets and returns status
        /// </summary>
        public HeartbeatStatus Status
        {
            // Defaults to HeartbeatStatus.None, whose Description is "All". No converter is
            // applied, so ToString writes the enum as its number and None appears as 0.
            get
            {
                return status;
            }
            set
            {
                status = value;
            }
        }

        /// <summary>
        /// Sets and returns paging parameters
        /// </summary>
        public PagingParameters PagingParameters
        {
            get
            {
                // Each instance creates its own PagingParameters, so this is not null unless a
                // caller sets it to null. The setter accepts null, and ToString then writes
                // "PagingParameters":null.
                return pagingParameters;
            }
            set
            {
                pagingParameters = value;
            }
        }

        /// <summary>
        /// Method to overload tostring
        /// </summary>
        /// <returns>Object details in string format</returns>
        public override string ToString()
        {
            // For a new instance the JSON holds TenantID 0, ServiceID 0, Host null, ServiceName
            // "", Status 0, and PagingParameters with PageIndex 0 and RecordCount 0.
            return JsonConvert.SerializeObject(this);
        }
    }
}
