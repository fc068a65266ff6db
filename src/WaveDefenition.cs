/*
 * Inspector-edited component that turns one wave's settings into a Wave record. It registers that
 * record with WaveTemplates under the Level derived from levelId. Object references are reduced to
 * their names, including icon textures, the optional challenge payload and the allowed payload,
 * hat and decoration lists, so the stored wave holds only strings and values.
 */
using UnityEngine;
using BunnyBonker;

public class WaveDefenition : MonoBehaviour
{
	public LevelEnum levelId;

	public int number;

	public string waveTitle1 = "Not Defined";

	public string waveTitle2 = "Not Defined";

	public Texture waveIcon1;

	public Texture waveIcon2;

	public string challengeName = "Not Defined";

	public GameObject challengePayload;

	public ChallengeAction challengeAction;

	public float duration = 15f;

	public float speed = 1f;

	public float throwSpeed = 1f;

	public float lookDuration = 1f;

	public int maxEntitiesAlive = 20;

	public float spawningInterval = 2f;

	public int chancesToJump;

	public int chancesToPayload;

	public int chancesToThrow;

	public int chancesToHat;

	public int chancesToDecorate;

	public PayloadDefinition[] allowedPayloads;

	public PayloadDefinition[] allowedHats;

	public Texture[] allowedDecorations;

	public MusicNames music;

	private void Awake()
	{
		Wave wave = new Wave();
		wave.number = this.number;
		wave.music = this.music;
		wave.waveTitle1 = this.waveTitle1;
		wave.waveTitle2 = this.waveTitle2;
		// Both icon textures are read without a null check, so each must be assigned or Awake
		// throws before the wave is registered.
		wave.waveIcon1 = this.waveIcon1.name;
		wave.waveIcon2 = this.waveIcon2.name;
		wave.challengeName = this.challengeName;
		// A missing challenge payload is stored as an empty string, not null.
		if (this.challengePayload != null)
		{
			wave.challengePayload = this.challengePayload.name;
		}
		else
		{
			wave.challengePayload = string.Empty;
		}
		wave.challengeAction = this.challengeAction;
		wave.duration = this.duration;
		wave.speed = this.speed;
		wave.throwSpeed = this.throwSpeed;
		wave.lookDuration = this.lookDuration;
		wave.maxEntitiesAlive = this.maxEntitiesAlive;
		wave.spawningInterval = this.spawningInterval;
		wave.chancesToJump = this.chancesToJump;
		wave.chancesToPayload = this.chancesToPayload;
		wave.chancesToThrow = this.chancesToThrow;
		wave.chancesToHat = this.chancesToHat;
		wave.chancesToDecorate = this.chancesToDecorate;
		// All three arrays must be assigned, even if empty. Names are added in inspector order,
		// and duplicates are kept.
		for (int i = 0; i < this.allowedPayloads.Length; i++)
		{
			PayloadDefinition payloadDefinition = this.allowedPayloads[i];
			wave.allowedPayloads.Add(payloadDefinition.name);
		}
		for (int j = 0; j < this.allowedHats.Length; j++)
		{
			PayloadDefinition hat = this.allowedHats[j];
			wave.allowedHats.Add(hat.name);
		}
		for (int k = 0; k < this.allowedDecorations.Length; k++)
		{
			Texture texture = this.allowedDecorations[k];
			wave.allowedDecorations.Add(texture.name);
		}
		Level level = Level.GetFromEnum(this.levelId);
		Debug.Log(" Level " + level.GetName() + " Wave " + this.number);
		// If a wave with this number is already registered for the level, this one is logged and
		// dropped.
		WaveTemplates.Instance.addNewWave(level, wave);
	}
}
