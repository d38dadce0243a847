/*
 * Scales the rareProbability weights to percentages at Awake and draws random entries from the
 * CapsuleDataTable children below this object; GetCapsule picks a uniform index within one table,
 * while GetProbablyValue only reports a precomputed percent.
 */
using UnityEngine;
using System;

public class CapsuleData : MonoBehaviour
{
	[SerializeField]
	public float[] rareProbability;

	float[] probablityPercent;

	CapsuleDataTable[] capsuleDataTable;

	void Awake()
	{

		//最大の成分を取得
		capsuleDataTable = GetComponentsInChildren<CapsuleDataTable>();

		// The weights must sum above zero: {1, 3} sums to 4, the scale is 100 / 4 = 25, and the
		// percents are 25 and 75.
		float MaxProbability = 0.0f;
		probablityPercent = new float[rareProbability.Length];

		for (int i = 0; i < rareProbability.Length; ++i)
		{
			MaxProbability += rareProbability[i];
		}

		MaxProbability = 100.0f / MaxProbability;

		for (int i = 0; i < rareProbability.Length; ++i)
		{
			probablityPercent[i] = rareProbability[i] * MaxProbability;
			Debug.Log(probablityPercent[i]);
		}
	}

	public float GetProbablyValue(int id)
	{
		return probablityPercent[id];
	}

	public string GetCapsule(int tableId)
	{
		// Integer Random.Range excludes its upper bound, so the index falls in 0..size-1.
		int i = UnityEngine.Random.Range(0, capsuleDataTable[tableId].size);
		Debug.Log("" + i + "番がでました");
		return capsuleDataTable[tableId].GetEquipmentDataKey (i);
	}

	public CapsuleDataTable GetCapsuleDataTable(int tableId)
	{
		return capsuleDataTable [tableId];
	}

}
