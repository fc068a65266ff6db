/*
 * Inspector-edited component describing one payload type. It holds hit points, removal and
 * explosion effects and sounds, throw and drop behaviour, what it swaps to or spawns, and scoring
 * and texture settings. On Awake it registers with PayloadTemplates under its GameObject name, the
 * same name WaveDefenition stores in a wave's payload and hat lists.
 */
using UnityEngine;
using BunnyBonker;

public class PayloadDefinition : MonoBehaviour
{
	public StatEnum statType;

	public int hitPoints = 1;

	public FxNames fx_removed = FxNames.SmokePuff;

	public bool isAnimated;

	public AnimNames anim;

	public PayloadDefinition swapPayload_OnThrow;

	public PayloadDefinition swapPayload_OnDrop;

	public int minDrop = 1;

	public int maxDrop = 1;

	public PayloadDefinition[] spawnPayload_OnRemove;

	public SpawnableEntity spawnEntity_OnRemove;

	public bool canBeTouch = true;

	public bool explodeOnTouch;

	public bool explodeOnImpact;

	public bool applyExplosionForce;

	public bool canBeThrown;

	public bool throwOnDrop;

	public bool isRotatingOnThrow = true;

	public ActionAfterThrow actionAfterThrow = ActionAfterThrow.Explode;

	public FxNames fx_explode = FxNames.Boom;

	public SoundNames sound_explode = SoundNames.BombExplode;

	public FxNames fx_explodeGround;

	public SoundNames sound_removed = SoundNames.Blop;

	public bool moveTo_screencenter;

	public int scoreOnExplode;

	public int scoreOnRemove;

	public bool useGround;

	public float startZrotation;

	public Texture texture;

	public int textures = 1;

	private void Awake()
	{
		PayloadTemplates.Instance.AddNew(this);
	}
}
