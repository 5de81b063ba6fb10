// Stand-in for the runtime helpers that scripts converted from the engine's older script language call
// (Boo.Lang.Runtime.RuntimeServices, UnityScript.Lang.Extensions). Only the members the scripts call.
using System;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		/// <summary>The language's + on text: joins both sides as text.</summary>
		public static string op_Addition(object lhs, object rhs) => string.Concat(lhs, rhs);

		/// <summary>The language's ==: numbers compare by value, anything else by Equals.</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			return IsNumber(lhs) && IsNumber(rhs) ? Convert.ToDouble(lhs) == Convert.ToDouble(rhs) : Equals(lhs, rhs);
		}

		static bool IsNumber(object value) => value is int || value is long || value is float || value is double;
	}
}

namespace UnityScript.Lang
{
	public static class Extensions
	{
		public static int get_length(Array array) => array.Length;
	}
}
