/*
 * Steps the leaderboard type on whichever of the two managers exist, by -1 for left or +1 for
 * right, using the enum's numeric value.
 */
using UnityEngine;

public class leaderboardSwitchArrow : MonoBehaviour {
  public direction dir = direction.right;
  public enum direction {
    left = -1,
    right = 1
  };
	public void switchLeaderboard () {
    if (LeaderboardsManager.instance != null) {
      int currentIndex = (int)LeaderboardsManager.instance.typeOfLeaderboard;
      LeaderboardsManager.instance.typeOfLeaderboard = (LeaderboardsManager.leaderboardType)(currentIndex+(int)dir);
    }
    // When both managers exist, each is stepped on its own.
    if (NetworkScores.TheInstance != null) {
      int currentIndex = (int)NetworkScores.TheInstance.typeOfLeaderboard;
      NetworkScores.TheInstance.typeOfLeaderboard = (NetworkScores.leaderboardType)(currentIndex+(int)dir);
    }
  }
}
