/*
 * Keeps one breakable platform at a time. A random prefab is spawned at start. When a spawned
 * platform reports its destruction, the manager waits a random number of frames and then spawns a
 * replacement that glides into place.
 */
using UnityEngine;

namespace BreakPlatformManager
{
    public class BreakablePlatformManager : MonoBehaviour
    {
        public GameObject[] m_pFSpawnablePlatforms;

        /// <summary>
        /// Spawns appear at the manager's position plus this offset. PlatformBreakable then glides
        /// back by the same offset over m_fTimeShiftSetupInSec, so each platform ends at the
        /// manager's position.
        /// </summary>
        public Vector2 m_v2PosOffset = Vector2.zero;
        public float m_fTimeShiftSetupInSec = 2.0f;
        public float m_fMinRespawnWaitInSec = 10.0f;
        public float m_fMaxRespawnWaitInSec = 25.0f;

        private GameObject m_CurrentPlatform;
        private int m_iFrameOfBreaking;
        private int m_iFrameWaitReconstruction;
        private int m_iCurrentFrame;

        // Use this for initialization
        void Start()
        {
            m_iFrameOfBreaking = 0;
            m_iCurrentFrame = 0;

            // Zero offset and zero time mean the first platform does not glide, because
            // PlatformBreakable only moves while its time offset is above zero.
            SpawnNextPlatform(Vector2.zero, 0);
        }

        // Update is called once per frame
        void Update()
        {
            m_iCurrentFrame = Time.frameCount;

            if (m_CurrentPlatform == null &&
                m_iCurrentFrame >= m_iFrameOfBreaking + m_iFrameWaitReconstruction)
            {
                SpawnNextPlatform(m_v2PosOffset, m_fTimeShiftSetupInSec);
            }
        }

        public void ReceiveNotificationPlatformIsDestroyed()
        {
            m_iFrameOfBreaking = m_iCurrentFrame;
            m_CurrentPlatform = null;
            // Seconds become frames at 60 per second; the default 10 to 25 second range gives 600
            // to 1500 frames.
            m_iFrameWaitReconstruction = (int)(Random.Range(m_fMinRespawnWaitInSec, m_fMaxRespawnWaitInSec) * 60);
        }

        // Spawn in the next platform
        private void SpawnNextPlatform(Vector2 a_v2PosOffset, float a_fTimeOffset)
        {
            //Find what platform to spawn
            int iPlatRef = Random.Range(0, m_pFSpawnablePlatforms.Length);
            //Instantiate
            GameObject gPlatform =
                Object.Instantiate(m_pFSpawnablePlatforms[iPlatRef],
                                   new Vector3(transform.position.x + a_v2PosOffset.x,
                                               transform.position.y + a_v2PosOffset.y,
                                               transform.position.z),
                                               Quaternion.identity) as GameObject;

            //Assign the manager to be used
            gPlatform.GetComponent<Platforms.Breakable.PlatformBreakable>().ReceiveManager(gameObject, a_v2PosOffset, a_fTimeOffset);
            //Store the now spawned in platform
            m_CurrentPlatform = gPlatform;
        }
    }
}
