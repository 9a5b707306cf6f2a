/*
 * Names two engine modes with fixed values, Advance being zero.
 */
using UnityEngine;

public enum EngineType
{
    Default = 1,
    Advance = 0
}
