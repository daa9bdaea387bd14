using UnityEngine;

/// <summary>
/// The player's sounds: gunSounds is the current weapon's shot sound (set by HandleShooting before each shot), effects
/// are clips played by name through effectsSource (HandleShooting asks for "empty_gun").
/// </summary>
public class CharacterAudioManager : MonoBehaviour {

    public static CharacterAudioManager Instance;

    public AudioSource gunSounds;
    public AudioSource effectsSource;
    public AudioClip[] effects;

    void Awake()
    {
        Instance = this;
    }

    // One shot each call, so the two guns of a left-hand weapon are both heard.
    public void PlayGunSound()
    {
        gunSounds.PlayOneShot(gunSounds.clip, 1);
    }

    public void PlayEffect(string name)
    {
        for (int i = 0; i < effects.Length; i++)
        {
            if (effects[i].name == name)
            {
                effectsSource.PlayOneShot(effects[i], 1);
                return;
            }
        }
    }
}
