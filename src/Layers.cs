/// <summary>
/// Layer numbers the run's scripts compare against: the obstacle, the player, the hole wall, the
/// ghost block and the shield collider.
/// </summary>
public enum Layers
{
	Obstacle = 8,
	Player = 9,
	Wall = 12,
	GhostBlock = 13,
	Shield = 18,
}
