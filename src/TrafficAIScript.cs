/*
 * Pauses the parent's spline movement and stops the tyres turning when a "man", "stone" or
 * Traffic-tagged collider enters this trigger, and resumes both when such a collider leaves. The
 * tyres turn about their local x axis by RotationSpeed degrees each frame, so how fast they spin
 * depends on frame rate.
 */
using UnityEngine;

public class TrafficAIScript : MonoBehaviour {

    public GameObject[] Tyres;
    public  GameObject ParentObject;
 
    public float RotationSpeed = 10f;
    bool RotateTyres = true;

    // Use this for initialization
    void Start () {
		
	}

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "man" || other.gameObject.name == "stone" ||other.gameObject.tag== "Traffic")
        {
            ParentObject.GetComponent<SWS.splineMove>().Pause(0f);

            RotateTyres = false;
        }
        
    }

    /// <summary>
    /// Any single matching exit resumes movement, even if another matching collider is still
    /// inside.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.name == "man" || other.gameObject.name == "stone" || other.gameObject.tag == "Traffic")
        {
            ParentObject.GetComponent<SWS.splineMove>().Resume();

            RotateTyres = true;
        }
            
    }

    // Update is called once per frame
    void Update () {

        if (RotateTyres)
        {
            for (int i = 0; i < Tyres.Length; i++)
            {
                Tyres[i].transform.Rotate(Vector3.right * RotationSpeed);
            }
        }
        

		
	}
}
