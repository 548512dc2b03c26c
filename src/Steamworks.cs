/*
 * Wraps the ManagedSteam library for one persistent object. Awake starts Steam once, keeps this
 * object across scenes and subscribes to the callbacks. Update pumps those callbacks, uploads
 * queued scores and requests stats. Leaderboard names are built from a theme and a difficulty. A
 * dictionary maps each name to a slot in three parallel arrays: found handles, names and pending
 * scores. A coroutine looks up every handle, postScore queues scores that Update uploads once a
 * handle is known, and loadScores downloads entries for the GUI leaderboard. Achievements and one
 * cloud save file are also handled here.
 */
using UnityEngine;
using System.Collections;
using ManagedSteam;
using ManagedSteam.Exceptions;
using ManagedSteam.CallbackStructures;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class Steamworks : MonoBehaviour {
	const string cloudSaveFileName = "cloudsave.dat";
	public static Steam SteamInterface { get; private set; }
	/// <summary>
	/// Set in Awake before initialization is tried, so it reports that a Steam-enabled object was
	/// created, not that initialization succeeded.
	/// </summary>
	public static bool shouldUseSteam = false;
	private SteamTypes.UserHasLicenseForAppResult hasLicense;
	
	
	// The app id can be found here when logged in: https://partner.steamgames.com/apps/navigate/
	uint steamAppId = 286660;
	
	private AvoidLeaderboard GUILeaderboard;
	
	/// <summary>
	/// Shared detail array passed with every score upload.
	/// </summary>
	private int[] details = new int[1];
	
	private string status;
	private string leaderboardStatus;
	
	private string currentLeaderboardName;
	private SteamTypes.LeaderboardHandle currentLeaderboardHandle;
	
	/// <summary>
	/// Maps each leaderboard name to its slot in leaderboardCache, leaderboardNames and
	/// scoresToPost, which all have the same length.
	/// </summary>
	private Dictionary<string,int> leaderboardIndex;
	private SteamTypes.LeaderboardHandle[] leaderboardCache;
	private string[] leaderboardNames;
	/// <summary>
	/// Best score still waiting to be uploaded for each slot; 0 means nothing is waiting.
	/// </summary>
	private int[] scoresToPost;
	
	/// <summary>
	/// Allows only one FindLeaderboard request at a time; the find callback clears it.
	/// </summary>
	private bool _alreadyLookingForLeaderboard;
	private bool _statsRequested = false;
	
	private bool _friendsOnly;
	private bool _aroundPlayer;
	
	
	//avoid instantiation as singleton
	public static Steamworks activeInstance = null;
	
	void Awake()
	{
		// Application.Quit does not end this method, so the rest of Awake still runs in this
		// frame.
		if (Steam.RestartAppIfNecessary(steamAppId))
		{
			Application.Quit();
		}
		
		shouldUseSteam = true;
		_statsRequested = false;
		
		// Only the first instance starts Steam; any later instance removes itself in the else
		// branch.
		if(SteamInterface == null)
		{
			bool failed = false;
			
			try
			{
				SteamInterface = Steam.Initialize();
			}
			catch(AlreadyLoadedException e)
			{
				status = "The native dll is already loaded, this should not happen if ReleaseManagedResources is used and Steam.Initialize() is only called once.";
								
				Debug.LogError(status, this);
				Debug.LogError(e.Message, this);
				failed = true;
			}
			catch(SteamInitializeFailedException e)
			{
				status = "Could not initialize the native Steamworks API. This is usually caused by a missing steam_appid.txt file or if the Steam client is not running.";
				
				Debug.LogError(status, this);
				Debug.LogError(e.Message, this);
				failed = true;
			}
			catch(SteamInterfaceInitializeFailedException e)
			{
				status = "Could not initialize the wanted versions of the Steamworks API. Make sure that you have the correct Steamworks SDK version. See the documentation for more info.";
				
				Debug.LogError(status, this);
				Debug.LogError(e.Message, this);
				failed = true;
			}
			catch(System.DllNotFoundException e)
			{
				status = "Could not load a dll file. Make sure that the steam_api.dll/libsteam_api.dylib file is placed at the correct location. See the documentation for more info.";
				
				Debug.LogError(status, this);
				Debug.LogError(e.Message, this);
				failed = true;
			}
			
			// Only these four exception types are caught; any other exception leaves Awake. On
			// failure SteamInterface stays null, and Update, achievements and Cleanup check for
			// that.
			if(failed)
			{
				SteamInterface = null;
			}
			else
			{
				status = "Steamworks initialized and ready to use.";

				// Fills the leaderboard tables and starts the handle lookup coroutine, which needs
				// a working SteamInterface.
				initLeaderboardIndex();
				
				if(SteamInterface.Utils.IsSteamRunningInVR())
				{
					SteamTypes.HmdError hmdError = SteamInterface.Hmd.Init();
					Debug.Log("Result: " + hmdError);
				}

				// Keeps this object alive across scene loads, because SteamInterface is static and
				// is shut down when this object is destroyed.
				DontDestroyOnLoad(this);
				
				//avoid instantiation as singleton
				activeInstance = this;
				
				SteamInterface.ExceptionThrown += new Steam.ExceptionDelegate(ExceptionThrown);

				SteamInterface.Friends.GameOverlayActivated += new CallbackEvent<GameOverlayActivated>(OverlayToggle);

				SteamInterface.Stats.LeaderboardFindResult += new ResultEvent<LeaderboardFindResult>(HandleLeaderboardFindResult);
				SteamInterface.Stats.LeaderboardScoresDownloaded += new ResultEvent<LeaderboardScoresDownloaded>(HandleLeaderboardScoresDownloaded);
				SteamInterface.Friends.PersonaStateChange += new CallbackEvent<PersonaStateChange>( HandlePersonaStateChange );
				SteamInterface.Stats.UserStatsReceived += new CallbackEvent<UserStatsReceived>(HandleUserStatsReceived);
				
				hasLicense = SteamInterface.User.UserHasLicenseForApp(SteamInterface.User.GetSteamID(), SteamInterface.AppID);
			}
		}
		else
		{
			// Removes only this component, not the game object. activeInstance is not this object,
			// so OnDestroy leaves the shared Steam interface running.
			Destroy(this);
		}
		
		Debug.Log(status);
	}
	
	private void HandleUserStatsReceived(UserStatsReceived value)
	{
		//if the stats could not be received, request them again
		if(steamAppId == value.GameID.AsUInt64 && value.Result != SteamTypes.Result.OK)
		{
			// Clearing the flag makes Update call RequestCurrentStats again on the next frame.
			_statsRequested = false;
		}
	}
	
	void initLeaderboardIndex() {
		leaderboardIndex = new Dictionary<string, int>();
		
		int count = 0;
		
		count = initLeaderboardIndex("electronic", count);
		count = initLeaderboardIndex("laserdance", count);
		count = initLeaderboardIndex("synthrock", count);
		count = initLeaderboardIndex("minimal", count);
		
		// Sizes the three parallel arrays to the total slot count. With N difficulty levels and
		// four themes this is 4N.
		leaderboardCache = new SteamTypes.LeaderboardHandle[ count ];
		leaderboardNames = new string[ count ];
		scoresToPost = new int[ count ];
		
		// Builds the reverse map from slot to name that the lookup coroutine uses.
		foreach ( string s in leaderboardIndex.Keys) {
			leaderboardNames[ leaderboardIndex[ s ] ] = s;
		}
		
		// PRECARICO LE CLASSIFICHE
		_alreadyLookingForLeaderboard = false;
		allLeaderboardsFound = false;
		StartCoroutine( findSteamLeaderboards() );
	}
	
	/// <summary>
	/// Adds one name per difficulty level for the theme, in enum order, and returns the next free
	/// slot. The first theme takes slots 0 to N-1, the second N to 2N-1, and so on. Dictionary.Add
	/// throws if a name is already present.
	/// </summary>
	private int initLeaderboardIndex(string theme, int startIndex) {
		string lbName;
		foreach (DifficultyManager.DifficultyLevel currentDiff in System.Enum.GetValues(typeof(DifficultyManager.DifficultyLevel)) )
		{
			lbName = getLeaderboardName(theme, currentDiff, CrossLevelVariables.gameMode.endless);
			leaderboardIndex.Add( lbName , startIndex );
			startIndex++;
		}
		
		return startIndex;
	}
	
	public void setGUILeaderboard(AvoidLeaderboard l) {
		GUILeaderboard = l;
	}
	
	public string getLeaderboardName(string theme, DifficultyManager.DifficultyLevel difficulty, CrossLevelVariables.gameMode mode)
	{
		switch ( mode ) {
		
		case CrossLevelVariables.gameMode.endless:
			// For example, theme "minimal" with a difficulty whose value is 2 gives "minimal_2".
			return string.Format("{0}_{1}",theme,(int)difficulty);
		}
			// Every mode other than endless gets an empty name. postScore ignores it and
			// loadScores shows it as a network error.
			return string.Empty;
	}
		
	private void findSteamLeaderboard(string leaderboardName) {
		// A call made while a request is in flight is dropped; the coroutine tries that name again
		// on its next pass.
		if (!_alreadyLookingForLeaderboard) {
			_alreadyLookingForLeaderboard = true;
			SteamInterface.Stats.FindLeaderboard(leaderboardName);
		}
	}
	
	
	void HandleLeaderboardFindResult(LeaderboardFindResult value, bool ioFailure)
	{
		if(value.LeaderboardFound != 0 && !ioFailure)
		{
			//restituisce la classifica col nome corretto
			string lbName = SteamInterface.Stats.GetLeaderboardName( value.Leaderboard );
			// The name comes back from Steam, so the handle is stored in the slot for that name,
			// not for the name that was last requested.
			if ( leaderboardIndex.ContainsKey( lbName ) ) {
				leaderboardCache[ leaderboardIndex[ lbName ] ] = value.Leaderboard;
			}
			
			// Covers the case where loadScores asked for this board before its handle was cached;
			// the download starts as soon as the handle is found.
			if ( currentLeaderboardName == lbName )
			{
				currentLeaderboardHandle = value.Leaderboard;
				//carico la classifica da venire visualizzata
				loadSteamScores( currentLeaderboardHandle, _friendsOnly, _aroundPlayer);
			}
		}
		else
		{
			Debug.LogError("Failed to find leaderboard");
		}
		
		// Cleared on success and on failure, so the next lookup can go ahead.
		_alreadyLookingForLeaderboard = false;
	}
	
	void HandlePersonaStateChange( PersonaStateChange value )
	{
		//con questo metodo se qualcuno appare in classifica e non ha il profilo nella cache, lo scarica ad un certo punto
		if (GUILeaderboard != null)
			GUILeaderboard.updateName( SteamInterface.Friends.GetFriendPersonaName( value.SteamID ) , value.SteamID.AsUInt64 );
	}
	
	void HandleLeaderboardScoresDownloaded(LeaderboardScoresDownloaded value, bool ioFailure)
	{
		if(ioFailure)
		{
			leaderboardStatus = "Could not download scores";
			//network error visualize on the leaderboard
			if (GUILeaderboard != null)
				GUILeaderboard.showNetworkError();
		}
		else
		{
			// Results for any other handle come from an earlier request that has since been
			// replaced, so they are ignored.
			if (currentLeaderboardHandle.AsUInt64 == value.Leaderboard.AsUInt64)
			{
				//resetto scorrimento della classifica
				if (GUILeaderboard != null)
					GUILeaderboard.beginShowingRows();
				
				for(int i = 0; i < value.EntryCount; i++)
				{
					SteamTypes.LeaderboardEntry entry;
					int[] details = new int[1];
											
					SteamInterface.Stats.GetDownloadedLeaderboardEntry(value.Entries, i, out entry, details);
					
					string name = "...";
					
					SteamTypes.SteamID id = entry.User;
				
					//standard cache, no stats, no avatar
					if(!SteamInterface.Friends.RequestUserInformation(id, true))
					{
						// RequestUserInformation returns false when the persona is already cached,
						// so the name can be read now. Otherwise the row shows "..." until
						// HandlePersonaStateChange passes in the real name.
						name = SteamInterface.Friends.GetFriendPersonaName(id);
					}					
					
					leaderboardStatus += string.Format("\n[{2}] {0}: {1}", name, entry.Score, entry.Rank );
					
					//showRow
					if (GUILeaderboard != null)
						GUILeaderboard.showRow(i, name, id.AsUInt64, entry.Score, entry.Rank, SteamInterface.User.GetSteamID().Equals(id) );
				}
			}
			else
			{
				Debug.Log("Receiving old data");
			}
		}
	}
	
	private void OverlayToggle(GameOverlayActivated value)
	{
		if(value.Active)
		{
			//it is called when Steam overlay appear
			//also disclaimer auto pause
			
			if (MovePlayer.TheInstance!=null)
				MovePlayer.TheInstance.IsPaused = true;
		}
		else
		{
			
		}
	}

	private void ExceptionThrown(System.Exception e)
	{
		Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
	}

	void Update()
	{
		// SteamInterface will be null if initialization failed so always check it.
		if(SteamInterface != null)
		{
			// We must always call this at the start of every frame so that the events you have registered for are posted.
			SteamInterface.Update();
			// Runs right after the callback pump, so handles found in this frame's callbacks can
			// be used for uploads straight away.
			postSteamScores();
			
			if (!_statsRequested)
			{
				// Keeps asking on every frame until Steam accepts the request.
				_statsRequested = SteamInterface.Stats.RequestCurrentStats();
			}
		}
	}

	public bool unlockAchievement(string achievementId)
	{
		if(SteamInterface == null) return false;
		
		// The achievement is only uploaded when it was set without error; a failed set returns
		// false without storing.
		if (SteamInterface.Stats.SetAchievement(achievementId))
		{
			return SteamInterface.Stats.StoreStats(); // This must be called to upload the achievement to Steam.
		}
		
		return false;
	}
	
	public bool lockAchievement(string achievementId)
	{
		if(SteamInterface == null) return false;
		
		if (SteamInterface.Stats.ClearAchievement(achievementId))
		{
			return SteamInterface.Stats.StoreStats(); // This must be called to upload the achievement to Steam.
		}
		
		return false;		
	}
	
	public void postScore(int score, string theme, DifficultyManager.DifficultyLevel difficulty, CrossLevelVariables.gameMode mode)
	{
		string lbName = getLeaderboardName(theme, difficulty, mode);
		// Keeps only the best pending score per board. For example, pending 120 and a new score of
		// 90 leaves 120 waiting.
		if ( !string.IsNullOrEmpty(lbName) && leaderboardIndex.ContainsKey (lbName) )
			scoresToPost[ leaderboardIndex [ lbName ] ] = Mathf.Max ( scoresToPost[ leaderboardIndex [ lbName ] ] , score );
	}
	
	public void loadScores(string theme, DifficultyManager.DifficultyLevel difficulty, CrossLevelVariables.gameMode mode, bool friendsOnly, bool aroundPlayer)
	{
		if (GUILeaderboard != null)
			GUILeaderboard.showLoadingScores();
		
		string lbName = getLeaderboardName(theme, difficulty, mode);
		
		// Goes on with an empty name when the mode has no leaderboard, and the private overload
		// turns that into the error display.
		loadScores( lbName, friendsOnly, aroundPlayer );
	}
	
	private void loadScores(string leaderboardName, bool friendsOnly, bool aroundPlayer)
	{
		_friendsOnly = friendsOnly;
		_aroundPlayer = aroundPlayer;
		// Stored so that HandleLeaderboardFindResult can start the download later if the handle
		// has not been found yet.
		currentLeaderboardName = leaderboardName;
		
		if ( string.IsNullOrEmpty( currentLeaderboardName ) )
		{
			currentLeaderboardHandle = new SteamTypes.LeaderboardHandle(0);
			//network error visualize on the leaderboard
			if (GUILeaderboard != null)
				GUILeaderboard.showNetworkError();
		}
		else if ( leaderboardIndex.ContainsKey( currentLeaderboardName ) ) {
			int leaderboardPosition = leaderboardIndex[ currentLeaderboardName ];
			
			// A zero handle means the lookup coroutine has not found this board yet. The find
			// callback loads it later, because currentLeaderboardName already names it.
			if (leaderboardCache[ leaderboardPosition ].AsUInt64 > 0) {
				currentLeaderboardHandle = leaderboardCache[ leaderboardIndex[ currentLeaderboardName ] ];
				//carico la classifica da venire visualizzata
				loadSteamScores( currentLeaderboardHandle, friendsOnly, aroundPlayer);
			}
			else {
				Debug.Log("Requested leaderboard not found yet");
			}
		}
		else
		{
			currentLeaderboardHandle = new SteamTypes.LeaderboardHandle(0);
			//network error visualize on the leaderboard
			if (GUILeaderboard != null)
				GUILeaderboard.showNetworkError();
		}
	}
	
	private bool isCurrentLeaderboard(string leaderboardName) {
		return (leaderboardName == currentLeaderboardName);
	}
	
	private bool isCurrentLeaderboardHandleValid() {
		return ( currentLeaderboardHandle.AsUInt64 != 0 );
	}
	
	private void loadSteamScores(SteamTypes.LeaderboardHandle lbhandle,bool friendsOnly,bool aroundPlayer)
	{
		if (friendsOnly) {
			//visualizza i miei amici, 20 elementi
			SteamInterface.Stats.DownloadLeaderboardEntries(lbhandle,SteamTypes.LeaderboardDataRequest.Friends,0, 20);
		}
		else
		{
			if ( aroundPlayer )
			{
				//visualizza 10 giocatori + me medesimo
				SteamInterface.Stats.DownloadLeaderboardEntries(lbhandle,SteamTypes.LeaderboardDataRequest.GlobalAroundUser,-9, 10);
			}
			else
			{
				//visualizzo la classifica globale, 20 elementi
				SteamInterface.Stats.DownloadLeaderboardEntries(lbhandle,SteamTypes.LeaderboardDataRequest.Global,0, 20);
			}
		}
	}
	
	private void postSteamScore(SteamTypes.LeaderboardHandle lbhandle, int score)
	{
		// KeepBest makes Steam keep the higher of the stored score and this one.
		SteamInterface.Stats.UploadLeaderboardScore(lbhandle, SteamTypes.LeaderboardUploadScoreMethod.KeepBest,score,details);
	}
	
	
	//this method precaches the leaderboard every 0.02 seconds, till when all of them are precached
	//I call this method only the first time
	private bool allLeaderboardsFound = false;
	private bool _tmpFound;
	private int _index;
	/// <summary>
	/// Each pass requests every slot that still has no handle, waiting 0.02 s after each request.
	/// The loop ends only after a pass finds every handle set.
	/// </summary>
	private IEnumerator findSteamLeaderboards() {
		allLeaderboardsFound = false;
		while (!allLeaderboardsFound) {
			_tmpFound = true;
			for (_index=0; _index<leaderboardCache.Length; _index++) {
				if (leaderboardCache[ _index ].AsUInt64 <= 0) {
					_tmpFound = false;
					findSteamLeaderboard( leaderboardNames[ _index ] );
					yield return new WaitForSeconds(0.02f);
				}
			}
			
			// True only when no slot was missing during the whole pass.
			allLeaderboardsFound = _tmpFound;
		}
	}
	
	private int _scorindx;
	private void postSteamScores()
	{
		for (_scorindx=0; _scorindx<leaderboardCache.Length; _scorindx++) {
			// Waits until both a positive score is queued and the handle is known. Scores of zero
			// or less are never uploaded.
			if (scoresToPost[_scorindx] >0 && leaderboardCache[ _scorindx ].AsUInt64 >0 ) {
				postSteamScore( leaderboardCache[ _scorindx ], scoresToPost[ _scorindx ] );
				// Clearing the slot makes each queued score upload only once.
				scoresToPost[ _scorindx ] = 0;
			}
		}
	}
	
	void OnDestroy()
	{
		// Only the instance that set up Steam shuts it down.
		if (activeInstance == this) { //security check
			
			activeInstance = null;
			Cleanup();
		}
    }
	
	void OnApplicationQuit()
	{
		// Cleanup can run from here and from OnDestroy; the second call does nothing because
		// SteamInterface is already null.
		Cleanup();
	}
	
	private void Cleanup()
	{
		if(SteamInterface != null)
		{
			if(Application.isEditor)
			{
				SteamInterface.ReleaseManagedResources(); // See the note in the method's documentation.
			}
			else
			{
				SteamInterface.Shutdown(); // This doesn't need to be called since it shuts down anyway when the app does.
			}
			
			SteamInterface = null;
		}
	}

	public string readFromCloud()
	{
		// Needs a working SteamInterface. A missing or empty file returns an empty string.
		ICloud cloud = SteamInterface.Cloud;
		if (!cloud.Exists(cloudSaveFileName))
			return string.Empty;
		
		var bufferSize = cloud.GetSize (cloudSaveFileName);
		if (bufferSize <= 0)
			return string.Empty;
		
		// The unmanaged buffer is freed below after the read.
		var buffer = Marshal.AllocHGlobal (bufferSize);
		int bytesRead = cloud.Read (cloudSaveFileName, buffer, bufferSize);
		
		string data = string.Empty;
		
		// A short read returns an empty string; otherwise the bytes are read as ANSI text of
		// exactly the file size.
		if (bytesRead == bufferSize) {
			data = Marshal.PtrToStringAnsi (buffer, bufferSize);
		}
		
		Marshal.FreeHGlobal (buffer);
		
		return data;
	}

	public bool saveToCloud(string data)
	{
		bool saved = false;
		
		// ASCII encoding turns any character outside ASCII into '?', so such text does not come
		// back unchanged from readFromCloud.
		byte[] bytes = System.Text.Encoding.ASCII.GetBytes (data);
		// Pinned so the garbage collector cannot move the array while the native write uses its
		// address; the finally block always releases the pin.
		GCHandle handle = GCHandle.Alloc (bytes, GCHandleType.Pinned);
		try {
			System.IntPtr buffer = Marshal.UnsafeAddrOfPinnedArrayElement (bytes, 0);
			saved = SteamInterface.Cloud.Write (cloudSaveFileName, buffer, bytes.Length);
		} finally {
			handle.Free ();
		}
		
		return saved;
	}
}
