/*
 * Holds the fields of an error reply as plain strings. Every property name starts with an
 * underscore, and none are set by the constructor.
 */
namespace Modelo.API.Santander
{
    public class ErrorResponseSantanderAPI
    {
        public string _errorCode { get; set; }

        public string _message { get; set; }

        public string _details { get; set; }

        public string _timestamp { get; set; }

        public string _traceId { get; set; }

        public string _errors { get; set; }

        public ErrorResponseSantanderAPI()
        {

        }
    }
}
