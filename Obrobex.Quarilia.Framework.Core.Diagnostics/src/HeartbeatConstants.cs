namespace Obrobex.Quarilia.Framework.Core.Diagnostics
{
    /// <summary>
    /// Constants for the heartbeat components
    /// </summary>
    public class HeartbeatConstants
    {
        /// <summary>
        /// Mock TenantID used for heartbeats
        /// </summary>
        public const long TENANTID = 1;
          
        /// <summary>
        /// Config time for heartbeat monitoring.
        /// </summary>
        public const string CONFIGTIME = "HeartbeatConfigTimeInterval";
        /// <summary>
        /// Config time for heartbeat monitoring
        /// </summary>
        public const string CONFIGTIMESECTIONKEY = "HeartbeatTimeInterval";
        /// <summary>
        /// Connection string for heartbeats collection.
        /// </summary>
        public const string HEARTBEATCONNECTIONSTRING = "HeartbeatConnectionString";
        /// <summary>
        /// The heartbeat section key
        /// </summary>
        public const string HEARTBEATSECTIONKEY = "Heartbeat";
        /// <summary>
        /// Connection string for messagedb
        /// </summary>
        public const string HEARTBEATDUMMYCONNECTIONSTRING = "HeartbeatDummyConnectionString";
      
        /// <summary>
        /// The general heartbeat exception.
        /// </summary>
        public const string HEARTBEATEXCEPTION = "HeartbeatException";
        /// <summary>
        /// The sql cannot be connected
        /// </summary>
        public const string SQLREPOSITORYNOTACCESSIBLEEXCEPTION = "SqlRepositoryNotAccessibleException";
        /// <summary>
        /// The heartbeat invalid
        /// </summary>
        public const string INVALIDHEARTBEATEXCEPTION = "InvalidHeartbeatException";
        /// <summary>
        /// The add initialized log message.
        /// </summary>
        public const string ADDHEARTBEATINITIALIZED = "AddHeartbeatInitialized";
        /// <summary>
        /// The heartbeat log message constants.
        /// </summary>
        public const string HEARTBEATSERVICEINITIATED = "HeartbeatServiceInitiated";
        /// <summary>
        /// The service monitor initiated
        /// </summary>
        public const string SERVICEMONITORINITIATED = "ServiceMonitorInitiated";
        /// <summary>
        /// The service monitor completed
        /// </summary>
        public const string SERVICEMONITORCOMPLETED = "ServiceMonitorCompleted";
        /// <summary>
        /// The heartbeat service completed
        /// </summary>
        public const string HEARTBEATSERVICECOMPLETED = "HeartbeatServiceCompleted";
        /// <summary>
        /// The format exception occurred
        /// </summary>
        public const string FORMATEXCEPTIONOCCURRED = "FormatExceptionOccurred";
        /// <summary>
        /// The heartbeat update is initiated
        /// </summary>
        public const string UPDATEHEARTBEATINITIALIZED = "UpadateHeartbeatInitialized";
        /// <summary>
        /// The heartbeat is updated
        /// </summary>
        public const string UPDATEHEARTBEATCOMPLETED = "UpdateHeartbeatCompleted";
        /// <summary>
        /// The heartbeat remove is initiated
        /// </summary>
        public const string REMOVEHEARTBEATINITIALIZED = "RemoveHeartbeatInitialized";
        /// <summary>
        /// The heartbeat is removed
        /// </summary>
        public const string REMOVEHEARTBEATCOMPLETED = "RemoveHeartbeatCompleted";
        /// <summary>
        /// The add completed log message
        /// </summary>
        public const string ADDHEARTBEATCOMPLETED = "AddHeartbeatCompleted";
        /// <summary>
        /// The fetch heartbeats is initiated
        /// </summary>
        public const string GETHEARTBEATSINITIALIZED = "GetHeartbeatsInitialized";
        /// <summary>
        /// The heartbeats are fetched
        /// </summary>
        public const string GETHEARTBEATSCOMPLETED = "GetHeartbeatsCompleted";
        /// <summary>
        /// The invalid heartbeat exception occurred
        /// </summary>
        public const string INVALIDHEARTBEATEXCEPTIONOCCURRED = "InvalidHeartbeatExceptionOccurred";
        /// <summary>
        /// The sql repository not accessible occurred
        /// </summary>

        public const string SQLREPOSITORYNOTACCESSIBLEEXCEPTIONOCCURRED = "SqlRepositoryNotAccessibleExceptionOccurred";
        /// <summary>
        /// The hostname fetch is initiated
        /// </summary>
        public const string GETHOSTNAMEINITIALIZED = "GetHostNameInitialized";
        /// <summary>
        /// The hostname is fetch is completed.
        /// </summary>
        public const string GETHOSTNAMECOMPLETED = "GetHostNameCompleted";
        /// <summary>
        /// The service name fetch is initiated
        /// </summary>
        public const string GETSERVICENAMEINITIALIZED = "GetServiceNameInitialized";
        /// <summary>
        /// The service name fetch is completed.
        /// </summary>
        public const string GETSERVICENAMECOMPLETED = "GetServiceNameCompleted";

        /// <summary>
        /// The heartbeat service bus connection key
        /// </summary>
        public const string HEARTBEATSERVICEBUSCONNECTIONKEY = "HeartbeatServiceBusConnectionString";
        /// <summary>
        /// The heartbeat service bus section key
        /// </summary>
        public const string HEARTBEATSERVICEBUSSECTIONKEY = "HeartbeatServiceBus";
        /// <summary>
        /// The heartbeat service bus topic path section key
        /// </summary>
        public const string HEARTBEATSERVICEBUSTOPICPATHSECTIONKEY = "HeartbeatServiceBusTopicPath";
        /// <summary>
        /// The heartbeat service bus topic path key
        /// </summary>
        public const string HEARTBEATSERVICEBUSTOPICPATHKEY = "HeartbeatTopicPath";
        /// <summary>
        /// The heartbeat service bus topic name section key
        /// </summary>
        public const string HEARTBEATSERVICEBUSTOPICNAMESECTIONKEY = "HeartbeatServiceBusTopicName";
        /// <summary>
        /// The heartbeat service bus topic name key
        /// </summary>
        public const string HEARTBEATSERVICEBUSTOPICNAMEKEY = "HeartbeatTopicName";
        /// <summary>
        /// The heartbeat service bus subscription name section key
        /// </summary>
        public const string HEARTBEATSERVICEBUSSUBSCRIPTIONNAMESECTIONKEY = "HeartbeatServiceBusSubscriptionName";
        /// <summary>
        /// The heartbeat service bus subscription name key
        /// </summary>
        public const string HEARTBEATSERVICEBUSSUBSCRIPTIONNAMEKEY = "HeartbeatSubscriptionName";
        /// <summary>
        /// The heartbeat service bus receive topic name section key
        /// </summary>
        public const string HEARTBEATSERVICEBUSRECEIVETOPICNAMESECTIONKEY = "HeartbeatReceiveTopic";
        /// <summary>
        /// The heartbeat service bus receive topic name key
        /// </summary>
        public const string HEARTBEATSERVICEBUSRECEIVETOPICNAMEKEY = "ReceiveTopicName";
    }
}
