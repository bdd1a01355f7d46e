/*
 * Exposes the ServiceUser app setting as a field on each instance.
 */
using System.Configuration;

namespace PortalAPI.Services
{
    public partial class NoteReadService
    {
        /// <summary>
        /// Read when each instance is constructed; null if the key is absent.
        /// </summary>
        public string serviceUser = ConfigurationManager.AppSettings["ServiceUser"];
    }
}
