/*
 * Names a volume's shape as either a box or a sphere.
 */
using UnityEngine;

public enum VolumeShape { BOX, SPHERE };
