/*
 * Counts down the current level's time limit once a second, shows it as mm:ss in a Text, and
 * raises UIManager's game-over event when it reaches zero. The clock flag lets Update start only
 * one Wait coroutine at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TimerScript : MonoBehaviour {

    public Text text;

    bool clock;
    float mins;
    float secs;

    float timeLeft = 10;

	// Use this for initialization
	void Start () {

        // CurrentLevel is 1-based, so level 1 reads entry 0 of the level setup.
        timeLeft= GamePlayManager.Instance.GamePlayLevelSetup[GameManager.Instance.CurrentLevel-1].Time;

		
	}
	
	// Update is called once per frame
	void Update () {
        if(timeLeft>0 && !clock)
        {
            clock = true;
            StartCoroutine(Wait());
        }
	}

    IEnumerator Wait()
    {
        // The count drops before it is shown, so a limit of 10 first displays 00:09.
        --timeLeft;
        UpdateTimer();
        yield return new WaitForSeconds(1);
        if (timeLeft == 0)
        {

            UIManager.instance.OnGameOverEvent.Invoke();
  
        }
        else
        {
            // At zero the clock stays true and Update's timeLeft > 0 test fails, so no further
            // coroutine starts.
            clock = false;
        }

    }


    void UpdateTimer()
    {
        mins = Mathf.FloorToInt(timeLeft / 60);
        secs = Mathf.FloorToInt(timeLeft % 60);

        // For example, 75 seconds left gives 01:15.
        text.text = string.Format("{0:00}", mins) + ":" + string.Format("{0:00}", secs);

 
    }
}
