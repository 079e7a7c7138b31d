/*
 * Represents a heartbeat keyed by tenant rather than by service id: it carries the tenant id,
 * service name, host and timestamp but no status. ToString serializes the public properties to
 * JSON with Json.NET defaults. Validate is the check callers run on the values, because the
 * setters accept anything.
 */
namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Class holds heartbeat information like tenant, service name, host name and time stamp.
    /// </summary>
    public class ServiceHeartbeats
    {
        /// <summary>
        /// Sets and returns TenantID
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
        /// Sets and returns ServiceName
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
        /// Sets and returns Host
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
        /// Sets and returns TimeStamp
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                // A new instance holds the default DateTime, 0001-01-01 00:00:00, until this is
                // set.
                return timeStamp;
            }

            set
            {
                timeStamp = value;
            }
        }

        /// <summary>
        /// Method to overload to string.
        /// </summary>
        /// <returns>Object details in string format</returns>
        public override string ToString()
        {
            // With every property left at its default, the JSON contains TenantID 0, a null
            // ServiceName and Host, and the minimum DateTime as TimeStamp.
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Validates service heartbeat object
        /// </summary>
        /// <returns>true or false</returns>
        public bool Validate()
        {
            // Only a negative tenant id fails here: -1 returns false, while 0 and 1
            // (HeartbeatConstants.TENANTID) pass.
            if (this.TenantID < 0)
            {
                return false;
            }

            // The name and the host must each contain a character that is not whitespace. A null,
            // "" or "   " value returns false before the timestamp is looked at.
            if (string.IsNullOrWhiteSpace(this.ServiceName))
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(this.Host))
            {
                return false;
            }

            if (this.TimeStamp <= DateTime.MinValue)
            {
                return false;
            }

            if (this.TimeStamp > DateTime.MaxValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Tenant id
        /// </summary>
        private long tenantID;
        
        /// <summary>
        /// Service name
        /// </summary>
        private string serviceName;

        /// <summary>
        /// Host
        /// </summary>
        private string host;

        /// <summary>
        /// Time stamp
        /// </summary>
        private DateTime timeStamp;
    }
}
