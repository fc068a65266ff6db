/*
 * The base power-up, which flies across the screen along a zigzag spline and can be tapped.
 * Activate reads the current level's direction, orientation and spawn limit and picks a random
 * cross-axis line. It builds waypoints that alternate on either side of that line and tweens along
 * them at a fixed speed, deactivating when the path ends. A tap on the hit zone calls OnHit, which
 * spawns smoke, stops the flight and hides the sprite and hit zone; subclasses add their effect.
 * Subclasses that need a delay call InitTimer, and Update ticks that timer so its stop event
 * reaches OnTimerStop.
 */
using GarsaLio;
using UnityEngine;

namespace BunnyBonker
{
    public class PowerUp : SpawnableEntity
    {
        public tk2dUIItem zoneHit;
        public GameObject sprite;

        protected Timer timer;

        protected string soundAudioId;

        /// <summary>
        /// Static and shared by all power-ups; AntiGravity sets it while its mode runs and sets it
        /// back to None afterwards.
        /// </summary>
        internal static PowerUpType currentPowerUp = PowerUpType.None;

        #region UNITY LOOP
        /// <summary>
        /// Taps are received only while the object is enabled, since OnDisable removes this
        /// subscription.
        /// </summary>
        private void OnEnable()
        {
            if (zoneHit != null)
            {
                zoneHit.OnDown += OnHit;
            }
        }

        protected void InitTimer()
        {
            // The timer is created once per instance, so repeated calls reuse it and do not
            // subscribe OnTimerStop a second time.
            if (timer != null)
            {
                return;
            }
            timer = new Timer();
            timer.TimerStop += OnTimerStop;
        }

        protected void CancelTimer()
        {
            if (timer != null)
            {
                timer.CancelTimer();;
            }
        }

        protected virtual void OnTimerStop()
        {
        }

        private void OnDisable()
        {
            if (zoneHit != null)
            {
                zoneHit.OnDown -= OnHit;
            }
        }

        protected virtual void OnHit()
        {
            SpawnRemoveFx();
            // Stops the spline flight, so a power-up that was hit stays where it was tapped.
            Go.killAllTweensWithTarget(gameObject.transform);
            sprite.SetActive(false);
            zoneHit.gameObject.SetActive(false);
        }

        protected virtual void SpawnRemoveFx()
        {
            Spawner.SpawnFx(GameStatic.GetSceneRoot(), gameObject.transform.position, FxNames.SmokePuffMagic, 0.5f, 400);
        }

