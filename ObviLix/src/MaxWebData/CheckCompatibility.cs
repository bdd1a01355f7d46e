/*
 * Message contracts for the CheckCompatibility operation: the request wraps one xmlManifest
 * string, and the reply carries an int result and an xmlResult string inside a
 * CheckCompatibilityResponse wrapper. ImportResults is the empty data contract that
 * DatabaseTemplateImport returns.
 */
using System.Runtime.Serialization;
using System.ServiceModel;

namespace ObviLix.MaxWebData
{
    [MessageContract(WrapperName = "CheckCompatibility", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CheckCompatibilityRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string xmlManifest;
    }

    [MessageContract(WrapperName = "CheckCompatibilityResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public class CheckCompatibilityResponse
    {
        /// <summary>
        /// Order places the int result before xmlResult in the reply body.
        /// </summary>
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public int CheckCompatibilityResult;

        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string xmlResult;
    }

    /// <summary>
    /// Result of DatabaseTemplateImport; no call of this library reads it.
    /// </summary>
    [DataContract(Namespace = "http://schemas.datacontract.org/2004/07/")]
    public class ImportResults
    {
    }
}
