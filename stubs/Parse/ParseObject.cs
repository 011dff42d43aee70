// Small working replacement for the Parse SDK's ParseObject: a class name and named fields.
using System.Collections.Generic;

namespace Parse
{
	public class ParseObject
	{
		readonly Dictionary<string, object> fields = new Dictionary<string, object> ();

		public ParseObject (string className) { ClassName = className; }

		public string ClassName { get; private set; }

		public object this [string key] { get { return fields[key]; } set { fields[key] = value; } }

		// true cuando la clave existe y guarda un T
		public bool TryGetValue<T> (string key, out T result)
		{
			object value;
			if (fields.TryGetValue (key, out value) && value is T typed) {
				result = typed;
				return true;
			}
			result = default(T);
			return false;
		}
	}
}
