/*
 * A spawnable decoration that plays its sprite animation when activated and deactivates when the
 * animation completes. The completion handler is attached while the object is enabled, and
 * subclasses change the completion behaviour through OnSpriteAnimationComplete.
 */
using UnityEngine;
using GarsaLio;

namespace BunnyBonker
{
    public class AnimatedDeco : Spawnable
    {
        public tk2dSpriteAnimator sprite;

        #region UNITY LOOP
        private void OnEnable()
        {
            sprite.AnimationCompleted += OnAnimationComplete;
        }

        private void OnDisable()
        {
            sprite.AnimationCompleted -= OnAnimationComplete;
        }

        protected override void Activate()
        {
            sprite.Play();
        }

        private void OnAnimationComplete(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
        {
            OnSpriteAnimationComplete();
        }

        protected virtual void OnSpriteAnimationComplete()
        {
            Deactivate();
        }
        #endregion

        /// <summary>
        /// The empty override means popping a decoration has no effect.
        /// </summary>
        internal override void Pop()
        {
        }
    }
}
