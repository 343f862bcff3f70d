/*
 * Plays a clip chosen by name: the first clip in clips whose name matches gets a fresh AudioSource
 * on this object, set from the arguments, at each call; with no match it only logs an error.
 */
using UnityEngine;

public class Mg_Audio : Singleton<Mg_Audio>
{
    public AudioClip[] clips;

    public void Play(string name, float volume, float pitch, bool loop)
    {
        foreach (AudioClip clip in clips)
        {
            if (clip.name == name)
            {
                AudioSource source = gameObject.AddComponent<AudioSource>();
                source.clip = clip;
                source.volume = volume;
                source.pitch = pitch;
                source.loop = loop;
                source.Play();
                return;
            }
        }
        Debug.LogError("There is no audio clip named " + name + ".");
    }
}
