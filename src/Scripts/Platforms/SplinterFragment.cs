using UnityEngine;

public class SplinterFragment : MonoBehaviour
{
    private const int c_iLifeLength = 240;

    private int m_iCurrentFrame;
    private int m_iBirthFrame;

    // Use this for initialization
    void Start()
    {
        m_iBirthFrame = Time.frameCount;
        m_iCurrentFrame = m_iBirthFrame;
    }

    // Update is called once per frame
    void Update()
    {
        m_iCurrentFrame = Time.frameCount;
        if (m_iCurrentFrame >= m_iBirthFrame + c_iLifeLength)
        {
            Destroy(gameObject);
        }
    }
}
