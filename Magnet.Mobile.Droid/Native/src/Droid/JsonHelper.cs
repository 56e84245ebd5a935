/*
 * Passes objects and strings straight to Newtonsoft.Json's JsonConvert to turn objects into JSON
 * text and back.
 */
using Newtonsoft.Json;

namespace Magnet.Mobile.Droid
{
    public class JsonHelper : IJsonHelper
    {
        public string SerializeObject(object o) {
            return JsonConvert.SerializeObject(o);
        }

        public T DeserializeObject<T>(string s) {
            return JsonConvert.DeserializeObject<T>(s);
        }        
    }
}
