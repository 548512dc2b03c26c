/// <summary>
/// Saved state of one story level of a theme and difficulty.
/// </summary>
public class levelData {
	public bool unlocked;
	public int stars;
	public int score;

	public levelData (bool unlocked, int stars, int score) {
		this.unlocked = unlocked;
		this.stars = stars;
		this.score = score;
	}
}
