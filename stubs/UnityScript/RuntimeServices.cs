// Stands in for Boo.Lang.Runtime.RuntimeServices, the UnityScript runtime helpers the compiled scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value))
				return value;
			return toType == typeof(UnityScript.Lang.Array) ? new UnityScript.Lang.Array(value) : Convert.ChangeType(value, toType);
		}
	}
}
