/*
 * Declares internal enums naming four directions, nine stunts and four move types.
 */
using UnityEngine;

internal enum Direction { Left, Right, Up, Down }

internal enum StuntName { Rotate, Tuck, Twist, Stretch, WideLegs, TuckFlip, TwistFlip, StretchFlip, WideLegFlip }

internal enum MoveType { None, Standard, Advance, Base }
