/*
 * Converts objects to and from JSON through Newtonsoft.Json with its default settings.
 */
using Magnet.Mobile.Services;
using Newtonsoft.Json;

namespace Magnet.Mobile.Droid
{
	public class JsonHelper: IJsonHelper
	{
		public string SerializeObject(object o)
		{
			return JsonConvert.SerializeObject(o);
		}

		public T DeserializeObject<T>(string s)
		{
			return JsonConvert.DeserializeObject<T>(s);
		}
	}
}
