/*
 * Carries one heartbeat report: a service's id and name, the host it runs on, a timestamp and an
 * integer status. ToString writes the public properties to JSON with Json.NET's default settings,
 * and Deserialize reads that same shape back into a new object, so the two round-trip the values.
 * Validate is a separate check that callers run before using the data, because the setters accept
 * any value.
 */
namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    using System;
    using Newtonsoft.Json;

    /// <summary>
    /// Class holds heartbeat information like service name, host name and time stamp.
    /// </summary>
    public class Heartbeat
    {
        /// <summary>
        /// Sets and returns ServiceID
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
                return timeStamp;
            }

            set
            {
                timeStamp = value;
            }
        }

        /// <summary>
        /// Sets and returns Status
        /// </summary>
        public int Status
        {
            // Status is a plain int whose field default is 1, the numeric value of
            // HeartbeatStatus.Stopped. Any integer is accepted, and Validate does not look at it.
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
        /// Method to overload to string
        /// </summary>
        /// <returns>Object details in string format</returns>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }

        /// <summary>
        /// Deserialize
        /// </summary>
        /// <returns>Heartbeat object</returns>
        public Heartbeat Deserialize(string json)
        {
            // Deserialize neither reads nor changes the instance it is called on. It returns a new
            // Heartbeat filled through the public setters, and any property missing from the JSON
            // keeps its default, such as Status 1.
            return JsonConvert.DeserializeObject<Heartbeat>(json);
        }

        /// <summary>
        /// Validate Heartbeat object
        /// </summary>
        /// <returns>true or false</returns>
        public bool Validate()
        {
            // A null, empty or whitespace-only ServiceName or Host makes this return false, so a
            // ServiceName of "  " fails. ServiceID is not checked, so a ServiceID of 0 passes.
            if (string.IsNullOrWhiteSpace(this.ServiceName))
            {
                return false;
            }
  
            if (string.IsNullOrWhiteSpace(this.Host))
            {
                return false;
            }
  
            if (this.TimeStamp < DateTime.MinValue)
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
        /// Service id
        /// </summary>
        private int serviceID;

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

        /// <summary>
        /// Service status
        /// </summary>
        private int status = 1;
    }
}
