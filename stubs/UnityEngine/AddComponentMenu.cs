// Stand-in for the Unity engine: AddComponentMenu attribute (no effect)
using System;

namespace UnityEngine {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class AddComponentMenu : Attribute {
		public string componentMenu;
		public int componentOrder;
		public AddComponentMenu(string menuName) { componentMenu = menuName; }
		public AddComponentMenu(string menuName, int order) { componentMenu = menuName; componentOrder = order; }
	}
}
