/*
 * Fills the public fields of a type, found by metadata token, with delegates created by
 * reflection, each bound to a method whose token is computed from that field's own token.
 */
using System;
using System.Windows;
using System.Reflection;

namespace Editor.Application.Runtime
{
	internal class DelegateBinder
	{
		internal delegate void ObjectAction(object o);

		internal static Module module;

		static DelegateBinder()
		{
			module = typeof(DelegateBinder).Assembly.ManifestModule;
		}

		internal static void BindDelegates(int typemdt)
		{
			// Adding 0x2000000, the TypeDef table prefix, turns typemdt from a row number into a
			// full type token.
			Type type = module.ResolveType(0x2000000 + typemdt);
			FieldInfo[] fields = type.GetFields();
			foreach (FieldInfo fieldInfo in fields)
			{
				MethodInfo methodInfo = (MethodInfo)module.ResolveMethod(fieldInfo.MetadataToken + 0x6000000);
				object value = Delegate.CreateDelegate(type, methodInfo);
				fieldInfo.SetValue(null, value);
			}
		}
	}
}
