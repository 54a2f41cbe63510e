/*
 * Plays the death sound, then deactivates this member's object when the player hits it.
 */
using UnityEngine;

public class MafiaMemberController : MonoBehaviour
{
    public void HitbyPlayer()
    {
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance.Death);
        gameObject.SetActive(false);
    }
}
