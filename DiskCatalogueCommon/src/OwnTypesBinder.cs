using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Lets a stored attribute name only the types of one plug-in's own assembly, and the plain
	/// types and collections of the framework's core library that they hold (as the DVD view's binder).
	/// </summary>
	public sealed class OwnTypesBinder : SerializationBinder
	{
		private Assembly own;

		public OwnTypesBinder(Assembly own)
		{
			this.own = own;
		}

		public override Type BindToType(string assemblyName, string typeName)
		{
			Type type = Type.GetType(typeName + ", " + assemblyName, true);
			if (type.Assembly != own && !(type.Assembly == typeof(object).Assembly && (type.IsPrimitive || type.IsEnum
				|| type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) || type.Namespace == "System.Collections")))
				throw new SerializationException("Type not allowed: " + typeName);
			return type;
		}
	}
}
