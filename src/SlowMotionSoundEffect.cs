/*
 * Makes the most recently awakened instance reachable through Instance; SlowStart and SlowEnd each
 * stop the other sound before playing their own.
 */
using UnityEngine;

public class SlowMotionSoundEffect : MonoBehaviour
{
    public static SlowMotionSoundEffect Instance;

    public AudioSource SlowStartSound;
    public AudioSource SlowEndSound;

    void Awake()
    {
        Instance = this;
    }

    public void SlowStart()
    {
        SlowEndSound.Stop();
        SlowStartSound.Play();
    }

    public void SlowEnd()
    {
        SlowStartSound.Stop();
        SlowEndSound.Play();
    }
}
