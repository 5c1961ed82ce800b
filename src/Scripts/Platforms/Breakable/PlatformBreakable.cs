using UnityEngine;

namespace Platforms.Breakable
{
    /// <summary>
    /// A platform that shatters into its child fragment pieces when a character hits it with enough
    /// momentum. It can optionally slide into place after it spawns.
    /// </summary>
    public class PlatformBreakable : Platforms.PlatformBase
    {
        public AudioClip m_SFXBreaking;
        public GameObject[] m_FragmentPieces;

        public float m_fTinselForce = 200.0f;
        public float m_fSplinterProjectionForce = 125.0f;

        private Vector2 m_v2PosOffset = Vector2.zero;
        private float m_fInitialMoveOffsetSec = 0.0f;

        private int m_iBirthFrame;
        private int m_iCurrentFrame;

        private Vector3 m_v3StartingPos;
        private Vector3[] m_FragmentStartingPos;

        private GameObject m_PlatformManager;

        // Use this for initialization
        void Start()
        {
            // Every entry in m_FragmentPieces needs a PolygonCollider2D, a Rigidbody2D and a
            // PlatformBrokenFragment, or setup and breaking throw.
            m_FragmentStartingPos = new Vector3[m_FragmentPieces.Length];

            m_iBirthFrame = Time.frameCount;

            m_v3StartingPos = transform.position;

            // Until the break, the fragments stay kinematic, collider-less and asleep. Being
            // children, they ride along with the platform while it slides.
            for (int iFrag = 0; iFrag < m_FragmentPieces.Length; iFrag++)
            {
                m_FragmentPieces[iFrag].GetComponent<PolygonCollider2D>().enabled = false;
                m_FragmentPieces[iFrag].rigidbody2D.isKinematic = true;
                m_FragmentStartingPos[iFrag] = m_FragmentPieces[iFrag].transform.position;
                m_FragmentPieces[iFrag].rigidbody2D.Sleep();
            }
        }

        // Update is called once per frame
        void Update()
        {
            m_iCurrentFrame = Time.frameCount;

            // The slide lasts m_fInitialMoveOffsetSec * c_iFramesPerSecond frames and is skipped
            // when the time is 0. It ends at the spawn position minus the offset, which is the
            // manager's own position. For example, 2 s at 60 frames per second slides for 120
            // frames. Because it counts frames, the real duration follows the actual frame rate.
            if (m_iCurrentFrame <= m_iBirthFrame + (int)(m_fInitialMoveOffsetSec * c_iFramesPerSecond) &&
                m_fInitialMoveOffsetSec > 0)
            {
                transform.position = Vector3.Lerp(m_v3StartingPos,
                                                  new Vector3(m_v3StartingPos.x - m_v2PosOffset.x, m_v3StartingPos.y - m_v2PosOffset.y),
                                                  (m_iCurrentFrame - m_iBirthFrame) / (m_fInitialMoveOffsetSec * c_iFramesPerSecond));
            }
        }

        //Since breakable platforms are independent of the player, they can implement their own collision detection of what bumps into them
        public void OnCollisionEnter2D(Collision2D a_Collider)
        {
            float fImpactForce;

            switch (a_Collider.gameObject.tag)
            {
                // Impact is the character's momentum. At the default threshold of 200, a mass of 2
                // must move at 100 or more to break the platform.
                case "Character":
                    //if moving quick
                    fImpactForce = a_Collider.rigidbody.mass * a_Collider.rigidbody.velocity.magnitude;

                    //break
                    if (fImpactForce >= m_fTinselForce)
                    {
                        // The character's position is passed as the impact point, not the contact
                        // point.
                        BreakPlatform(a_Collider.transform.position, fImpactForce, a_Collider.rigidbody.velocity, a_Collider.rigidbody.mass);
                    }
                    break;
                case "Projectile":
                    break;
                case "Platform":
                    break;
                case "Landscape":
                    break;
                case "Item":
                    break;
                default:
                    Debug.Log("Unknown or unnamed tag of collision");
                    break;
            }
        }

        /// <summary>
        /// The force sent to the nearest fragment is velocity direction * impact * mass, so mass
        /// counts twice. For example, mass 2 at speed 100 gives impact 200 and force 400.
        /// </summary>
        private void BreakPlatform(Vector3 a_v3ImpactPos, float a_fImpactForce, Vector2 a_v2ImpactVelocities, float a_fMassOfImpactObject)
        {
            //Play the breaking sound where the platform was, since the platform is destroyed at once
            AudioSource.PlayClipAtPoint(m_SFXBreaking, transform.position);

            //Make sure our platform is not a platform now
            gameObject.GetComponent<PolygonCollider2D>().enabled = false;

            // The -1 values mean no fragment has been measured yet, so the first fragment seeds
            // the minimum. There must be at least one fragment, otherwise iIndex is still -1 when
            // the force is applied.
            float fShortestDistance = -1;
            int iIndex = -1;

            //Emancipate each of the fragments by making them non-kinematic
            for (int iFrag = 0; iFrag < m_FragmentPieces.Length; iFrag++)
            {
                //Activate colliders and kinematic limits
                m_FragmentPieces[iFrag].GetComponent<PolygonCollider2D>().enabled = true;
                m_FragmentPieces[iFrag].rigidbody2D.isKinematic = false;
                //Signal that these fragments have broken off so they start their disintegration timer
                m_FragmentPieces[iFrag].GetComponent<PlatformBrokenFragment>().ReceiveFragmentationNotification();

                //Find the closest fragment to where the force was used
                if (iIndex != -1)
                {
                    if (fShortestDistance >
                        Vector2.Distance(m_FragmentPieces[iFrag].transform.position, a_v3ImpactPos))
                    {
                        iIndex = iFrag;
                        fShortestDistance = Vector2.Distance(m_FragmentPieces[iFrag].transform.position, a_v3ImpactPos);
                    }
                }
                else
                {
                    iIndex = iFrag;
                    fShortestDistance = Vector2.Distance(m_FragmentPieces[iFrag].transform.position, a_v3ImpactPos);
                }

                // Unparenting keeps the fragments alive when this platform's GameObject is
                // destroyed below, since destroying a parent destroys its children.
                m_FragmentPieces[iFrag].transform.parent = null;
            }

            //Apply the impact to the very nearest fragment
            m_FragmentPieces[iIndex].rigidbody2D.AddForceAtPosition(a_v2ImpactVelocities.normalized * a_fImpactForce * a_fMassOfImpactObject, a_v3ImpactPos);

            //Notify the manager
            if( m_PlatformManager != null )
            {
                // This starts the manager's respawn wait.
                m_PlatformManager.GetComponent<BreakPlatformManager.BreakablePlatformManager>().ReceiveNotificationPlatformIsDestroyed();
            }

            //Destroy the BG object
            Destroy(gameObject);
        }

        /// <summary>
        /// The manager calls this right after Instantiate. That is before this object's first
        /// Update, so the slide values are already in place when Update reads them.
        /// </summary>
        public void ReceiveManager(GameObject a_Manager, Vector2 a_v2StartPosOffset, float a_fStartPosTime)
        {
            m_PlatformManager = a_Manager;
            m_v2PosOffset = a_v2StartPosOffset;
            m_fInitialMoveOffsetSec = a_fStartPosTime;
        }
    }
}
