// Stand-in for the Unity engine: AddComponentMenu attribute (no effect)
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu(string menuName) { }
	}
}
