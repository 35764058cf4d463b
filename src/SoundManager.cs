using UnityEngine;

/// <summary>
/// Plays the named clips, or a given one, once on its AudioSource.
/// </summary>
public class SoundManager : MonoBehaviour
{
    public AudioClip[] Clips;
    static SoundManager instance;

    private void Awake()
    {
        instance = this;
    }

    public static void PlaySfx(string name)
    {
        PlaySfx(name, 1f);
    }

    public static void PlaySfx(string name, float volume)
    {
        foreach (AudioClip clip in instance.Clips)
        {
            if (clip.name == name)
                instance.GetComponent<AudioSource>().PlayOneShot(clip, volume);
        }
    }

    public static void PlaySfxClip(AudioClip clip)
    {
        instance.GetComponent<AudioSource>().PlayOneShot(clip);
    }
}
