/*
 * Base behaviour for platforms that characters walk on. It plays a footstep clip through the
 * attached AudioSource when asked, checking that the clip is ready only until that check first
 * passes. It also exposes a virtual damage hook that does nothing here, for subclasses to
 * override.
 */
using UnityEngine;

namespace Platforms
{
    public class PlatformBase : MonoBehaviour
    {
        protected const int c_iFramesPerSecond = 60;

        public AudioClip m_ASStepSFX;

        /// <summary>
        /// Protected, so subclasses can read or reset whether the step clip has passed its
        /// readiness check.
        /// </summary>
        protected bool m_bWalkSFXPlayReady;

        //----

        // Use this for initialization
        void Start()
        {
            m_bWalkSFXPlayReady = false;

            if( m_ASStepSFX != null )
            {
                audio.clip = m_ASStepSFX;
            }
        }

        // Update is called once per frame
        void Update()
        {

        }
        //Since many of the characters walk on Landscape, the same audio can be played here when their footstep
        //animation comes up.
        public bool PlayStepSFX()
        {
            if( m_ASStepSFX != null )
            {
                if( m_bWalkSFXPlayReady )
                {
                    // An overlapping step request while the clip plays returns true without
                    // restarting the sound.
                    if( audio.isPlaying )
                    {
                        return true;
                    }
                    else
                    {
                        audio.Play();
                        return true;
                    }
                }
                else
                {
                    // Until the first successful play, the clip is reassigned before each
                    // readiness check, so the source holds the step sound even if its clip was
                    // changed after Start.
                    audio.clip = m_ASStepSFX;
                    if( audio.clip.isReadyToPlay )
                    {
                        m_bWalkSFXPlayReady = true;
                        audio.Play();
                        return true;
                    }
                    else
                    {
                        Debug.Log( ToString() + " was unable to play audio clip." );
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Empty by default; receives the position of the hit, the projectile's damage data, the
        /// attacker's power stat and whether the hit is elemental, for subclasses to act on.
        /// </summary>
        public virtual void ReceiveDamageInfluence(Vector3 a_InflictedTransformPos, ProjectileBase.sDamage a_DamageData, float a_fAttackPowerStat, bool a_bElemental)
        { 
        }
    }
}
