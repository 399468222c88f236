/*
 * Plays the third entry of clips on this object's AudioSource when the player enters the trigger.
 */
using UnityEngine;

public class AudioController : MonoBehaviour
{
    public AudioClip[] clips;
    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            GetComponent<AudioSource>().clip = clips[2];
            GetComponent<AudioSource>().Play();
        }

    }
}
