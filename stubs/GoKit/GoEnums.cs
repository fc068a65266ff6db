// Stand-in for GoKit's enums (GoKit tween library): GoEaseType, GoLoopType, GoUpdateType, GoShakeType.

public enum GoEaseType
{
	Linear,
	QuadIn,
	QuadOut,
	QuadInOut,
	BounceOut
}

// PingPong: each leg (forward, or back) is one iteration, so "there and back" is two iterations.
public enum GoLoopType
{
	RestartFromBeginning,
	PingPong
}

public enum GoUpdateType
{
	Update,
	FixedUpdate
}

public enum GoShakeType
{
	Position
}
