/*
 * Four flick directions plus NO_FLICK, valued 0 to 4 in declaration order.
 */
using UnityEngine;

namespace Swipe
{
    public enum DIRECTION {
        FLICK_UP    ,
        FLICK_DOWN  ,
        FLICK_RIGHT ,
        FLICK_LEFT  ,
        NO_FLICK    ,
    }
}
