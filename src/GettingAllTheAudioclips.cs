using UnityEngine;

public class GettingAllTheAudioclips : MonoBehaviour
{
    public static GettingAllTheAudioclips Instance;

    void Awake()
    {
        Instance = this;
    }

    // Every sound in the scene follows the time scale: slowed in slow motion, normal after.
    public void EffectSound()
    {
        AudioSource[] sources = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < sources.Length; i++)
        {
            sources[i].pitch = Time.timeScale;
        }
    }
}
