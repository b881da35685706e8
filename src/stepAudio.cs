/*
 * Plays stepSE once on the required AudioSource whenever play is called, as EnemyMain does for
 * collisions off layer 8.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class stepAudio : MonoBehaviour
{
    public bool step;
    public AudioClip stepSE;

    public void Start()
    {
        step = false;
    }

    public void Update()
    {

    }

    public void play()
    {
        audio.PlayOneShot(stepSE);
    }

    public void Main()
    {
    }
}
