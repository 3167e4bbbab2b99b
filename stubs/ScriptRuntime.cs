// Stand-in for the runtime libraries of the engine's JavaScript dialect: Boo.Lang.Runtime and
// UnityScript.Lang. Only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static float UnboxSingle(object value)
		{
			return Convert.ToSingle(value, CultureInfo.InvariantCulture);
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>The dialect's growable, untyped list.</summary>
	public class Array
	{
		readonly List<object> items = new List<object>();

		public Array(params object[] values) { items.AddRange(values); }

		public int length { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set
			{
				while (items.Count <= index) items.Add(null);
				items[index] = value;
			}
		}

		public void Push(object value) { items.Add(value); }

		public System.Array ToBuiltin(Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++) result.SetValue(items[i], i);
			return result;
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value.Trim(), CultureInfo.InvariantCulture);
		}

		public static float parseFloat(string value)
		{
			return float.Parse(value.Trim(), CultureInfo.InvariantCulture);
		}
	}
}
