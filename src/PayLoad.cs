using BunnyBonker;
using GarsaLio;
using System.Collections;
using UnityEngine;

/// <summary>
/// This is a payload. Payloads can be a bomb, a duck or any other object.
/// </summary>
public class PayLoad : SpawnableEntity
{
    /// <summary>
    /// Set before activation; every scoring, sound and fx path below reads from it, so a payload
    /// used with no template throws on first use.
    /// </summary>
    internal PayloadDefinition template;
    /// <summary>
    /// Shared across all payloads: raised once in ActivatePayload and lowered once in Deactivate,
    /// so the two calls must stay paired one to one.
    /// </summary>
    public static int totalActivePayload = 0;

    /// <summary>
    /// Sprites used if the object is not animated
    /// </summary>
    public GameObject spriteObject;
    /// <summary>
    /// Pivot place for shaking animations
    /// </summary>
    public GameObject shakeRoot;
    /// <summary>
    /// Sprite object used
    /// </summary>
    public tk2dSprite sprite;

    /// <summary>
    /// Sprite ojects used if the object is animated
    /// </summary>
    public GameObject animatedSpriteObject;
    /// <summary>
    /// Animated sprite object used
    /// </summary>
    public tk2dSpriteAnimator animatedSprite;

    /// <summary>
    /// Tap sensor for TAP payloads
    /// </summary>
    public tk2dUIItem tapDetector;

    /// <summary>
    /// Three control points reused for every throw: start, peak and landing, in that order.
    /// </summary>
    private Vector3[] pathPoints;
    private Vector3 rotationTarget;

    private Target target; // if payload is used for multi-kill, target instance will be stored in here
    private bool isThrowing; // check if object is being throw

    private static Color defaultColor = new Color(1, 1, 1, 1);
    /// <summary>
    /// Channels above 1 brighten the sprite past its texture color, which gives the white flash.
    /// </summary>
    private static Color blinkColor = new Color(5, 5, 5, 1);

    private int currentTextureIndex;
    private int currentHits;


    /// <summary>
    /// Arrays are allocated once here so Throw can overwrite the points without allocating per
    /// throw.
    /// </summary>
    public PayLoad()
    {
        rotationTarget = new Vector3(0, 0, 0);
        pathPoints = new Vector3[] { new Vector3(0, 0, 0), new Vector3(0, 0, 0), new Vector3(0, 0, 0) };
    }

    /// <summary>
    /// Subscribing on enable and unsubscribing on disable keeps a pooled payload from stacking
    /// OnTap handlers across reuse.
    /// </summary>
    private void OnEnable()
    {
        if (tapDetector != null)
        {
            tapDetector.OnDown += OnTap;
        }
    }

    private void OnDisable()
    {
        if (tapDetector != null)
        {
            tapDetector.OnDown -= OnTap;
        }
    }

    internal bool IsThrowing()
    {
        return this.isThrowing;
    }

    /// <summary>
    /// Gets object ready for movement
    /// </summary>
    internal void ActivatePayload()
    {
        // Turn off throwing state
        isThrowing = false;

        // Set the current texture index
        currentTextureIndex = 1;
        // Reset on every activation because the payload is pooled and would otherwise keep hits
        // from its last life.
        currentHits = 0;

        // Tell our wave/score system about this payload getting activated
        var waveScore = WaveManager.GetWaveScore();
        // Counted per template name, so payloads that share a name share one tally.
        MyTools.IncrementCount(waveScore.payloadSpawned, template.name);
        
        // Increment the total number of active payloads
        totalActivePayload++;

        // Turn on the renderer we are using
        if (template.isAnimated)
        {
            if (spriteObject != null)
            {
                spriteObject.SetActive(false);
            }
            if (animatedSpriteObject != null)
            {
                animatedSpriteObject.SetActive(true);
                var animName = HelperAnimate.GetAnimationName(template.anim);
                animatedSprite.Play(animName);
            }
        }
        else
        {
            if (spriteObject != null)
            {
                spriteObject.SetActive(true);
            }
            if (animatedSpriteObject != null)
            {
                animatedSpriteObject.SetActive(false);
            }
        }

        // Set use texture
        sprite.SetSprite(GetTextureName());
    }

