namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    using System.ComponentModel;

    /// <summary>
    /// Enumeration of the heartbeat status.
    /// </summary>
    public enum HeartbeatStatus
    {
        /// <summary>
        /// No status set for the heartbeats.
        /// </summary>
        [Description("All")]
        None = 0,

        /// <summary>
        /// Heartbeat service has just been stopped should be changed to down.
        /// </summary>
        [Description("Stopped")]
        Stopped = 1,

        /// <summary>
        /// Heartbeat service is up and running.
        /// </summary>
        [Description("Running")]
        Running = 2,
    }
}
