/*
 * AuthRepository keeps one MaxWebDataClient per instance: setAuthentication builds it from a
 * database, id and password and stores it, and getAuthentication returns the stored client, which
 * is null until set.
 */
using ObviLix;
using System;

namespace ValrariaTableLibrary.Services
{
    public class AuthRepository
    {
        const string CacheKey = "Authentication";

        private MaxWebDataClient client = null;

        public MaxWebDataClient setAuthentication(string database, string id, string password)
        {
            try
            {
                client = new MaxWebDataClient(database, id, password);
            }
            catch (Exception e)
            {
                throw e;
            }

            return client;
        }

        public MaxWebDataClient getAuthentication()
        {
            return client;
        }
    }
}
