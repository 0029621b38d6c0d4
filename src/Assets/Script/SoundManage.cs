/*
 * Picks one of the object's AudioSource components at random and keeps it looping while
 * WelcomeManage.isVoiceOpen is true, stopping it when the flag turns false.
 */
using UnityEngine;

public class SoundManage : MonoBehaviour
{
    AudioSource[] audio;
    int n;
    void Start()
    {
        audio = gameObject.GetComponents<AudioSource>();
        // The integer Range excludes 5, so the index is 0..4 and the object needs at least five
        // AudioSource components.
        n = Random.Range(0, 5);
    }

    void Update()
    {
        if (WelcomeManage.isVoiceOpen && !audio[n].isPlaying)
        {
            audio[n].Play();
            audio[n].loop = true;
        }
        else if (!WelcomeManage.isVoiceOpen && audio[n].isPlaying)
        {
            audio[n].Stop();
        }
    }
}
