/*
 * When an object named "man" or "stone" enters this trigger, it reports one collected stone to
 * UIManager and hides this object.
 */
using UnityEngine;

public class StoneCollectingScript : MonoBehaviour {

    bool check = true;

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "man" || other.gameObject.name == "stone")
        {
            // The check flag stops a second count if another matching collider enters before the
            // object is deactivated.
            if (check)
            {
                check = false;
                UIManager.instance.OnStoneCollectedEvent.Invoke();
                this.gameObject.SetActive(false);
            }

        }
    }
}
