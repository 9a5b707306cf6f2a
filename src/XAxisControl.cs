/*
 * Delegate for an X-axis touch: whether it increments, and the distance.
 */
using UnityEngine;
using UnityEngine.UI;

public delegate void XAxisTouch(bool incrementing, float distance);
