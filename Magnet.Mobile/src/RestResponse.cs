/*
 * Describes a REST call and its result: RestRequest carries the resource, the HTTP method and
 * named parameters, and RestResponse<T> pairs a status with typed data.
 */
using System.Collections.Generic;

namespace Magnet.Mobile
{
    public class RestRequest
    {
        private Dictionary<string, object> _parameters = null;
        public Dictionary<string, object> Parameters
        {
            get
            {
                return _parameters;
            }
        }
        public string Resource { get; set; }

        public HttpMethod HttpMethod { get; set; }
        public RestRequest(string resource, HttpMethod httpMethod)
        {
            _parameters = new Dictionary<string, object>();
            this.Resource = resource;
            this.HttpMethod = httpMethod;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException for a name already added and
        /// ArgumentNullException for a null name, so each parameter name can be added only once.
        /// </summary>
        public void AddParameter(string name, object value)
        {
            _parameters.Add(name, value);
        }
    }

    public class RestResponse<T>
    {
        public RestResponseStatus ResponseStatus { get; set; }
        public T Data { get; set; }
    }
}
