/*
 * Delegate for a Y-axis touch: whether it increments, and the distance.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void YAxisTouch(bool incrementing, float distance);
