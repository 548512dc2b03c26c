// Stand-in for Steam: user stats, achievements and leaderboards, kept in steam_stats.txt under the data path.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using ManagedSteam.CallbackStructures;

namespace ManagedSteam
{
	/// <summary>
	/// Every board the game asks for exists; it holds only the scores posted to it. Handles are given
	/// in the order boards are found (1, 2, ...). The file keeps the stored achievements and the scores:
	/// "achievement	ID" and "score	BOARD	USER	SCORE	DETAILS" lines.
	/// </summary>
	public class Stats
	{
		public event ResultEvent<LeaderboardFindResult> LeaderboardFindResult;
		public event ResultEvent<LeaderboardScoresDownloaded> LeaderboardScoresDownloaded;
		public event CallbackEvent<UserStatsReceived> UserStatsReceived;

		private Steam steam;
		private string path;
		private List<string> boardNames = new List<string>();
		private Dictionary<string, List<SteamTypes.LeaderboardEntry>> boards = new Dictionary<string, List<SteamTypes.LeaderboardEntry>>();
		private List<SteamTypes.LeaderboardEntry[]> downloads = new List<SteamTypes.LeaderboardEntry[]>();
		// Achievements as set in this client, and as last sent by StoreStats.
		private List<string> achievements = new List<string>();
		private List<string> storedAchievements = new List<string>();

