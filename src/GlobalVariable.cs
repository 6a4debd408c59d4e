using System.Net.Http;

namespace Downtime_Logs_System
{
    /// <summary>
    /// What the logged-in session shares between screens: filled by login, read by every
    /// dashboard.
    /// </summary>
    public static class GlobalVariable
    {
        public static string branch;
        // Comma-joined module names; the screens test it with Contains.
        public static string accessmodule;
        public static string accessright;
        // Comma-joined departments; each dashboard turns it into department= parameters.
        public static string access_dept;
        public static string userlogin;
        public static string json;
        public static int login_id;
        // Id of the record whose row was clicked last.
        public static int dt_id;
        public static main main;
        public static flour_packing fp;
        public static bran_packing bp;
        public static mill mill;
        public static rwb_cwb rwb_cwb;
        public static silo silo;
        private static HttpClient client;

        /// <summary>
        /// One client for the whole program; relative paths resolve against the service
        /// address in Properties.Resources.URI.
        /// </summary>
        public static HttpClient httpclient()
        {
            if (client == null)
            {
                client = new HttpClient();
                client.BaseAddress = new System.Uri(Properties.Resources.URI);
            }
            return client;
        }
    }
}
