/*
 * Sets the time scale to zero when the application pauses and restores the saved value on resume,
 * but only once a pause has been seen.
 */
using UnityEngine;

public class PauseWorldOnApplicationPause : MonoBehaviour
{
    private float _timeScale;
    private bool _paused;

    private void OnApplicationPause(bool pause)
    {
        if (pause)
        {
            _paused = true;
            _timeScale = Time.timeScale;
            Time.timeScale = 0;
        }
        else if (_paused)
        {
            Time.timeScale = _timeScale;
        }
    }
}