    /// <summary>
    /// Releases payload back to the world, it either drops naturally or 
    /// or if it is a 'throw' payload, it will it will throw at bonker
    /// </summary>
    /// <param name="chanceToThrow"></param>
    internal void RandomThrowOrDrop(int chanceToThrow)
    {
        if (!template.canBeThrown)
        {
            Drop();
            return;
        }

        var shouldBeThrow = false;
        // Random.Range with ints excludes the top, giving 0 to 99; chanceToThrow 30 throws on 30
        // of 100 values, 0 never throws and 100 or more always throws.
        if (Random.Range(0, 100) < chanceToThrow)
        {
            shouldBeThrow = true;
        }
        if (shouldBeThrow)
        {
            Throw();
        }
        else
        {
            Drop();
        }
    }

    /// <summary>
    /// Gets the texture that shoudl be used. Needed to support variation for duck
    /// with the exact same settings but different colors.
    /// </summary>
    /// <returns></returns>
    internal string GetTextureName()
    {
        // if a texture is being forced, nothing more to do here
        if (!string.IsNullOrEmpty(spriteTextureOverride))
        {
            // An override skips the variant pick, so currentTextureIndex stays at 1 and the
            // explode score is not multiplied.
            return spriteTextureOverride;
        }

        var textureName = template.texture.name;
        // texture are defined as -1 and -2 etc, so remove the trailig number if the sprite has variations
        if (template.textures > 1)
        {
            // Assumes a single trailing digit; with more than 9 variants a name like duck10 would
            // lose only its last digit.
            textureName = textureName.Remove(textureName.Length - 1); // duck1 become duck
            // Upper bound is exclusive for ints, so textures 3 picks 1, 2 or 3.
            int index = Random.Range(1, template.textures+1);
            textureName += index;  // duck2
            // The chosen variant number later multiplies the explode score, so variant 3 scores
            // three times scoreOnExplode.
            currentTextureIndex = index;
        }
        return textureName;
    }

    /// <summary>
    /// Releases the object back to gravity
    /// </summary>
    internal void Drop(bool allowThrow = true)
    {
        // If we have a magnet, skip over bouncing physic
        var powerUp = PowerUp.currentPowerUp;
        // The magnet takes over movement entirely, so neither throw nor physics setup runs.
        if (powerUp == BunnyBonker.PowerUpType.AntiGravity)
        {
            MoveToMagnet();
            return;
        }

        // Ducks don't drop
        if (allowThrow && template.canBeThrown && template.throwOnDrop)
        {
            // Throw can fall back to Drop, and that inner Drop may come back here; this path is
            // only stopped because Throw checks canBeThrown first.
            Throw();
            return;
        }

        // Kill all active tweens
        Go.killAllTweensWithTarget(transform);

        // turn on the physic
        rigidbody.isKinematic = false;
        
        // With no gravity, turn off the physic

        if (LevelTemplates.GetCurrentLevel().useGravity)
        {
            rigidbody.useGravity = true;
        }
        else
        {
            rigidbody.useGravity = false;
        }

        // Determine if pie will collide with pie hanger
        collider.isTrigger = !LevelTemplates.GetCurrentLevel().useCollision;

        // Gravity apply throw, else, no gravity apply a spin and drift
        if (LevelTemplates.GetCurrentLevel().useGravity)
        {
            if (LevelTemplates.GetCurrentLevel().useStrongPhysic)
            {
                // Default throw
                HelperPhysic.ThrowHard(gameObject);
            }
            else
            {
                HelperPhysic.ThrowSoft(gameObject);
            }
        }
        else
        {
            // With no gravity the payload only spins and drifts instead of being thrown.
            HelperPhysic.RandomSpinNoGravity(gameObject);
        }
    }

