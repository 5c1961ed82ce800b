/*
 * Moves a platform back and forth between its starting position and m_EndPos, with one full round
 * trip every m_iCycleLengthInSecs seconds of frames. Update turns the frames since Start into a
 * cycle fraction from 0 up to 1, and FixedUpdate maps that fraction to a position. The first half
 * goes out and the second half returns. Each half eases in over its first quarter, moves linearly,
 * then eases out over its last quarter.
 */
using UnityEngine;

namespace Platforms.Moving
{
    public class PlatformMoving : Platforms.PlatformBase
    {
        public int m_iCycleLengthInSecs = 6;
        /// <summary>
        /// An absolute world position, not an offset from the start.
        /// </summary>
        public Vector2 m_EndPos = Vector2.zero;

        private Vector3 m_StartPos = Vector3.zero;

        private int m_iBirthFrame;
        private int m_iCurrentFrame;
        private float m_fCyclePosition;

        private Transform m_Transform;

        // Use this for initialization
        void Start()
        {
            m_Transform = transform;
            m_StartPos = m_Transform.position;
            m_iBirthFrame = Time.frameCount;
            m_iCurrentFrame = m_iBirthFrame;
        }

        // Update is called once per frame
        void Update()
        {
            // Holds frames into the current cycle, not the raw frame count.
            m_iCurrentFrame = (Time.frameCount - m_iBirthFrame) % (m_iCycleLengthInSecs * c_iFramesPerSecond);

            m_fCyclePosition = (float)m_iCurrentFrame / (m_iCycleLengthInSecs * c_iFramesPerSecond);
        }

        void FixedUpdate()
        {
            if( m_fCyclePosition < 0.5 )
            {
                if( m_fCyclePosition < 0.125f )
                {
                    // Ease-in is t = (8p)²/16, rising from 0 to 0.0625 at p = 0.125. Lerping
                    // Vector2 values also sets the position's z to 0.
                    m_Transform.position = Vector2.Lerp(m_StartPos, m_EndPos, 
                                                            m_fCyclePosition * 8.0f * (m_fCyclePosition * 8.0f) / 8.0f * 0.5f);
                }
                else if( m_fCyclePosition > 0.375f )
                {
                    float fSpan = 0.5f - m_fCyclePosition;
                    // Mirror of the ease-in: t goes from 0.9375 at p = 0.375 to 1 at p = 0.5.
                    m_Transform.position = Vector2.Lerp(m_StartPos, m_EndPos,
                                                            1.0f - fSpan * 8.0f * (fSpan * 8.0f) / 8.0f * 0.5f);
                }
                else
                {
                   // The linear stretch gives 0.0625 at p = 0.125 and 0.9375 at p = 0.375,
                   // matching both eased ends. At p = 0.25 the platform is exactly halfway.
                   m_Transform.position = Vector2.Lerp(m_StartPos, m_EndPos, 
                                                        ((m_fCyclePosition - 0.125f) * 3.5f + 0.5f / 8.0f));
                }
            }
            else
            {
                if( m_fCyclePosition < 0.625f)
                {
                    float fSpan = m_fCyclePosition - 0.5f;
                    // The return half reuses the same curve with the endpoints swapped.
                    m_Transform.position = Vector2.Lerp(m_EndPos, m_StartPos,
                                                    fSpan * 8.0f * (fSpan * 8.0f) / 8.0f * 0.5f);
                }
                else if(m_fCyclePosition > 0.875f)
                {
                    float fSpan = 1.0f - m_fCyclePosition;
                    m_Transform.position = Vector2.Lerp(m_EndPos, m_StartPos,
                                                        1.0f - fSpan * 8.0f * (fSpan * 8.0f) / 8.0f * 0.5f);
                } 
                else
                {
                    m_Transform.position = Vector2.Lerp(m_EndPos, m_StartPos,
                                                        (m_fCyclePosition - 0.625f) * 3.5f + 0.5f / 8.0f);
                }
            }
        }
    }
}
