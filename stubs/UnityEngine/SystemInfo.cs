// Stand-in for the Unity engine: SystemInfo (a plain simulated machine; handheld on the mobile platforms)
namespace UnityEngine {
	public sealed class SystemInfo {
		public static DeviceType deviceType { get { return Application.isMobilePlatform ? DeviceType.Handheld : DeviceType.Desktop; } }
		public static string deviceModel { get { return Application.isMobilePlatform ? "Simulated Handheld" : "Simulated PC"; } }
		public static string deviceUniqueIdentifier { get { return "00000000000000000000000000000000"; } }
		public static string operatingSystem { get { return Application.platform.ToString(); } }
		public static string graphicsDeviceName { get { return "Simulated Graphics Device"; } }
	}
}
