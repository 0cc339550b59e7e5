using UnityEngine;

class PlayerMagnetRigidbodyModifier : MagnetRigidbodyModifier
{
    /// <summary>
    /// Like the look-at variant, this gives no target when no player instance exists.
    /// </summary>
    protected override Transform MagnetTarget
    {
        get
        {
            return Player.instance ? Player.instance.Transform : null;
        }
    }
}
