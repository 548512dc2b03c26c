// Stand-in for the Unity engine: SystemInfo (a plain simulated machine; handheld on the mobile platforms)
namespace UnityEngine {
	public sealed class SystemInfo {
		public static DeviceType deviceType { get { return Application.isMobilePlatform ? DeviceType.Handheld : DeviceType.Desktop; } }
		public static string graphicsDeviceName { get { return "Simulated Graphics Device"; } }
	}
}
