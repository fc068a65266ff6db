// Stand-in for TweenDescr (LeanTween): the state of one running tween, as LeanTweenPaths reads it.

public class TweenDescr
{
	// The Spline to follow. The game's Spline class lives in src/, which this library cannot see, so the field is
	// dynamic: it holds that Spline and LeanTweenPaths reads its members by name at run time.
	public dynamic spline;
	// Seconds the tween has run.
	public float passed;
	// Seconds the whole tween takes.
	public float time;
}
