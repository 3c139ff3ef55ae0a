/*
 * Keeps one scene-wide list of animations and advances each one's elapsed time every frame,
 * dropping it once that time reaches its duration. Vector3AnimationInfo supplies linear Vector3
 * interpolation to the generic animation type. The list is created in Awake, so Animation and
 * Remove need Awake to have run first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Battlehub.Utils
{
    public class Vector3AnimationInfo : AnimationInfo<System.Object, Vector3>
    {
        public Vector3AnimationInfo(Vector3 from, Vector3 to, float duration, Func<float, float> easingFunction, AnimationCallback<System.Object, Vector3> callback, System.Object target = null) : base(from, to, duration, easingFunction, callback, target)
        {
        }

        protected override Vector3 Lerp(Vector3 from, Vector3 to, float t)
        {
            return Vector3.Lerp(from, to, t);
        }
    }


    /// <summary>
    /// Update also runs in the editor, so animations advance outside play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class Run : MonoBehaviour
    {
        private static Run m_instance;
        public static Run Instance
        {
            get { return m_instance; }
        }

        private List<IAnimationInfo> m_animations;

        /// <summary>
        /// An animation that is already listed is ignored, so it is never advanced twice per frame.
        /// </summary>
        public void Animation(IAnimationInfo animation)
        {
            if(m_animations.Contains(animation))
            {
                return;
            }

            m_animations.Add(animation);
        }

        public void Remove(IAnimationInfo animation)
        {
            m_animations.Remove(animation);
        }

        void Awake()
        {
            if (m_instance != null)
            {
                Debug.LogWarning("Another instance of Animation already exist");
            }
            m_instance = this;

            m_animations = new List<IAnimationInfo>();
        }

        void Update()
        {
            for (int i = 0; i < m_animations.Count; ++i)
            {
                IAnimationInfo animation = m_animations[i];

                animation.T += Time.deltaTime;
                if (animation.T >= animation.Duration)
                {
                    m_animations.Remove(animation);
                    // Stepping back keeps the element that shifted into slot i from being skipped.
                    --i;
                }
            }
        }
    }

}
