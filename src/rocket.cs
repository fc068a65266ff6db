using BunnyBonker;
using GarsaLio;
using UnityEngine;

/// <summary>
/// A tappable rocket whose state decides whether a tap empties it, drops its rider or removes it.
/// </summary>
public class Rocket : FsmEntity
{
    public GameObject hookEntity; // parent for the bunny to be hooked to
    public tk2dUIItem zoneHit_Load;
    public tk2dUIItem zoneHit_Rocket;
    public GameObject scalingNode; // this object is scaled to reduce the with of the rocket
    public GameObject rocketBody; // body of the rocket with window
    public GameObject belt;
    public GameObject beltOpen;
    internal Vector3 startPos;
    internal Vector3 targetPos;
    internal float animDuration;
    internal float scale;

    public Rocket()
    {
    }

    /// <summary>
    /// States are registered once at creation; Activate depends on RocketFull already existing.
    /// </summary>
    private void Awake()
    {
        AddState(AIStatesTypes.RocketFull, new AIState_RocketFull(this));
        AddState(AIStatesTypes.RocketEmpty, new AIState_RocketEmpty(this));
        AddState(AIStatesTypes.RocketAntiGravity, new AIState_RocketAntiGravity(this));
    }

    private void OnEnable()
    {
        if (zoneHit_Load != null)
        {
            zoneHit_Load.OnDown += OnLoadHit;
        }
        if (zoneHit_Rocket != null)
        {
            zoneHit_Rocket.OnDown += OnRocketHit;
        }
    }

    private void OnDisable()
    {
        if (zoneHit_Load != null)
        {
            zoneHit_Load.OnDown -= OnLoadHit;
        }
        if (zoneHit_Rocket != null)
        {
            zoneHit_Rocket.OnDown -= OnRocketHit;
        }
    }

    private void OnLoadHit()
    {
        OnRocketHit();
    }

    private void OnRocketHit()
    {
        // Taps before any state is set are ignored.
        if (GetCurrentState() == null)
        {
            return;
        }

        if (GetCurrentState().id == AIStatesTypes.RocketFull)
        {
            ChangeState(AIStatesTypes.RocketEmpty);
        }
        else if (GetCurrentState().id == AIStatesTypes.RocketAntiGravity)
        {
            // In anti-gravity, a tap on an empty rocket removes it, while a tap on a loaded one
            // only frees the rider.
            if (hookEntity.transform.childCount < 1) // if it does not have a bunny
            {
                Remove(50);
            }
            else
            {
                DropPassengers();
            }
        }
        else
        {
            Remove(50);
        }
    }

    protected override void Activate()
    {
        base.Activate();
        ChangeState(AIStatesTypes.RocketFull);
    }

    /// <summary>
    /// Explode the rocket, playing a special fx
    /// </summary>
    internal void Explode()
    {
        // Riders are freed before deactivation so they are not pooled along with the rocket.
        DropPassengers();
        // Specific effect when explode on ground
        Spawner.SpawnFx(GameStatic.GetSceneRoot(), transform.position, FxNames.Boom, transform.localScale.x, 400);
        HelperSound.PlaySound(SoundNames.BombExplode);
        Deactivate();
    }

    internal void DropPassengers()
    {
        if (hookEntity.transform.childCount > 0) // only process if bunny is present
        {
            // make bunny fall
            var bunny = hookEntity.transform.GetChild(0);
            // Reparenting to the scene root detaches the bunny before the rocket moves or is
            // deactivated.
            bunny.parent = GameStatic.GetSceneRoot().transform;
            bunny.gameObject.rigidbody.isKinematic = false;
            HelperPhysic.RandomSoftSpinNoGravity(bunny.gameObject);

            // Make the belt magically open
            belt.SetActive(false);

            // disable the next type of action
            zoneHit_Load.gameObject.SetActive(false);

            var npc = bunny.GetComponent<Bunny>();
            if (PowerUp.currentPowerUp == PowerUpType.AntiGravity)
            {
                npc.ChangeState(AIStatesTypes.AntiGravity);
            }
            else
            {
                npc.ChangeState(AIStatesTypes.Floating);
            }
        }
    }
}
