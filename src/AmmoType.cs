/*
 * Names the ammunition kinds; Bullet, being first, is the default value.
 */
using UnityEngine;

public enum AmmoType
{
    Bullet,
    SingleShot,
    DoubleShot,
    None
}
