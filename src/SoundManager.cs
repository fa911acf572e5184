/*
 * Plays effects as one-shots on SoundSource and puts WinMusic on MusicSource, so starting the
 * music leaves the effect source alone.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    [Tooltip("Источник для звуков")]
    public AudioSource SoundSource;
    [Tooltip("Источник для музыки")]
    public AudioSource MusicSource;
    [Tooltip("Музыка победы")]
    public AudioClip WinMusic;

    public void PlaySounds(AudioClip Clip)
    {
        SoundSource.PlayOneShot(Clip);
    }
    public void MusicToWin()
    {
        MusicSource.clip = WinMusic;
        MusicSource.Play();
    }
}
