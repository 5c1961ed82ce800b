/*
 * A platform that breaks under sustained weight. Each physics step, a touching body adds its mass
 * times the step time to a rating, while Update drains the rating at a fixed rate per second. From
 * 75% of the limit the sprite turns half transparent. On reaching the limit the platform tells its
 * cloud manager it is gone, then destroys itself.
 */
using UnityEngine;

namespace Platforms.Weight
{
    public class PlatformWeight : Platforms.PlatformBase
    {
        private const float c_fWarningNoticePercentage = 0.75f;
        private const float c_fAlphaAdjust = 0.5f;

        public float m_fWeightValueLimit = 500.0f;
        public float m_fWeightRecoveryPerSecRate = 10.0f;

        //Current weight rating
        private float m_fCurrentWeightRating;

        private GameObject m_PlatformManager;

        // Use this for initialization
        void Start()
        {
            m_fCurrentWeightRating = 0;
        }

        // Update is called once per frame
        void Update()
        {
            //Recover rating over time
            if (m_fCurrentWeightRating > 0)
            {
                // Decay runs only while the rating is positive, so the rating can end one step
                // slightly below zero.
                m_fCurrentWeightRating -= m_fWeightRecoveryPerSecRate * Time.deltaTime;
            }

            //Fade the platform to warn that it is close to its weight limit
            if (m_fCurrentWeightRating / m_fWeightValueLimit >= c_fWarningNoticePercentage)
            {
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, c_fAlphaAdjust);
            }
            else
            {
                gameObject.GetComponent<SpriteRenderer>().color = Color.white;
            }
        }

        public void ReceivePlatformManager(GameObject a_PlatformManager)
        {
            m_PlatformManager = a_PlatformManager;
        }

        //Take some damage to the platform rating
        public void OnCollisionStay2D(Collision2D a_Collider)
        {
            // In collision callbacks Time.deltaTime is the fixed step, so a resting body adds its
            // mass per second. Mass 60 against the default limit 500 and recovery 10 nets 50 per
            // second: warning after about 7.5 seconds, break after about 10.
            m_fCurrentWeightRating += a_Collider.gameObject.GetComponent<Rigidbody2D>().mass * Time.deltaTime;

            if (m_fCurrentWeightRating >= m_fWeightValueLimit)
            {
                if (m_PlatformManager != null)
                {
                    m_PlatformManager.GetComponent<PlatformManager.Kaizen_Weight_Cloud_Manager>().ReleaseCurrentPlatform();
                }
                else
                {
                    Debug.Log("This platform has lost connection with the platform manager.");
                }

                Destroy(gameObject);
            }
        }
    }
}
