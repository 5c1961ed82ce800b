/*
 * A piece of a breakable platform that reacts to collisions and expires after it is broken off.
 * While its parent is intact, the parent keeps this collider disabled and the body kinematic. Once
 * the parent calls ReceiveFragmentationNotification, Update counts frames from that point, turns
 * the sprite black shortly before the end and then destroys the object. Hard character impacts
 * spawn splinters through the generator and may make the character flinch through a zero-damage
 * hit. Hits against platforms, landscape and items only play a collision sound.
 */
using UnityEngine;

namespace Platforms.Breakable
{
    public class PlatformBrokenFragment : Platforms.PlatformBase
    {
        private const float c_fFlinchRating = 2.0f;
        private const float c_fFlinchGuardedRating = 1.0f;

        /// <summary>
        /// Lifetime after breaking is three seconds' worth of frames at the inherited
        /// c_iFramesPerSecond rate.
        /// </summary>
        private const int c_iFragmentationLifeInFrames = c_iFramesPerSecond * 3;
        /// <summary>
        /// Twenty frames before the end of that lifetime, so the sprite stays black for the last 20
        /// frames.
        /// </summary>
        private const int c_iFragmentDisperseFrame = c_iFragmentationLifeInFrames - 20;

        public AudioClip m_SFXFragmentCollision;
        /// <summary>
        /// Compared against the fragment's own momentum (mass times speed), not the character's.
        /// </summary>
        public float c_fMinForceToCauseCharFlinch = 80.0f;
        /// <summary>
        /// Momentum threshold for any sound. It also gates splinter spawning from character hits,
        /// so with the defaults (100 above the small threshold of 75) one splinter spawns only for
        /// forces from 100 up to 150.
        /// </summary>
        public float m_fFragmentationCollisionForceForSFX = 100.0f;
        public GameObject m_pFSplinterGenerator;

        /// <summary>
        /// Sets the single-splinter threshold. Doubled, it is also the step by which the big-hit
        /// loop uses up force.
        /// </summary>
        public float m_fFragmentSmall = 75.0f;
        public float m_fFragmentBig = 150.0f;

        private bool m_bFragmented;
        private int m_iFrameOfFragmentation;
        private int m_iCurrentFrame;


        // Use this for initialization
        void Start()
        {
            m_iFrameOfFragmentation = 0;
            m_iCurrentFrame = 0;
            m_bFragmented = false;
        }

        // Update is called once per frame
        void Update()
        {
            m_iCurrentFrame = Time.frameCount;

            // Nothing is timed until the parent has broken, so an intact fragment lasts
            // indefinitely.
            if (m_bFragmented)
            {
                // Destruction is tested before darkening, so on the final frame the object is
                // removed rather than recolored.
                if (m_iCurrentFrame >= m_iFrameOfFragmentation + c_iFragmentationLifeInFrames)
                {
                    Destroy(gameObject);
                }
                else if (m_iCurrentFrame >= m_iFrameOfFragmentation + c_iFragmentDisperseFrame)
                {
                    gameObject.GetComponent<SpriteRenderer>().color = Color.black;
                }
            }
        }

        //Plays the fragment collision sound
        private void PlayCollisionSFX()
        {
            m_bWalkSFXPlayReady = false;
            // Setting the clip and calling Play restarts the sound from its start, even if it was
            // still playing.
            audio.clip = m_SFXFragmentCollision;
            audio.Play();
        }

