/// <summary>
/// Layer numbers the run's scripts compare against (the same numbers the sibling scripts write as
/// literals: 8 obstacle, 9 player, 12 hole wall, 18 shield collider).
/// </summary>
public enum Layers
{
	Explosion = 8,
	Player = 9,
	Wall = 12,
	GhostBlock = 13,
	Self = 18,
}
