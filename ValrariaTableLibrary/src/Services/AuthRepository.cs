using ObviLix;
using System;
using System.Web;

namespace ValrariaTableLibrary.Services
{
    public class AuthRepository
    {
        const string CacheKey = "Authentication";

        private MaxWebDataClient client = null;

        public MaxWebDataClient setAuthentication(string database, string id, string password)
        {
            MaxWebDataClient resMaxWebDataClient = null;
            try
            {
                client = new MaxWebDataClient(database, id, password);
                resMaxWebDataClient = client;
            }
            catch (Exception e)
            {
                string message = e.Message;
                throw e;
            }

            return resMaxWebDataClient;
        }

        public MaxWebDataClient getAuthentication()
        {
            return client;
        }
    }
}
