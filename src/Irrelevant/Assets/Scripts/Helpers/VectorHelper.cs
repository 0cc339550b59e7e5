/*
 * Maps 2D vectors onto the 3D XZ plane with Y set to zero, and back by dropping Y.
 */
using System;
using UnityEngine;

namespace Irrelevant.Assets.Scripts.Helpers
{
    public class VectorHelper
    {
        public static Vector3 Convert(Vector2 v2D)
        {
            return new Vector3(v2D.x, 0, v2D.y);
        }

        public static Vector2 Convert(Vector3 v3D)
        {
            return new Vector2(v3D.x, v3D.z);
        }
    }
}
