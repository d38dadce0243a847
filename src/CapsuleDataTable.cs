/*
 * Gathers its EquipmentData children at Awake, sets size to their count, and resolves an entry
 * index to a key through EquipmentDataManager.
 */
using UnityEngine;

public class CapsuleDataTable : MonoBehaviour
{
	public enum Rarity
	{
		RARE_ONE = 0,
		RARE_TWO = 1,
		RARE_THREE = 2,
		RARE_FOUR = 3,
	}

	[SerializeField] public Rarity rarity;

	EquipmentData[] equipmentData;

	public int size;

	void Awake()
	{
		equipmentData = GetComponentsInChildren<EquipmentData>();
		size = equipmentData.Length;
	}

	void Update()
	{
	}

	public string GetEquipmentDataKey(int id)
	{
		// LocalKey goes through int.Parse, so it must hold an integer string or this throws
		// FormatException.
		return EquipmentDataManager.Instance.GetEquipmentDataKey(equipmentData[id].Id,int.Parse(equipmentData[id].LocalKey));
	}
}
