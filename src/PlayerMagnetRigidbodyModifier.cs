using UnityEngine;

class PlayerMagnetRigidbodyModifier : MagnetRigidbodyModifier
{
    /// <summary>
    /// Unlike the look-at variant, this does not check that the player instance exists.
    /// </summary>
    protected override Transform MagnetTarget
    {
        get
        {
            return Player.instance.Transform;
        }
    }
}