    /// <summary>
    /// Send payload to target and either explode it or stick to it
    /// </summary>
    internal void Throw()
    {
        // If we have a magnet, skip over bouncing physic
        var powerUp = PowerUp.currentPowerUp;
        if (powerUp == BunnyBonker.PowerUpType.AntiGravity)
        {
            MoveToMagnet();
            return;
        }

        if (!template.canBeThrown)
        {
            Drop();
            return;
        }

        // Set before tweens start so tap handling knows the payload is in flight and skips the
        // explosion force.
        isThrowing = true;

        if (LevelTemplates.GetCurrentLevel().useGravity)
        {
            rigidbody.useGravity = true;
        }
        else
        {
            rigidbody.useGravity = false;
        }
        
        // A trigger collider lets the payload travel along the path without bouncing off other
        // bodies.
        collider.isTrigger = true;

        // Start always at current position
        pathPoints[0] = transform.localPosition;

        // End take currnet bouncer Y and go from there
        pathPoints[2] = ScreenLayout.GetScreenAnchorPosition(Anchor.MiddleCenter, pathPoints[2]);
        // Scatters the landing point around screen center within 350 by 50.
        pathPoints[2] = HelperPosition.RandomPoint2D(pathPoints[2], 350, 50, pathPoints[2]);
        // Fixed depth, applied before converting from global to local space.
        pathPoints[2].z = 300;
        pathPoints[2] = HelperPosition.GlobalVector3ToLocal(pathPoints[2], transform.parent.gameObject, pathPoints[2]);

        // midle point, have the object peak and fall
        pathPoints[1] = Vector3.Lerp(pathPoints[0], pathPoints[2], 0.75f);
        // Peak sits three quarters of the way along and 300 higher, so the arc rises late and
        // drops steeply onto the target.
        pathPoints[1].y += 300;

        if(WaveManager.GetThrowSpeed() == 0)
        {
            Debug.Log("THROW SPEED CANT BE ZERO!!!!!!!!!!!!!!!!!");
        }

        // A throw speed of 1 gives a 2 second flight; all three tweens below share this duration
        // so they end together.
        float throwDuration = WaveManager.GetThrowSpeed() * 2;

        var pathToTarget = new GoSpline(pathPoints);
        var configMove = new GoTweenConfig().positionPath(pathToTarget);
		// Only the move tween reports completion, so impact logic runs once per throw.
		configMove.onCompleteHandler += this.OnThrowAnimationComplete;
		configMove.easeType = GoEaseType.Linear;
        configMove.timeScale = GameStatic.GetTimeScale();
        Go.to(transform, throwDuration, configMove);

        // throw can be scaling
		GoTweenConfig configScale = new GoTweenConfig().scale(1);
        configScale.easeType = GoEaseType.QuadIn;
        configScale.timeScale = GameStatic.GetTimeScale();
        Go.to(transform, throwDuration, configScale);

        // rotate normally
        if (template.isRotatingOnThrow)
        {
            float coinFlip = 0;
            if (Random.value >= 0.5f)
            {
                // Plus or minus 1000 degrees is roughly 2.8 turns in a random direction over the
                // flight.
                coinFlip = -1000;
            }
            else
            {
                coinFlip = 1000;
            }
            rotationTarget.z = transform.localRotation.eulerAngles.z + coinFlip;
        }
        else
        {
            // Without rotation on throw, the payload still straightens to 0 degrees during flight.
            rotationTarget.z = 0;
        }
        var spin = new GoTweenConfig().eulerAngles(rotationTarget);
        spin.easeType = GoEaseType.Linear;
        spin.timeScale = GameStatic.GetTimeScale();
        Go.to(transform, throwDuration, spin);
    }

    internal void CancelThrow()
    {
        // Stops path, scale and spin together; the payload stays wherever it was when cancelled.
        Go.killAllTweensWithTarget(transform);
        isThrowing = false;
    }

    /// <summary>
    /// 'Charge' the target by blinking before the throw impact
    /// Default blink duration is 0.35, and throw duration is 2 second
    /// Add in a delay before starting the blink
    /// </summary>
    public IEnumerator WaitAndBlink(float throwDuration)
    {
        // Starts the blink 0.65 seconds before impact; a 2 second throw waits 1.35 seconds.
        float blinkStart = throwDuration - 0.65f;
        // if no time, just blink right away
        if(blinkStart < 0)
        {
            blinkStart = 0;
        }
        yield return new WaitForSeconds(blinkStart);

        // The payload may have been removed while waiting, so the target is not touched then.
        if (deactivating)
        {
            yield break;
        }
        // Flicker the target and then explode
        target.Blink();
    }

