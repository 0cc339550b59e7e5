/*
 * Gives the player's transform as the look-at force target, or null when no player instance
 * exists.
 */
using System;

using UnityEngine;

class LookAtPlayerForceRigidbodyModifier : LookAtForceRigidbodyModifier
{
    protected override Transform TargetTransform
    {
        get
        {
            if (Player.instance)
            {
                return Player.instance.Transform;
            }

            return null;
        }
    }
}
