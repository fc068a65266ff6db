/*
 * Keeps the four board GameObjects and their panel components, and publishes itself through the
 * static Instance that Awake sets. Awake hides every board. ShowBoard logs the request and
 * reactivates one board through Show.
 */
using UnityEngine;
using BunnyBonker;

public class BoardsManager : MonoBehaviour
{
	public GameObject wave;
	public GameObject timeIsUp;
	public GameObject score;
	public GameObject bonk;

	public ScorePanel scorePanel;
	public WavePanel wavePanel;
	public BonkPanel bonkPanel;

	public tk2dUIItem timeIsUpHitZone;

	public static BoardsManager Instance;

	void Awake ()
	{
		Instance = this;

		// Every panel starts hidden; Show below places a panel and makes it active again.
		Hide (wave);
		Hide (timeIsUp);
		Hide (score);	
		Hide (bonk);
	}

	void ShowBoard (BoardType board)
	{
		Debug.Log ("Show Board " + board);

		switch (board) {
		case BoardType.Wave:
			Show (wave, 140);
			break;
		case BoardType.Bonk:
			Show (bonk, 135);
			break;
		case BoardType.TimeIsUp:
			Show (timeIsUp, 120);
			break;
		case BoardType.Score:
			Show (score, 100);
			break;
		}
	}

	void Hide (GameObject go)
	{
		go.SetActive (false);
	}

	/// <summary>
	/// Show resets local x and y to zero and puts the depth in z, so all boards share one spot.
	/// ShowBoard passes 140 for the wave board, 135 for bonk, 120 for time-is-up and 100 for score,
	/// so the boards differ only in z.
	/// </summary>
	void Show (GameObject go, float depth)
	{
		go.SetActive (true);
		Vector3 pos = go.transform.localPosition;
		pos.x = pos.y = 0;
		pos.z = depth;
		go.transform.localPosition = pos;
	}
}
