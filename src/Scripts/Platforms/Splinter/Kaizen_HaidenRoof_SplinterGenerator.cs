/*
 * Spawns a splinter prefab, picked at random from the assigned set, at a given point and launches
 * it with a given velocity and spin.
 */
using UnityEngine;

namespace Splinter
{
    public class Kaizen_HaidenRoof_SplinterGenerator : MonoBehaviour
    {
        public GameObject[] m_pFSplinters;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ProjectSplinter(Vector3 a_StartPos, Vector2 a_Velocity)
        {
            // The integer form of Random.Range excludes its upper bound, so with 3 prefabs the
            // index is 0, 1 or 2.
            int iSplinterIndex = Random.Range(0, m_pFSplinters.Length);

            GameObject gProjectile = Instantiate(m_pFSplinters[iSplinterIndex], a_StartPos, Quaternion.identity) as GameObject;
            gProjectile.rigidbody2D.velocity = a_Velocity;
            // Spin grows with speed: a velocity of (3, 4) adds a torque of 5.
            gProjectile.rigidbody2D.AddTorque(a_Velocity.magnitude);
        }
    }
}
