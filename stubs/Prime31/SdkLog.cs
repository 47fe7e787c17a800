// Stand-in helper for the SDK stand-ins: writes the parameters of an event, or the meta data of a call, on one
// line of their log as {key=value, key=[a,b]}.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

internal static class SdkLog
{
	internal static string Params<T>(Dictionary<string, T> parameters)
	{
		if (parameters == null)
			return "{}";
		return "{" + string.Join(", ", parameters.Select(p => p.Key + "=" + Value(p.Value))) + "}";
	}

	static object Value(object value)
	{
		IEnumerable list = value as IEnumerable;
		return list == null || value is string ? value : "[" + string.Join(",", list.Cast<object>()) + "]";
	}
}
