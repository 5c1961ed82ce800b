/*
 * Plays a footstep sound for whatever walks on this landscape, through the object's AudioSource.
 * Start loads the step clip into that source, and PlayStepSFX then starts playback, checking that
 * the clip is ready only until that check first passes.
 */
using UnityEngine;

//Currently the landscapes are what player walks on
public class Landscape : MonoBehaviour
{
    public AudioClip m_ASStepSFX;

    /// <summary>
    /// Set once the clip has passed its readiness check; after that, calls skip the check and go
    /// straight to playback.
    /// </summary>
    private bool m_bAudioPlayReady;

    // Use this for initialization
    void Start()
    {
        m_bAudioPlayReady = false;

        if (m_ASStepSFX != null)
        {
            audio.clip = m_ASStepSFX;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool PlayStepSFX()
    {
        if (m_ASStepSFX != null)
        {
            if (m_bAudioPlayReady)
            {
                // A step that is still sounding is not restarted, and the call still reports
                // success.
                if (audio.isPlaying)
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
                if (audio.clip.isReadyToPlay)
                {
                    m_bAudioPlayReady = true;
                    audio.Play();

                    return true;
                }
                else
                {
                    // The flag stays false here, so the next call checks readiness again.
                    Debug.Log(this + " was unable to play audio clip.");

                    return false;
                }
            }
        }
        else
        {
            return false;
        }
    }
}
