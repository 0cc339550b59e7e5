/*
 * Freezes game time while enabled, and on disable restores the time scale it saved at enable.
 */
using UnityEngine;
public class PauseWorld : MonoBehaviour
{
    private float _timeScale;

    private void OnEnable()
    {
        _timeScale = Time.timeScale;
        Time.timeScale = 0;
    }

    private void OnDisable()
    {         
        Time.timeScale = _timeScale;
    }
}
