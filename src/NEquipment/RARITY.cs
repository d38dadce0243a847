/*
 * Four equipment rarity tiers, valued 0 through 3 in declaration order.
 */
using UnityEngine;

namespace NEquipment
{
    public enum RARITY {
        RARITY_ONE,
        RARITY_TWO,
        RARITY_THREE,
        RARITY_FOUR
    }
}