    /// <summary>
    /// AN animation related to throwing an object has completed. We can either explode the object or stick it to
    /// the target.
    /// </summary>
    /// <param name="tween"></param>
    private void OnThrowAnimationComplete(AbstractGoTween tween)
    {
        switch (template.actionAfterThrow)
        {
            case ActionAfterThrow.Explode:
                Explode();
                break;
            case ActionAfterThrow.Stick:
                Go.killAllTweensWithTarget(transform);
                // The final size is captured before halving so the bounce can grow back to it.
                var currentScale = GetScale();
                var scale = transform.localScale;
                scale.x = GetScale() * 0.5f;
                scale.y = GetScale() * 0.5f;
                transform.localScale = scale;
                GoTweenConfig configSplatScale = new GoTweenConfig().scale(currentScale);
                configSplatScale.easeType = GoEaseType.BounceOut;
                configSplatScale.onCompleteHandler += this.OnSplatAnimComplete;
                // Stick also kills the throw tweens above, so the splat scale is the only tween
                // left running.
                Go.to(transform, 0.5f, configSplatScale);
                HelperSound.PlaySound(SoundNames.PieSplat);
                break;
        }
    }
    /// <summary>
    /// Plce in an idle animation
    /// </summary>
    public void OnSplatAnimComplete(AbstractGoTween tween)
    {
        // Z scale 0 flattens depth, which a 2D sprite can tolerate.
        GoTweenConfig configIdle = new GoTweenConfig().scale(new Vector3(0.95f, 1.05f, 0));
        configIdle.easeType = GoEaseType.QuadInOut;
        configIdle.loopType = GoLoopType.PingPong;
        // -1 loops forever; the idle squash runs until tweens on this transform are killed.
        configIdle.iterations = -1;
        Go.to(transform, 1.2f, configIdle);
    }


    private void OnTap()
    {
        currentHits++;

        // Each tap below hitPoints only shakes the payload; hitPoints 3 needs three taps. At 1 or
        // less the first tap finishes it.
        if (currentHits < template.hitPoints)
        {
            // don't deactivate the payload
            HelperAnimate.AnimShocked(shakeRoot, 1, 10, 10, 0.4f, 1);
            return;
        }

        if (template.explodeOnTouch)
        {
            Explode();
        }
        else
        {
            Remove();
        }
    }
    
    /// <summary>
    /// Blink 3 times
    /// </summary>
    /// <returns></returns>
    public IEnumerator Blink()
    {
        bool setVisible = false;
        // Seven steps at 0.05 seconds alternate flash and normal, four flashes and three normal
        // frames, then the color is reset.
        for (int i = 0; i < 7; i++)
        {
            Color stateColor;
            if (setVisible)
            {
                stateColor = defaultColor;
            }
            else
            {
                stateColor = blinkColor;
            }
            SetSpriteColor(stateColor);
            setVisible = !setVisible;

            yield return new WaitForSeconds(0.05f);
        }
        SetSpriteColor(defaultColor);
    }

    private void SetSpriteColor(Color color)
    {
        // Apply effect to correct sprite
        if (template.isAnimated)
        {
            // Must color whichever renderer ActivatePayload turned on, or the blink is invisible.
            animatedSprite.Sprite.color = color;
        }
        else
        {
            sprite.color = color;
        }
    }
    /// <summary>
    /// Remove the payload silently with no additionnal effect (sucking mechanic)
    /// </summary>
    private void Remove()
    {
        int scoreOnRemove = template.scoreOnRemove;
            
        // Give some points on remove
        UpdateScore(scoreOnRemove);

        // Spawn +x score
        Spawner.SpawnBonusScore(transform.parent.gameObject, transform.localPosition, scoreOnRemove, 0.5f, 0, 60);

        // Tell our wave/score system about this payload getting deactivated
        var waveScore = WaveManager.GetWaveScore();
        MyTools.IncrementCount(waveScore.payloadCaptured, template.name);

        // play sucked sound
        HelperSound.PlaySound(template.sound_removed);

        // Show visual fx
        PlayFxRemove();

        // Make Child payload drop/throw at same position with same scale
        if (template.spawnPayload_OnRemove.Length > 0)
        {
            // Play a sound to confirm that boss product have been spawn
            HelperSound.PlaySound(SoundNames.Pos2);

            // Spawn all object attached to the payload
            foreach (PayloadDefinition payloadDef in template.spawnPayload_OnRemove)
            {
                // Int Range excludes maxDrop, so min 2 and max 5 drops 2 to 4; equal min and max
                // always drops min.
                int amount = Random.Range(template.minDrop, template.maxDrop);
                // Sanity check to never spawn too much entity
                if (amount > 10)
                {
                    amount = 10;
                }
                // Children spawn at this payload's scale so they look the same size as it.
                Spawner.SpawnPayloads(gameObject, GetScale(), payloadDef, amount);
            }
        }

        // optional force applied to building blocks
        if (template.applyExplosionForce && isThrowing == false)
        {
            HelperPhysic.ApplyExplosionForce(transform);
        }
        Deactivate();
    }

