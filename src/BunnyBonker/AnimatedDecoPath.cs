/*
 * A decoration that plays its sprite and also slides in a straight line to an offset target at a
 * random speed, deactivating when the slide ends. The end of the sprite animation deactivates it
 * only when stopOnSpriteAnimComplete is set.
 */
using UnityEngine;
using GarsaLio;

namespace BunnyBonker
{
    public class AnimatedDecoPath : AnimatedDeco
    {
        public float offsetY;
        public float offsetX = 100;
        public bool useScreenRight;
        public bool stopOnSpriteAnimComplete;

        public int minSpeed=100;
        public int maxSpeed=150;

        protected override void Activate()
        {
            sprite.Play();

            Vector3 target = transform.position;
            target.x += offsetX;
            target.y += offsetY;
            if (useScreenRight)
            {
                // This overrides the x offset applied above: the target lies offsetX beyond the
                // right edge of the screen, while y still uses offsetY.
                target.x = ScreenLayout.GetScreenRight() + offsetX;
            }

            float distance = Vector3.Distance(target, transform.position);
            // The int overload of Random.Range excludes the maximum, so the defaults give 100 to
            // 149. For example, a 300-unit trip at 120 takes 2.5 seconds.
            float speed = Random.Range(minSpeed, maxSpeed); // speed at which the clouds travel, equal to distance traveled / time
            float travelTime = distance / speed;

            GoTweenConfig tween = new GoTweenConfig()
                .position(target, false);

            tween.easeType = GoEaseType.Linear;
            tween.onCompleteHandler += OnAnimationComplete;

            Go.to(transform,
                travelTime,
                tween);
        }

        protected void OnAnimationComplete(AbstractGoTween tween)
        {
            Deactivate();
        }

        protected override void OnSpriteAnimationComplete()
        {
            if (stopOnSpriteAnimComplete)
                Deactivate();
        }
    }
}
