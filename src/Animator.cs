/*
 * Base MonoBehaviour for tween animators: Start runs Init only if it has not run yet, and
 * subclasses override the empty hooks.
 */
using UnityEngine;

public class Animator : MonoBehaviour {

	protected bool				initiated;

	public						Animator () {}	
	private void Awake() {}


	private void Start(){ if(!initiated) Init(); }
	
	protected virtual void Init(){ initiated = true; }

	internal virtual void		Reset() { }	

	internal virtual void		Animate () { }

	protected virtual void		OnAnimationComplete(AbstractGoTween tween) {
	}

}
