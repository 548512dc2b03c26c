// Stand-in for Steam: the value types and enums of the Steam API.
namespace ManagedSteam
{
	public static class SteamTypes
	{
		public struct SteamID
		{
			private ulong id;
			public SteamID(ulong id) { this.id = id; }
			public ulong AsUInt64 { get { return id; } }
		}

		public struct GameID
		{
			private ulong id;
			public GameID(ulong id) { this.id = id; }
			public ulong AsUInt64 { get { return id; } }
		}

		public struct LeaderboardHandle
		{
			private ulong handle;
			public LeaderboardHandle(ulong handle) { this.handle = handle; }
			public ulong AsUInt64 { get { return handle; } }
		}

		// The rows of one download, read with Stats.GetDownloadedLeaderboardEntry.
		public struct LeaderboardEntries
		{
			private ulong handle;
			public LeaderboardEntries(ulong handle) { this.handle = handle; }
			public ulong AsUInt64 { get { return handle; } }
		}

		public struct LeaderboardEntry
		{
			public SteamID User;
			public int Rank;
			public int Score;
			internal int[] Details;
		}

		public enum Result { OK = 1, Fail = 2 }

		public enum HmdError { None = 0, HmdNotFound = 108 }

		public enum UserHasLicenseForAppResult { HasLicense = 0, DoesNotHaveLicense = 1, NoAuth = 2 }

		public enum LeaderboardDataRequest { Global = 0, GlobalAroundUser = 1, Friends = 2 }

		public enum LeaderboardUploadScoreMethod { KeepBest = 1, ForceUpdate = 2 }
	}
}
