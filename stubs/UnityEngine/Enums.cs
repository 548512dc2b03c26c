// Stand-in for the Unity engine: small enums
namespace UnityEngine {
	public enum Space { World = 0, Self = 1 }
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
	public enum RuntimePlatform {
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, XBOX360 = 10, PS3 = 9, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15,
		MetroPlayerX86 = 18, MetroPlayerX64 = 19, MetroPlayerARM = 20, WP8Player = 21, BB10Player = 22, TizenPlayer = 23,
		PSP2 = 24, PS4 = 25, PSMPlayer = 26, XboxOne = 27, SamsungTVPlayer = 28
	}
	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, Unknown, Hungarian = 18
	}
	public enum DeviceType { Unknown = 0, Handheld = 1, Console = 2, Desktop = 3 }
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }
	public enum FFTWindow { Rectangular = 0, Triangle = 1, Hamming = 2, Hanning = 3, Blackman = 4, BlackmanHarris = 5 }
	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12, RGBA4444 = 13 }
}