        //These fragments are aware of their individual collision state, so they want to check if they have collided with something
        //and react accordingly
        public void OnCollisionEnter2D(Collision2D a_Collider)
        {
            ProjectileBase.sDamage DamageData = new ProjectileBase.sDamage();
            float fImpactForce;
            int iRandomActivation;

            switch (a_Collider.gameObject.tag)
            {
                case "Character":
                    // Impact force is the character's momentum; for example, mass 2 moving at
                    // speed 60 gives 120.
                    fImpactForce = a_Collider.rigidbody.mass * a_Collider.rigidbody.velocity.magnitude;

                    if (fImpactForce >= m_fFragmentationCollisionForceForSFX)
                    {
                        if (fImpactForce >= m_fFragmentBig)
                        {
                            // Each pass spends twice m_fFragmentSmall, 150 with the default. Force
                            // 320 runs passes at 320, 170 and 20 and spawns three splinters, while
                            // force 150 spawns one.
                            for (float fForceLeft = fImpactForce; fForceLeft > 0; fForceLeft -= (m_fFragmentSmall * 2.0f))
                            {
                                // Integer Random.Range excludes the upper bound, so this picks 0,
                                // 1 or 2 with equal chance.
                                iRandomActivation = Random.Range(0, 3);
                                switch (iRandomActivation)
                                {
                                    case 1:
                                        // Throws the splinter along the character's velocity, each
                                        // axis scaled by its own random factor between 0.5 and
                                        // 1.25.
                                        m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(gameObject.transform.position,
                                                                                            new Vector2(a_Collider.rigidbody.velocity.x * Random.Range(0.5f, 1.25f),
                                                                                            a_Collider.rigidbody.velocity.y * Random.Range(0.5f, 1.25f)));
                                        break;
                                    case 2:
                                        // Swaps the axes, mirroring the direction across the
                                        // diagonal.
                                        m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(gameObject.transform.position,
                                                                                            new Vector2(a_Collider.rigidbody.velocity.y * Random.Range(0.5f, 1.25f),
                                                                                            a_Collider.rigidbody.velocity.x * Random.Range(0.5f, 1.25f)));
                                        break;
                                    default:
                                        // Uses (y, -x), the velocity turned a quarter turn
                                        // clockwise.
                                        m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(gameObject.transform.position,
                                                                                            new Vector2(a_Collider.rigidbody.velocity.y * Random.Range(0.5f, 1.25f),
                                                                                            -a_Collider.rigidbody.velocity.x * Random.Range(0.5f, 1.25f)));
                                        break;
                                }
                            }
                        }
                        else if (fImpactForce >= m_fFragmentSmall)
                        {
                            // A single splinter with the same three direction choices but weaker
                            // factors between 0.35 and 1.1.
                            iRandomActivation = Random.Range(0, 3);
                            switch (iRandomActivation)
                            {
                                case 1:
                                    m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(gameObject.transform.position,
                                                                                        new Vector2(a_Collider.rigidbody.velocity.x * Random.Range(0.35f, 1.1f),
                                                                                        a_Collider.rigidbody.velocity.y * Random.Range(0.35f, 1.1f)));
                                    break;
                                case 2:
                                    m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(gameObject.transform.position,
                                                                                        new Vector2(a_Collider.rigidbody.velocity.y * Random.Range(0.35f, 1.1f),
                                                                                        a_Collider.rigidbody.velocity.x * Random.Range(0.35f, 1.1f)));
                                    break;
                                default:
                                    m_pFSplinterGenerator.GetComponent<Splinter.Kaizen_HaidenRoof_SplinterGenerator>().ProjectSplinter(gameObject.transform.position,
                                                                                        new Vector2(a_Collider.rigidbody.velocity.y * Random.Range(0.35f, 1.1f),
                                                                                        -a_Collider.rigidbody.velocity.x * Random.Range(0.35f, 1.1f)));
                                    break;
                            }
                        }

                        // Plays for every character hit over the threshold, whether or not
                        // splinters were spawned.
                        PlayCollisionSFX();
                    }

                    // Separate from the sound test and based on the fragment's own momentum, so a
                    // fast fragment striking a still character can flinch it.
                    if (gameObject.rigidbody2D.mass * gameObject.rigidbody2D.velocity.magnitude >= c_fMinForceToCauseCharFlinch)
                    {
                        // The hit carries no attack power, knockback, element or ailment; only the
                        // two stun values below matter.
                        DamageData.Initialize();//Zero-ing out standard stuff
                        //Setting set values
                        DamageData.f_sDHitBoxHeight = 0;
                        DamageData.f_sDHitBoxWidth = 0;
                        DamageData.eEl_sDElementType = ProjectileBase.eElement.eElementNA;
                        DamageData.f_sDAttackPower = 0;
                        DamageData.f_sDXAxisAtkForce = 0;
                        DamageData.f_sDYAxisAtkForce = 0;
                        DamageData.f_sDDizzyPower = 0;
                        DamageData.f_sDStunForce = c_fFlinchRating; //Having less then default flinching resistance returns an injured animation
                        DamageData.f_sDBlockedStunForce = c_fFlinchGuardedRating; //Having under this amounts guarding will allow some knock back when blocking
                        DamageData.f_sDBlockedElementalDrain = 0;
                        DamageData.eA_sDAilmentType = ProjectileBase.eAilment.eAilNA;
                        DamageData.f_sDAilmentProbability = 0;
                        DamageData.f_sDRandomizeRange = 0;

                        a_Collider.gameObject.GetComponent<ERCharacter.CharacterBase>().AttemptInflictInjuryToMe(this.transform.position, DamageData, 0.0f, false);
                    }

                    break;
                case "Projectile":
                    break;
                case "Platform":
                    // Plays if either body's momentum reaches the threshold.
                    if (a_Collider.rigidbody.mass * a_Collider.rigidbody.velocity.magnitude >= m_fFragmentationCollisionForceForSFX ||
                        gameObject.rigidbody2D.mass * gameObject.rigidbody2D.velocity.magnitude >= m_fFragmentationCollisionForceForSFX )
                    {
                        PlayCollisionSFX();
                    }
                    break;
                case "Landscape":
                    // Only the fragment's momentum is checked against landscape.
                    if (gameObject.rigidbody2D.mass * gameObject.rigidbody2D.velocity.magnitude >= m_fFragmentationCollisionForceForSFX)
                    {
                        PlayCollisionSFX();
                    }
                    break;
                case "Item":
                    if (a_Collider.rigidbody.mass * a_Collider.rigidbody.velocity.magnitude >= m_fFragmentationCollisionForceForSFX ||
                        gameObject.rigidbody2D.mass * gameObject.rigidbody2D.velocity.magnitude >= m_fFragmentationCollisionForceForSFX)
                    {
                        PlayCollisionSFX();
                    }
                    break;
                default:
                    Debug.Log("Unknown or unnamed tag of collision");
                    break;
            }
        }

        //The parent platform has notified this fragment that it has broken off, begin the disintigrating timer
        public void ReceiveFragmentationNotification()
        {
            // Later notifications are ignored so the lifetime always counts from the first break.
            if (!m_bFragmented)
            {
                m_bFragmented = true;
                m_iFrameOfFragmentation = Time.frameCount;
            }
        }
    }
}
