/*
 * Holds an equipment piece's level and rarity, and on Awake finds the scene's EquipmentManager for
 * later use.
 */
using UnityEngine;

public class EquipmentBase : MonoBehaviour {

    [SerializeField]
    private int level = 0;
    public int rarity;     //服のレア度

    public EquipmentManager eManager;

    public int Level {
        get { return level; }
        set { level = value; }
    }

    void Awake() {
        eManager = FindObjectOfType<EquipmentManager>();
    }
}
