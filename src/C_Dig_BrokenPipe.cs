/*
 * Starts a looping water clip on the assigned audio source when WaterOut is received, and clears
 * the clip in StopWaterAudio.
 */
using UnityEngine;

public class C_Dig_BrokenPipe : MonoBehaviour
{
    public AudioSource brokenPipeAudioSource;
    public AudioClip waterLoop;

    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void WaterOut()
    {
        // Repeated calls do nothing while the clip is already set, so playback is not restarted
        // each time.
        if (brokenPipeAudioSource.clip != waterLoop)
        {
            brokenPipeAudioSource.clip = waterLoop;
            brokenPipeAudioSource.Play();
        }
    }

    void StopWaterAudio()
    {
        // Clearing the clip lets the next WaterOut call pass its check and play again.
        brokenPipeAudioSource.clip = null;
    }
}
