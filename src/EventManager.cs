/*
 * Holds five parameterless UnityEvents, created with the component, so listeners can be added or
 * the events invoked without null checks.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventManager : MonoBehaviour
{
    public UnityEvent OnGamePauseEvent = new UnityEvent();
    public UnityEvent OnPlayerPowerLossEvent = new UnityEvent();
    public UnityEvent OnGameOverEvent = new UnityEvent();
    public UnityEvent OnLevelUpEvent = new UnityEvent();
    public UnityEvent OnStoneCollectedEvent = new UnityEvent();
}
