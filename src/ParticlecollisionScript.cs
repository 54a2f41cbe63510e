/*
 * When this trigger is entered by an object tagged Mafia, calls that object's
 * MafiaMemberController.HitbyPlayer.
 */
using UnityEngine;

public class ParticlecollisionScript : MonoBehaviour
{
    bool check = false;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Mafia" && !check)
        {
            other.gameObject.GetComponent<MafiaMemberController>().HitbyPlayer();
            Debug.Log("Kill mafia");

        }
    }
}
