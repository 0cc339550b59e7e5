/*
 * Carries no fields; Serializable lets it be serialized as an empty object.
 */
using System;

[Serializable]
public class GameProgressMetadata
{
}
