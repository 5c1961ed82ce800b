using UnityEngine;

namespace PlatformManager
{
    /// <summary>
    /// Keeps at most one weight cloud alive. The next spawn comes a random delay after the current
    /// cloud is released.
    /// </summary>
    public class Kaizen_Weight_Cloud_Manager : MonoBehaviour
    {
        public GameObject[] pF_CloudPrefabs;

        public float m_fMinRespawnWaitSec = 5.0f;
        public float m_fMaxRespawnWaitSec = 15.0f;

        private float m_fNextRespawnDelay = 5.0f;

        private GameObject m_gOCurrentPlatform;

        private int m_iPlatformDestroyedFrame;
        private int m_iCurrentFrame;

        /***** Metods for initialization *****/

        // Use this for initialization
        void Start()
        {
            SpawnNextPlatform();
            // The delay is drawn after the first spawn because it only times the next respawn.
            m_fNextRespawnDelay = Random.Range(m_fMinRespawnWaitSec, m_fMaxRespawnWaitSec);
        }

        /***** Frame Update *****/

        // Update is called once per frame
        void Update()
        {
            m_iCurrentFrame = Time.frameCount;

            if( m_gOCurrentPlatform == null)
            {
                // Seconds are turned into frames at a fixed 60 per second. The defaults of 5 to 15
                // s give 300 to 900 frames after the release frame.
                if (m_iCurrentFrame >= m_iPlatformDestroyedFrame + m_fNextRespawnDelay * 60)
                {
                    if (SpawnNextPlatform())
                    {
                        m_fNextRespawnDelay = Random.Range(m_fMinRespawnWaitSec, m_fMaxRespawnWaitSec);
                    }
                }
            }
            
            
        }

        /***** Methods for cloud spawn and destroy notification *****/

        //Select the next platform to create
        private bool SpawnNextPlatform()
        {
            // If a cloud already exists this returns false, so the caller keeps the current delay
            // instead of drawing a new one.
            if( m_gOCurrentPlatform != null )
            {
                Debug.Log("Error attempting to spawn in next weight platform as there is already one.");
                return false;
            }

            //Find the platform
            int iPlatIndex = Random.Range(0, pF_CloudPrefabs.Length);

            // The prefab array must not be empty, and each prefab needs a PlatformWeight.
            GameObject gPlatform = Instantiate(pF_CloudPrefabs[iPlatIndex],
                                                transform.position,
                                                transform.rotation) as GameObject;

            //Let it know what platform it is under
            gPlatform.GetComponent<Platforms.Weight.PlatformWeight>().ReceivePlatformManager(gameObject);

            //Keep track of the platform so it doesn't spawn in two at once
            m_gOCurrentPlatform = gPlatform;
            return true;
        }

        /// <summary>
        /// The cloud calls this just before destroying itself. The recorded frame starts the
        /// respawn delay.
        /// </summary>
        public void ReleaseCurrentPlatform()
        {
            m_gOCurrentPlatform = null;
            m_iPlatformDestroyedFrame = Time.frameCount;
        }
    }
}
