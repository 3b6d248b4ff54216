/*
 * Declares the service contract whose operations are exposed remotely and implemented by
 * ClockMarkServiceType, plus SyncType, which is marked as a data contract so that it can be
 * serialized.
 */
using System;
using System.ServiceModel;
using System.Security.Permissions;

namespace ClockMarkServer
{
    // Define a service contract.
    [ServiceContract]
    public interface IClockMarkService
    {
        /// <summary>
        /// In the shown implementation this always returns true, so a successful call only shows
        /// that the service is reachable.
        /// </summary>
        [OperationContract]
        bool IsServiceUp();

        [OperationContract]
        bool IsExistingUser(string[] uuid);

        [OperationContract]
        bool IsUserLoginValid(string[] uuid);
        
        [OperationContract]
        bool CreateNewUser(string[] uuid);

        [OperationContract]
        bool DeleteExistingUser(string[] uuid);

        [OperationContract]
        DateTime GetXmlFileTimeStamp(string[] uuid, string xmlFileName);

        [OperationContract]
        string GetXmlFile(string[] uuid, string xmlFileName);

        [OperationContract]
        bool PutXmlFile(string[] uuid, string xmlFileName, string xmlFile);
    }

    [System.Runtime.Serialization.DataContractAttribute()]
    public enum SyncType { 

        KeepOnServer, 
        KeepOnHost, 
        MergeHostAndServer
    }
}
