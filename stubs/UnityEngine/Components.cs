// A stand-in for the Unity engine, not Unity: the components the scripts use. No physics simulation: velocities
// change only by the scripts, by AddForceAtPosition and AddTorque, and by the host.
namespace UnityEngine
{
    ///<summary>
    /// A body's mass and velocities
    ///</summary>
    public class Rigidbody2D : Component
    {
        public float mass = 1.0f;
        public Vector2 velocity;
        public float angularVelocity;
        public bool isKinematic;

        public void Sleep()
        {
            velocity = Vector2.zero;
            angularVelocity = 0.0f;
        }

        //One frame of the force: velocity += force / mass x deltaTime
        public void AddForceAtPosition(Vector2 a_v2Force, Vector2 a_v2Position)
        {
            velocity = new Vector2(velocity.x + a_v2Force.x / mass * Time.deltaTime, velocity.y + a_v2Force.y / mass * Time.deltaTime);
        }

        //One frame of the torque, the mass standing in for the inertia
        public void AddTorque(float a_fTorque)
        {
            angularVelocity += a_fTorque / mass * Time.deltaTime;
        }
    }

    ///<summary>
    /// A sound clip; the host tells how long it is and whether its data is loaded
    ///</summary>
    public class AudioClip : Object
    {
        public readonly float length;
        public readonly bool isReadyToPlay;

        public AudioClip(string a_sName, float a_fLength, bool a_bReadyToPlay)
        {
            name = a_sName;
            length = a_fLength;
            isReadyToPlay = a_bReadyToPlay;
        }
    }

    ///<summary>
    /// Plays a clip; it is playing for the clip's length from the frame of Play, until its object leaves the scene
    ///</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        private int m_iPlayFrame = -1;

        public bool isPlaying
        {
            get { return clip != null && m_iPlayFrame >= 0 && Time.frameCount < m_iPlayFrame + clip.length / Time.deltaTime && !Gone; }
        }

        public void Play()
        {
            m_iPlayFrame = Time.frameCount;
        }

        //Plays the clip from an object of its own at the position, which leaves the scene when the clip ends
        public static void PlayClipAtPoint(AudioClip a_Clip, Vector3 a_v3Position)
        {
            GameObject gOneShot = new GameObject("One shot audio");
            gOneShot.transform.position = a_v3Position;
            gOneShot.m_iEndFrame = Time.frameCount + (int)System.Math.Ceiling(a_Clip.length / Time.deltaTime);
            AudioSource Source = gOneShot.AddComponent<AudioSource>();
            Source.clip = a_Clip;
            Source.Play();
        }
    }

    ///<summary>
    /// The tint of an object's sprite
    ///</summary>
    public class SpriteRenderer : Component
    {
        public Color color = Color.white;
    }

    ///<summary>
    /// An object's collider; while it is off, the object's contacts are not reported
    ///</summary>
    public class PolygonCollider2D : Behaviour
    {
    }

    ///<summary>
    /// The other side of a contact
    ///</summary>
    public class Collision2D
    {
        private readonly GameObject m_Other;

        internal Collision2D(GameObject a_Other)
        {
            m_Other = a_Other;
        }

        public GameObject gameObject { get { return m_Other; } }
        public Rigidbody2D rigidbody { get { return m_Other.rigidbody2D; } }
        public Transform transform { get { return m_Other.transform; } }
    }
}
