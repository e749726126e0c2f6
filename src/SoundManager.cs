/*
 * Plays sounds through a single AudioSource. clips is indexed by the Sound enum's integer value,
 * so its order must follow the enum.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public enum Sound
    {
        Select, Good_Feedback, Bad_Feedback, Good_Score, Bad_Score, OutOfTime
    }

    public AudioClip[] clips;

    public AudioSource source;

    void Awake()
    {
        Instance = this;
    }

    public void PlaySound(Sound sound)
    {
        source.clip = clips[(int)sound];
        source.Play();
    }
}
