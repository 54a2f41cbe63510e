/*
 * Swaps the player between man and stone by toggling the two child objects and Converted2Stone.
 * Turning to stone also plays a sound and starts TimerConvertBtn as a coroutine owned by the
 * UIManager, not by this player. Turning back also hides the effects.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour
{
    public GameObject Man, Stone, Effects;

    public bool Converted2Stone;

    public void Convert2Stone()
    {
        Stone.SetActive(true);
        Man.SetActive(false);
        Converted2Stone = true;
        SoundManager.Instance.PlayEffect(AudioClipsSource.Instance.Convert);
        UIManager.instance.StartCoroutine(UIManager.instance.TimerConvertBtn());
    }

    public void Convert2Man()
    {
        Man.SetActive(true);
        Stone.SetActive(false);
        Converted2Stone = false;
        TurnOnOffEffects(false);
    }

    public void TurnOnOffEffects(bool on)
    {
        Effects.SetActive(on);
    }
}
