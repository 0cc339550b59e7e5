/*
 * Scales the player's input multiplier while enabled and divides it back out on disable, using the
 * player captured at enable so that both steps touch the same player.
 */
using UnityEngine;
public class PlayerInputSensitiviryModifier : MonoBehaviour
{
    [SerializeField]
    private float _sensitivityMultiplier = 1.5f;

    private Player _player;

    private void OnEnable()
    {
        _player = Player.instance;

        if (_player)
        {
            _player.InputMultiplier *= _sensitivityMultiplier;
        }
    }

    private void OnDisable()
    {
        if (_player)
        {
            _player.InputMultiplier /= _sensitivityMultiplier;
        }

        _player = null;
    }
}
