using UnityEngine;

namespace Yarn.Unity.Example
{
    /// <summary>
    /// Plays the song of a given name on the AudioSource beside it.
    /// </summary>
    public class MusicSwitcher : MonoBehaviour
    {
        public AudioClip[] songs;

        public void SetSong(string songName)
        {
            foreach (AudioClip song in songs)
            {
                if (song.name == songName)
                {
                    GetComponent<AudioSource>().clip = song;
                    GetComponent<AudioSource>().Play();
                    return;
                }
            }
            Debug.LogWarning("NO SONG NAMED " + songName);
        }
    }
}
