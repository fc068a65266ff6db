/*
 * A trigger zone that deactivates, explodes or pops a Spawnable entering it when the Spawnable
 * passes the type filter. Every filter entry has to match; All accepts anything, and None rejects
 * the object.
 */
using UnityEngine;

public class SpawnableCatcher : MonoBehaviour {

	public BunnyBonker.CatcherAction action;
	public BunnyBonker.SpawnableType[] filter; // Type of spawnable on wich the catcher will perform

	void OnTriggerEnter(Collider other){

		

		Spawnable s = other.GetComponent<Spawnable> ();
		if (s == null) {
			return;				
		}

		int matchCount = 0;
		foreach (BunnyBonker.SpawnableType f in filter) {
			

			if(f == BunnyBonker.SpawnableType.None){
				return;
			}

			// All counts as a full match at once. A None reached before All rejects the object,
			// and two different entries such as Payload and Bunny pass together only for a type
			// that is both.
			if(f == BunnyBonker.SpawnableType.All){
				matchCount = filter.Length;
				break;
			}
			else if(this.TestFilter(s,f)){
				matchCount++;
			}
		}

		if (matchCount != filter.Length) {
			return;		
		}

		switch (action) {
		case BunnyBonker.CatcherAction.Deactivate:
			s.Deactivate();
			break;
		case BunnyBonker.CatcherAction.Explode:
			// Passes true for onGround.
			s.Explode(true);
			break;
		case BunnyBonker.CatcherAction.Pop:
			s.Pop();
			break;
		}

		return;

	}

	private bool TestFilter(Spawnable spawnable, BunnyBonker.SpawnableType filter){
		switch (filter) {

		case BunnyBonker.SpawnableType.Entity:
			if(spawnable is SpawnableEntity){
				return true;
			}
			break;
		case BunnyBonker.SpawnableType.Payload:
			if(spawnable is PayLoad){
				return true;
			}
			break;
		case BunnyBonker.SpawnableType.Bunny:
			if(spawnable is Bunny){
				return true;
			}
			break;
		case BunnyBonker.SpawnableType.Fx:
			if(spawnable is SpawnableFx){
				return true;
			}
			break;
		}



		return false;

	}
}