		internal Stats(Steam steam)
		{
			this.steam = steam;
			path = Path.Combine(steam.dataPath, "steam_stats.txt");
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] f = line.Split('\t');
				if (f[0] == "achievement")
				{
					storedAchievements.Add(f[1]);
				}
				else if (f[0] == "score")
				{
					SteamTypes.LeaderboardEntry e = new SteamTypes.LeaderboardEntry();
					e.User = new SteamTypes.SteamID(ulong.Parse(f[2]));
					e.Score = int.Parse(f[3]);
					e.Details = f[4].Length == 0 ? new int[0] : f[4].Split(',').Select(int.Parse).ToArray();
					Board(f[1]).Add(e);
				}
			}
			achievements.AddRange(storedAchievements);
		}

		public bool RequestCurrentStats()
		{
			UserStatsReceived received = new UserStatsReceived();
			received.GameID = new SteamTypes.GameID(steam.AppID);
			received.Result = SteamTypes.Result.OK;
			// Always reports OK for the app, whereas Steam can answer with a failed result.
			steam.Post(() => { if (UserStatsReceived != null) UserStatsReceived(received); });
			return true;
		}

		public bool SetAchievement(string id)
		{
			// Any id is accepted and true returned, while Steam returns false for an achievement
			// the app does not define or before the current stats have arrived.
			if (!achievements.Contains(id))
				achievements.Add(id);
			Debug.Log("Steam achievement set: " + id);
			return true;
		}

		public bool ClearAchievement(string id)
		{
			achievements.Remove(id);
			Debug.Log("Steam achievement cleared: " + id);
			return true;
		}

		public bool StoreStats()
		{
			storedAchievements = new List<string>(achievements);
			// No stored-stats callback follows here, unlike Steam, which reports the outcome of
			// StoreStats through one.
			Save();
			Debug.Log("Steam stats stored: " + storedAchievements.Count + " achievement(s) set");
			return true;
		}

		public void FindLeaderboard(string name)
		{
			if (!boardNames.Contains(name))
				boardNames.Add(name);
			LeaderboardFindResult result = new LeaderboardFindResult();
			result.Leaderboard = new SteamTypes.LeaderboardHandle((ulong)(boardNames.IndexOf(name) + 1));
			// A board is always reported found, even one never created, where Steam reports a
			// missing board as not found.
			result.LeaderboardFound = 1;
			steam.Post(() => { if (LeaderboardFindResult != null) LeaderboardFindResult(result, false); });
		}

		public string GetLeaderboardName(SteamTypes.LeaderboardHandle board)
		{
			ulong i = board.AsUInt64;
			return i > 0 && i <= (ulong)boardNames.Count ? boardNames[(int)i - 1] : string.Empty;
		}

		/// <summary>
		/// KeepBest leaves a higher score of this user in place; ForceUpdate replaces it.
		/// </summary>
		public void UploadLeaderboardScore(SteamTypes.LeaderboardHandle board, SteamTypes.LeaderboardUploadScoreMethod method, int score, int[] details)
		{
			string name = GetLeaderboardName(board);
			List<SteamTypes.LeaderboardEntry> entries = Board(name);
			int i = entries.FindIndex(e => e.User.AsUInt64 == steam.userID.AsUInt64);
			if (i < 0 || method == SteamTypes.LeaderboardUploadScoreMethod.ForceUpdate || entries[i].Score < score)
			{
				SteamTypes.LeaderboardEntry entry = new SteamTypes.LeaderboardEntry();
				entry.User = steam.userID;
				entry.Score = score;
				entry.Details = (int[])details.Clone();
				if (i < 0)
					entries.Add(entry);
				else
					entries[i] = entry;
				Save();
			}
			// No upload result is posted here, unlike Steam, which answers every score upload with
			// a callback.
			Debug.Log(string.Format("Steam score uploaded to {0}: {1} ({2}, board has {3})", name, score, method,
				entries.First(e => e.User.AsUInt64 == steam.userID.AsUInt64).Score));
		}

		/// <summary>
		/// Global takes ranks rangeStart..rangeEnd, GlobalAroundUser ranks relative to the user's
		/// (none when the user has no score), Friends the user and friends (nobody else here).
		/// </summary>
		public void DownloadLeaderboardEntries(SteamTypes.LeaderboardHandle board, SteamTypes.LeaderboardDataRequest request, int rangeStart, int rangeEnd)
		{
			SteamTypes.LeaderboardEntry[] ranked = Board(GetLeaderboardName(board)).OrderByDescending(e => e.Score).ToArray();
			int own = Array.FindIndex(ranked, e => e.User.AsUInt64 == steam.userID.AsUInt64) + 1;
			List<SteamTypes.LeaderboardEntry> rows = new List<SteamTypes.LeaderboardEntry>();
			for (int i = 0; i < ranked.Length; i++)
			{
				int rank = i + 1;
				ranked[i].Rank = rank;
				bool wanted;
				if (request == SteamTypes.LeaderboardDataRequest.Friends)
					wanted = rank == own;
				else if (request == SteamTypes.LeaderboardDataRequest.GlobalAroundUser)
					wanted = own > 0 && rank >= own + rangeStart && rank <= own + rangeEnd;
				else
					wanted = rank >= rangeStart && rank <= rangeEnd;
				if (wanted)
					rows.Add(ranked[i]);
			}
			downloads.Add(rows.ToArray());

			LeaderboardScoresDownloaded result = new LeaderboardScoresDownloaded();
			result.Leaderboard = board;
			result.Entries = new SteamTypes.LeaderboardEntries((ulong)downloads.Count);
			result.EntryCount = rows.Count;
			steam.Post(() => { if (LeaderboardScoresDownloaded != null) LeaderboardScoresDownloaded(result, false); });
		}

		public bool GetDownloadedLeaderboardEntry(SteamTypes.LeaderboardEntries entries, int index, out SteamTypes.LeaderboardEntry entry, int[] details)
		{
			entry = new SteamTypes.LeaderboardEntry();
			ulong d = entries.AsUInt64;
			if (d == 0 || d > (ulong)downloads.Count || index < 0 || index >= downloads[(int)d - 1].Length)
				return false;
			entry = downloads[(int)d - 1][index];
			Array.Copy(entry.Details, details, Math.Min(entry.Details.Length, details.Length));
			return true;
		}

		private List<SteamTypes.LeaderboardEntry> Board(string name)
		{
			if (!boards.ContainsKey(name))
				boards[name] = new List<SteamTypes.LeaderboardEntry>();
			return boards[name];
		}

		private void Save()
		{
			List<string> lines = new List<string>();
			foreach (string id in storedAchievements)
				lines.Add("achievement\t" + id);
			foreach (KeyValuePair<string, List<SteamTypes.LeaderboardEntry>> board in boards)
				foreach (SteamTypes.LeaderboardEntry e in board.Value)
					lines.Add(string.Join("\t", "score", board.Key, e.User.AsUInt64, e.Score, string.Join(",", e.Details)));
			Directory.CreateDirectory(steam.dataPath);
			File.WriteAllLines(path, lines);
		}
	}
}
