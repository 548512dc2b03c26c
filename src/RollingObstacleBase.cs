/// <summary>
/// An obstacle with a direction (mirrored patterns invert it) and a span of the row it may travel.
/// </summary>
public abstract class RollingObstacleBase : ObstacleBase
{
	public abstract void invertDirection();

	/// <summary>
	/// left and right are the outermost columns (x) it may reach, width the run of equal tiles it
	/// covers.
	/// </summary>
	public abstract void setBoundaries(float left, float right, int width);
}
