// Stand-in for the Unity engine: RequireComponent attribute (AddComponent adds the named components first)
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
