/*
 * Decides when a strong cut-in should appear as the run distance grows. It fires first at each
 * configured distance and then at fixed intervals past the last one. The progress lives in
 * compareDistanceNum, so each threshold is returned only once.
 */
using UnityEngine;

[System.Serializable]
public class StartUpCutInDistance
{
    [SerializeField]
    private int[] createCutInDistance; //強演出を発生させる距離 
    [SerializeField]
    private int intervalCutin; //出現間隔 
    private int targetDistance; //次に比較する距離
    private int compareDistanceNum; //配列からとり出すための数字

    /// <summary>
    /// 強演出登場の時に一度だけ返す. 使えないときは0が返る
    /// </summary>
    /// <returns></returns>自分の間合いならば比較している距離数を返す 0なら比較無し
    public int CanCreateCutinDistance(float distance)
    {
        //配列の中の数を超えない
        if (compareDistanceNum < createCutInDistance.Length)
        {
            targetDistance = createCutInDistance[compareDistanceNum];

            // The distance must be strictly greater than the threshold. Only one threshold
            // advances per call, so a jump past several returns them one by one on later calls.
            if (targetDistance < distance)
            {
                compareDistanceNum += 1;
                return targetDistance;
            }
        }
        else
        {
            // For example [100, 300] with interval 500: after both have passed, intervalCount = 1
            // gives 800, then 1300.
            targetDistance = createCutInDistance[createCutInDistance.Length - 1];
            int intervalCount = compareDistanceNum - (createCutInDistance.Length - 1);
            targetDistance += (intervalCount * intervalCutin);
            if (targetDistance < distance)
            {
                compareDistanceNum += 1;
                return targetDistance;
            }
        }
        return 0;
    }
}