        protected override void Activate()
        {
            base.Activate();

            Orientation orient = LevelTemplates.GetCurrentLevel().powerUpOrientation;
            Direction direction = LevelTemplates.GetCurrentLevel().powerUpDirection;

            float offSetX = 25;
            float xStart;
            float xEnd;
            // xStart and xEnd are positions along the travel axis, which is screen x for left and
            // right travel and screen y for up and down travel. The start is 180 units beyond one
            // edge and the end is 80 units beyond the other.
            switch (direction)
            {
                case Direction.Left2Right:
                    xStart = ScreenLayout.GetScreenLeft() - 180;
                    xEnd = ScreenLayout.GetScreenRight() + 80;
                    break;
                case Direction.Right2Left:
                    xStart = ScreenLayout.GetScreenRight() + 180;
                    xEnd = ScreenLayout.GetScreenLeft() - 80;
                    break;
                case Direction.Top2Down:
                    xStart = ScreenLayout.GetScreenTop() + 180;
                    xEnd = ScreenLayout.GetScreenBottom() - 80;
                    break;
                case Direction.Down2Top:
                    xStart = ScreenLayout.GetScreenBottom() - 180;
                    xEnd = ScreenLayout.GetScreenTop() + 80;
                    break;
                default:
                    Debug.LogError("This direction is not supported! " + orient);
                    return;
            }

            int offsetMax = LevelTemplates.GetCurrentLevel().powerUpSpawnLimit;

            float yRangeMin = 0;
            float yRangeMax = 0;
            // The range bounds the random cross-axis coordinate, which is y for horizontal travel
            // and x for vertical. The far bound sits 35 units inside the edge. With bottom 0,
            // baseHeight 768 and spawn limit 300, the near bound is 0 + 768 - 300 + 25 = 493.
            switch (orient)
            {
                case Orientation.Horizontal:
                    yRangeMin = ScreenLayout.GetScreenBottom() + ScreenLayout.baseHeight - offsetMax + offSetX;
                    yRangeMax = ScreenLayout.GetScreenTop() - offSetX - 10;
                    break;
                case Orientation.Vertical:
                    yRangeMin = ScreenLayout.GetScreenLeft() + ScreenLayout.baseWidth - offsetMax + offSetX;
                    yRangeMax = ScreenLayout.GetScreenRight() - offSetX - 10;
                    break;
                default:
                    Debug.Log("This orientation is not supported! " + orient);
                    return;
            }
            float yRandom = Random.Range(yRangeMin, yRangeMax);

            Vector3 start = gameObject.transform.position;
            // Every power-up uses the same fixed depth, whatever its earlier z was.
            start.z = 1200;

            switch (orient)
            {
                case Orientation.Horizontal:
                    start.x = xStart;
                    start.y = yRandom;
                    break;
                case Orientation.Vertical:
                    start.x = yRandom;
                    start.y = xStart;
                    break;
                default:
                    Debug.Log("This orientation is not supported! " + orient);
                    return;
            }

            gameObject.transform.position = start;

            float distance = Mathf.Abs(xStart - xEnd);
            float range = 150; // how far apart we want the elements of the arc to be

            // There is one waypoint per 150 units of travel, plus two. A distance of 1200 gives 8
            // + 2 = 10 points: index 0 is the start, indexes 1 to 8 lie at 150 to 1200, and index
            // 9 repeats index 8.
            int pieceNum = Mathf.CeilToInt(distance / range) + 2;
            Vector3[] points = new Vector3[pieceNum];

            bool sendBack = true;
            for (int i = 1; i < pieceNum - 1; i++)
            {
                Vector3 myPoint = new Vector3();
                float newPosition = i * range;
                float newX = 0;

                switch (direction)
                {
                    case Direction.Left2Right:
                        newX = xStart + newPosition;
                        break;
                    case Direction.Right2Left:
                        newX = xStart - newPosition;
                        break;
                    case Direction.Top2Down:
                        newX = xStart - newPosition;
                        break;
                    case Direction.Down2Top:
                        newX = xStart + newPosition;
                        break;
                }

                float alignment;

                // Successive waypoints sit 25 units to either side of the random line, starting on
                // the plus side, which produces the zigzag.
                if (sendBack)
                {
                    alignment = yRandom + offSetX;
                }
                else
                {
                    alignment = yRandom - offSetX;
                }

                switch (orient)
                {
                    case Orientation.Horizontal:
                        myPoint.x = newX;
                        myPoint.y = alignment;
                        break;
                    case Orientation.Vertical:
                        myPoint.x = alignment;
                        myPoint.y = newX;
                        break;
                }
                myPoint.z = gameObject.transform.position.z;

                points[i] = myPoint;

                sendBack = !sendBack;
            }
            // The last point repeats the final interior waypoint, so the spline ends there.
            points[pieceNum - 1] = points[pieceNum - 2];
            // Filled only after the loop, using the start position assigned above.
            points[0] = gameObject.transform.position;

            float speed = 150; // speed at which the power-up travels, equal to distance traveled / time
            // The time is based on the straight-line distance, not the zigzag length: 1200 units
            // at 150 per second take 8 seconds.
            float travelTime = distance / speed;

            // create the "GoSpline" , passing in the waypoints and specifying whether the spline should be a closed loop or not
            GoSpline spline = new GoSpline(points, false);

            // create the tween config
            GoTweenConfig tweenConfig = new GoTweenConfig()
                // add the position spline
                .positionPath(spline);
            tweenConfig.onCompleteHandler += OnAnimationComplete;
            tweenConfig.easeType = GoEaseType.Linear;

            // create the tween and fire it off
            Go.to(transform, travelTime, tweenConfig);

            // OnHit hides both, so each activation shows them again.
            sprite.SetActive(true);
            zoneHit.gameObject.SetActive(true);
        }

        private void OnAnimationComplete(AbstractGoTween tween)
        {
            Deactivate();
        }

        /// <summary>
        /// Nothing is ticked until a subclass has called InitTimer.
        /// </summary>
        private void Update()
        {
            if (null != timer)
            {
                timer.UpdateTimer();
            }
        }
        #endregion

        /// <summary>
        /// Stops whatever sound a subclass stored in soundAudioId before the base pop.
        /// </summary>
        internal override void Pop()
        {
            //stop sound
            HelperSound.StopSound(soundAudioId);

            base.Pop();
        }
    }
}
