/*
 * Holds the connection settings (username, password, host, port and database instance identifier)
 * as plain settable properties.
 */
namespace Modelo.API.Bradatro.CalteTorAPI
{
    public class ConfigsCalteTorAPI
    {
        public string Username { get; set; }
        public string Password { get; set; }
        public string Host { get; set; }
        public int Port { get; set; }
        public string DbInstanceIdentifier { get; set; }

        public ConfigsCalteTorAPI() { }
    }
}
