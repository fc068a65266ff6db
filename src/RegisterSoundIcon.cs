/// <summary>
/// Hands the sprite to SoundManager once, in Start, after every Awake has run.
/// </summary>
public class RegisterSoundIcon : UnityEngine.MonoBehaviour {

    public tk2dBaseSprite sprite;
	
	// Use this for initialization
	void Start () {
        SoundManager.RegisterSoundIcon(sprite);
	}
}
