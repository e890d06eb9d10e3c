/*
 * Plays every source whose clip name equals the given name exactly; an unknown name plays nothing.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource[] sounds;

    public void Play(string name)
    {
        foreach (AudioSource sound in sounds)
        {
            if (sound.clip.name == name)
            {
                sound.Play();
            }
        }
    }
}
