/*
 * Counts the Fish under this object in Awake, and once AddGet calls reach that count, grants the
 * group bonus on this call and on every later one.
 */
using UnityEngine;

public class FishParent : MonoBehaviour {

    public int belongFishCount = 0;
    public int getBelongCount = 0;

    void Awake()
    {
        //子要素のさかなをカウント
        Fish[] childFish = GetComponentsInChildren<Fish>();
        belongFishCount = childFish.Length;

    }

    public void AddGet() {

        getBelongCount++;
        if (getBelongCount >= belongFishCount){
            ScoreManager.instance.AddAllGetFishGroupBonus();
        }

    }
	
}
