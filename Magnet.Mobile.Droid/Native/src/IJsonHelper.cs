using System;

namespace Magnet.Mobile
{
	/// <summary>
	/// Custom interface for Json serializer and deserializer.
	/// </summary>
    public interface IJsonHelper
    {
		/// <summary>
		/// Serialize the specified object.
		/// </summary>
		/// <returns>The serialize.</returns>
		/// <param name="o">O.</param>
		string SerializeObject(Object o);

		/// <summary>
		/// Deserialize the specified string.
		/// </summary>
		/// <returns>The deserialize.</returns>
		/// <param name="s">S.</param>
		/// <typeparam name="T">The 1st type parameter.</typeparam>
		T DeserializeObject<T>(string s);
    }
}
