/*
 * Drives a cart that rolls onto the screen, wanders left and right, and throws payloads more often
 * as time passes. StartMoving tweens the cart near the screen centre, starts the bunny bob and
 * blink loops, and sets activated after 0.3 seconds. From then on, Update picks a new destination
 * whenever the last move has completed and decides when to throw. Difficulty falls from 1 to a
 * floor of 0.5 over the first 30 seconds, and it scales move times, throw spacing, the target
 * payload count and the throw chance. Stop drives the cart off the right edge and Reset parks it
 * at the left.
 */
using BunnyBonker;
using GarsaLio;
using System.Collections;
using UnityEngine;


public class PieCart : MonoBehaviour
{
    private float startTime;
    private float difficulty;

    public GameObject throwAnchor_left;
    public GameObject throwAnchor_right;

    public bool activated;
    public tk2dSpriteAnimator leftHand;
    public tk2dSpriteAnimator rightHand;

    public GameObject bunny;
    public GameObject earLeft;
    public GameObject earRight;

    public GameObject blinkRoot;

    public PayloadDefinition throwThis;

    /// <summary>
    /// Shared destination: StartMoving, Stop and SetNewObjective set it, then MoveCart tweens to
    /// it.
    /// </summary>
    private Vector3 target = new Vector3(0, 0, 0);
    private bool cartMoving;

    private float NextThrow;
    private float LastThrow;

    #region ENGINE & INPUT
    internal void StartMoving()
    {
        float w = ScreenLayout.Get2dTKScreenWidth();
        target = transform.position;
        // A random x within 150 units of half the Get2dTKScreenWidth value, converted with
        // ConvertXTo2dTKScreenCoord.
        target.x = Random.Range(w / 2 - 150, w / 2 + 150);
        target.x = ScreenLayout.ConvertXTo2dTKScreenCoord(target.x);

        float distance = target.x - transform.position.x;
        float speed = 650;
        float travelTime = distance / speed;

        MoveCart(travelTime, GoEaseType.QuadOut);

        StartCoroutine(WaitAndActivate(0.3f));

        MoveBunnyUpDown();
        Blink();
    }

    protected IEnumerator WaitAndActivate(float duration)
    {
        yield return new WaitForSeconds(duration);
        NextThrow = 0;
        LastThrow = 0;
        // startTime is the reference point for difficulty, so difficulty starts near 1 when
        // throwing begins.
        startTime = Time.time + 0.01f;
        activated = true;
    }

    internal void Reset()
    {
        Vector3 temp = transform.position;

        // Places the cart at converted screen x -400, ready for StartMoving.
        temp.x = ScreenLayout.ConvertXTo2dTKScreenCoord(-400);
        transform.position = temp;
        blinkRoot.SetActive(false);
    }

    internal void Clean()
    {
        activated = false;
        Go.killAllTweensWithTarget(transform);
    }

    internal void Stop()
    {
        // Only an active cart drives off; on an inactive cart Stop does nothing.
        if (!activated)
            return;
        activated = false;
        cartMoving = false;
        Go.killAllTweensWithTarget(transform);

        target = transform.position;
        target.x = ScreenLayout.GetScreenRight() + 400;

        float distance = target.x - transform.position.x;
        float speed = 650;
        float travelTime = distance / speed;

        MoveCart(travelTime, GoEaseType.QuadIn);
    }
    #endregion

    #region BEHAVIOUR

    internal void SetNewObjective()
    {
        float screenRightLimit = ScreenLayout.GetScreenRight() - 100;
        float screenLeftLimit = ScreenLayout.GetScreenLeft() + 100;

        float goRight;
        // Within 100 units of either edge the cart must head inward; otherwise the direction is a
        // coin flip.
        if (transform.position.x > screenRightLimit)
            goRight = 0;
        else if (transform.position.x < screenLeftLimit)
            goRight = 1;
        else
            goRight = Random.value >= 0.5f ? 1 : 0;

        float positionX = 0;

        if (goRight == 1)
        {
            // The destination is at least 75 units from the current x whenever the range allows
            // it.
            positionX = Random.Range(transform.position.x + 75, screenRightLimit);
        }
        else
        {
            positionX = Random.Range(screenLeftLimit, transform.position.x - 75);
        }

        float distance;
        if (goRight == 1)
        {
            distance = positionX - transform.position.x;
        }
        else
        {
            distance = transform.position.x - positionX;
        }

        if (distance < 30)
        {
            Debug.Log("Distance is too short! "+distance);
        }

        UpdateDifficutly();
        float speed = 120;
        // Moves get faster as difficulty falls: 240 units at speed 120 take 2 seconds at
        // difficulty 1 and 1 second at 0.5.
        float travelTime = distance / speed * difficulty;

        target = transform.position;
        target.x = positionX;

        MoveCart(travelTime, GoEaseType.QuadInOut);

        // Both ears blend to the same clip, chosen by the direction of travel.
        if (goRight == 1)
        {
            earLeft.animation.Blend("earleft", 1.0f, 0.1f);
            earRight.animation.Blend("earleft", 1.0f, 0.1f);
        }
        else
        {
            earLeft.animation.Blend("earright", 1.0f, 0.1f);
            earRight.animation.Blend("earright", 1.0f, 0.1f);
        }
    }

