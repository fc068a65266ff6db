using UnityEngine;

/// <summary>
/// The main menu's logo: ResetPosition puts it back where it rests, PlayAnim drops it in from above
/// with a bounce.
/// </summary>
public class UIBBlogo : MonoBehaviour
{
	private Vector3 startPosition;

	void Awake()
	{
		startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		Go.killAllTweensWithTarget(transform);
		transform.localPosition = startPosition;
	}

	public void PlayAnim()
	{
		float dropHeight = 300f;
		float duration = 1f;
		transform.localPosition = startPosition + new Vector3(0, dropHeight, 0);
		Go.to(transform, duration, new GoTweenConfig().localPosition(startPosition).setEaseType(GoEaseType.BounceOut));
	}
}
