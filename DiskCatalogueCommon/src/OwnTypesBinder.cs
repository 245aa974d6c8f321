using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>Lets a stored attribute name only the types of one plug-in's own assembly.</summary>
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
			if (type.Assembly != own)
				throw new SerializationException("Type not allowed: " + typeName);
			return type;
		}
	}
}
