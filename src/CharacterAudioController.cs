/*
 * Plays named sounds through this character's own audio source, via the shared audio manager.
 */
using UnityEngine;

public class CharacterAudioController : MonoBehaviour {
    public AudioSource characterAudioSource;

    void Start() {
        
    }

    public void PlayAudio(string key) {
        AudioManager.PlayOneShotAudio(characterAudioSource, key, -1f, false);
    }
}