    private void MoveCart(float travelTime, GoEaseType easeType = GoEaseType.QuadInOut)
    {
        GoTweenConfig tween = new GoTweenConfig()
            .position(target, false);
        tween.easeType = easeType;
        // The tween runs in FixedUpdate and uses the game time scale as it stands when the move
        // starts.
        tween.setUpdateType(GoUpdateType.FixedUpdate);
        tween.onCompleteHandler += OnAnimationComplete;
        tween.timeScale = GameStatic.GetTimeScale();

        Go.to(transform,
            travelTime,
            tween);
        // cartMoving stays true until OnAnimationComplete clears it, which stops Update from
        // choosing a new objective mid-move.
        cartMoving = true;
    }

    private void MoveBunnyUpDown()
    {
        // Each second the bunny bounces to a random local y between 0 and 25, keeping its x and z.
        Vector3 target = new Vector3(bunny.transform.localPosition.x,Random.Range(0f,25f),bunny.transform.localPosition.z);

        GoTweenConfig tween = new GoTweenConfig()
           .localPosition(target, false);
        tween.easeType = GoEaseType.BounceOut;
        tween.onCompleteHandler += OnAnimationBunnyComplete;

        Go.to(bunny.transform,
            1.0f,
            tween);
    }

    /// <summary>
    /// The bob is re-armed only while activated, so the loop ends by itself after Stop or Clean.
    /// </summary>
    private void OnAnimationBunnyComplete(AbstractGoTween tween)
    {
        if (activated)
        {
            MoveBunnyUpDown();
        }
    }

    private void Blink()
    {
        //Eyelids blinking
        StartCoroutine(WaitAndBlink());
    }
    protected IEnumerator WaitAndBlink()
    {
        // Waits 1 to 10 seconds, shows the blink for a quarter second, then schedules the next
        // blink only if the cart is still activated.
        yield return new WaitForSeconds(Random.Range(1f,10f));
        if (activated)
        {
            blinkRoot.SetActive(true);
            yield return new WaitForSeconds(0.25f);
            blinkRoot.SetActive(false);

            Blink();
        }
    }

    private void UpdateDifficutly()
    {
        //Gets more difficult over time
        difficulty = 1f - (Time.time - startTime) / 60f;
        // For example, 15 seconds after start difficulty is 1 - 15/60 = 0.75; from 30 seconds on
        // it stays at 0.5.
        if (difficulty < 0.5f)
        {
            difficulty = 0.5f;
        }

    }

    private void OnAnimationComplete(AbstractGoTween tween)
    {
        cartMoving = false;
    }
    #endregion

    #region UNITY EVENTS/LOOP

    void Update()
    {
        if (!activated)
            return;

        if (!cartMoving)
            SetNewObjective();

        UpdateDifficutly();

        // The target count is 3 at difficulty 1 and 3 + 12 * 0.5 = 9 at 0.5. Below the target, a
        // pie is thrown once 0.2 seconds have passed since the last throw. At or above it, throws
        // wait for NextThrow, which spaces them 1 * difficulty seconds apart.
        if (PayLoad.totalActivePayload < Mathf.RoundToInt(3f + 12f * (1 - difficulty)))
        {
            if (Time.time - LastThrow < 0.2f)
                return;
            ThrowPie();
        }
        else if (Time.time > NextThrow)
        {
            NextThrow = Time.time + 1.0f * difficulty;
            ThrowPie();
        }
    }

    private void ThrowPie()
    {
        LastThrow = Time.time;

        // Either hand is chosen with equal odds; its animation plays now and the payload spawns
        // 0.2 seconds later at that hand's anchor.
        if (Random.value >= 0.5f)
        {
            leftHand.Play();
            StartCoroutine(WaitAndThrow(0.2f, throwAnchor_left));
        }
        else
        {
            rightHand.Play();
            StartCoroutine(WaitAndThrow(0.2f, throwAnchor_right));
        }
    }

    protected IEnumerator WaitAndThrow(float delay, GameObject go)
    {
        yield return new WaitForSeconds(delay);

        GameObject sceneRoot = GameStatic.GetSceneRoot();

        // Checked again after the delay, so a cart stopped in the meantime does not spawn a
        // payload.
        if (activated)
        {
            Transform trans = Spawner.SpawnPayload(sceneRoot, go.transform.position, throwThis.name, 0.5f, 0, string.Empty);
            PayLoad payload = trans.gameObject.GetComponent<PayLoad>();

            // extraChance rises from 0 at difficulty 1 to (int)(0.5 * 40) = 20 at 0.5, so
            // RandomThrowOrDrop receives 25 to 45.
            int extraChance = (int)((1 - difficulty) * 40);

            payload.RandomThrowOrDrop(25 + extraChance);
        }
    }

    #endregion

}