    /// <summary>
    /// Explode the payload, playing a special fx
    /// </summary>
    /// <param name="onGround"></param>
    internal override void Explode(bool onGround = false)
    {
        // Guards against a double explosion, which would score twice and decrement the active
        // count twice.
        if (isPreDeactivating)
        {
            return;
        }
        isPreDeactivating = true;
        if (!onGround)
        {
            // give some points
            UpdateScore(template.scoreOnExplode * currentTextureIndex);

            // Spawn +x score
            Spawner.SpawnBonusScore(transform.parent.gameObject, transform.localPosition, template.scoreOnExplode * currentTextureIndex, 0.5f, 0, 60);

            // Tell our wave/score system about this payload getting deactivated
            var waveScore = WaveManager.GetWaveScore();
            MyTools.IncrementCount(waveScore.payloadExploded, template.name);
        }

        // play exlopde sound
        var explodeSound = SoundData.getSoundName(template.sound_explode);
        if (!string.IsNullOrEmpty(explodeSound))
        {
            AudioController.Play(explodeSound);
        }

        // A ground explosion gives no score and no exploded count.
        if (onGround)
        {
            if (template.useGround)
            {
                if (IsGrounded())
                {
                    PlayFxEplodeGround();
                }
                else
                {
                    PlayFxRemove();
                }
            }
            else
            {
                PlayFxEplodeGround();
            }
        }
        else
        {
            PlayFxEplode();
        }
        
        // optional force applied to building blockss
        if (template.applyExplosionForce && isThrowing == false)
        {
            HelperPhysic.ApplyExplosionForce(transform);
        }
        
        Deactivate();
    }

    /// <summary>
    /// Is the object ending on the ground after falling.
    /// This will play a different visual fx than an object remaining in the air.
    /// </summary>
    /// <returns></returns>
    private bool IsGrounded()
    {
        // Counts as grounded within 60 units above the level's ground line from the screen bottom.
        if (transform.position.y < ScreenLayout.GetScreenBottom() + LevelTemplates.GetCurrentLevel().ground + 60)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Play a fx when explode in air
    /// </summary>
    private void PlayFxEplode()
    {
        Spawner.SpawnFx(gameObject.transform.parent.gameObject, gameObject.transform.localPosition, template.fx_explode, GetScale(), GetRotation());
    }

    /// <summary>
    /// Play fx when explode ground
    /// </summary>
    private void PlayFxEplodeGround()
    {
        var pos = gameObject.transform.localPosition;
        // Pushed 50 back in depth so the ground effect draws behind nearby objects.
        pos.z = pos.z + 50;
        Spawner.SpawnFx(gameObject.transform.parent.gameObject, pos, template.fx_explodeGround, GetScale() + 0.3f, 0);
    }

    // Play fx when user interact with the apylod (suck or touch)
    private void PlayFxRemove()
    {
        Spawner.SpawnFx(gameObject.transform.parent.gameObject, gameObject.transform.localPosition, template.fx_removed, GetScale(), GetRotation());
    }

    internal override void Pop()
    {
        if (isPreDeactivating)
        {
            return;
        }
        // Shares the Explode guard, so only the first of Pop or Explode takes effect.
        isPreDeactivating = true;
        Spawner.SpawnFx(gameObject.transform.parent.gameObject, gameObject.transform.localPosition, template.fx_removed, -1, 400);
        Deactivate();
    }

    // Called when the Actor is entirely deactivated to the pool
    internal override bool Deactivate()
    {
        // Must run exactly once per activation; the pre-deactivation guards in Explode and Pop
        // protect this for those paths.
        totalActivePayload--;
        rigidbody.useGravity = false;
        if (target != null)
        {
            target.Deactivate();
        }
        target = null;
        return base.Deactivate();
    }
}
