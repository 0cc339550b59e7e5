/*
 * Multiplies the global time scale while enabled and divides the same factor back out when
 * disabled.
 */
using UnityEngine;

public class SlowWorld : MonoBehaviour
{
    [SerializeField]
    private float _timeMultiplier = .5f;

    private void OnEnable()
    {
        Time.timeScale *= _timeMultiplier; 
    }

    private void OnDisable()
    {
        Time.timeScale /= _timeMultiplier;
    }
}
