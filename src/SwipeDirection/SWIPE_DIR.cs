/*
 * Swipe directions numbered like a numeric keypad: 8 up, 2 down, 4 left, 6 right, 5 neutral.
 */
using UnityEngine;

namespace SwipeDirection
{
    public enum SWIPE_DIR
    {
        DIRECT_UP = 8,
        DIRECT_RIGHT = 6,
        DIRECT_DOWN = 2,
        DIRECT_LEFT = 4,
        DIRECT_NEUTRAL = 5
    }
}
