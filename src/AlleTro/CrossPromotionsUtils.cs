/*
 * Reads a promotion field from a Parse object, trying the platform-prefixed key before the plain
 * key; the list variant casts each element to T, logging an error and returning null on a
 * mismatch.
 */
using System;
using System.Collections.Generic;

namespace AlleTro
{
	public class CrossPromotionsUtils
	{
		public static T GetOsParseField<T>(string key, Parse.ParseObject parseObject)
		{
			T unassigned = default(T);
			T value = unassigned;

			parseObject.TryGetValue<T>(OS_PREFIX_KEY + key, out value);
			// A stored default such as 0 or false under the prefixed key also falls back to the
			// plain key.
			if (value == null || value.Equals(unassigned))
			{
				parseObject.TryGetValue<T>(key, out value);
			}

			return value;
		}

		public static List<T> GetOsParseFieldList<T>(string key, Parse.ParseObject parseObject)
		{		
			List<object> result = GetOsParseField<List<object>>(key, parseObject);

			if (result != null)
			{
				// Parse all items
				try
				{
					List<T> resultParsed = new List<T>();
					foreach (object item in result)
					{
						resultParsed.Add((T)item);
					}

					return resultParsed;
				}
				catch (Exception)
				{
					UnityEngine.Debug.LogError("The promotion field list " + key + " is not of the requested type");
				}
			}

			return null;
		}

		/// <summary>
		/// Joined with no separator, so key "url" becomes "androidurl".
		/// </summary>
		public const string OS_PREFIX_KEY = "android";
	}
}
