/*
 * Shows a bonus score as a row of digit objects. It restarts the parent's animation, clears old
 * digits, then spawns one digit per decimal place, 24 units apart.
 */
using UnityEngine;

public class PerFectBonusMaker : MonoBehaviour {

    private float numberWidth = 24;

    [SerializeField]
    private GameObject perfectBonusNumber;
    [SerializeField]
    private GameObject parentObject;

	void Start () {
		
	}
	
	void Update () {
		
	}

    public void MakeNumberObject(int score)
    {
        Debug.Log("ボーナス = " +score);
        // A zero score shows nothing and leaves any previous digits in place.
        if (score == 0)
        {
            return;
        }

        parentObject.GetComponent<Animator>().enabled = true;

        // Switching the object off and on restarts its Animator.
        parentObject.SetActive(false);  //無効
        parentObject.SetActive(true);   //有効 リセット

        if (transform.childCount > 0)
        {
            foreach (Transform child in transform)
            {
                // Destroy is deferred to the end of the frame, so the old digits vanish after the
                // new ones are added.
                Destroy(child.gameObject);
            }
        }

        string score_str = string.Empty + score;

        int length = score_str.Length;

        for (int i = 0; i < length; i++)
        {
            // This position is local, because SetParent is called with worldPositionStays false.
            GameObject obj = Instantiate(perfectBonusNumber, new Vector3(numberWidth * i, 0, 0), Quaternion.identity);
            
            obj.transform.SetParent(transform, false);
            NumberImage numberImage = obj.GetComponent<NumberImage>();
            // For example, score 305 has length 3, giving place values 100, 10 and 1 for i = 0, 1
            // and 2.
            numberImage.NumberImageInstanceUpadte(score, GetDigitNum(length - i), obj);
        }
    }

    /// <summary>
    /// Returns 10 to the power length - 1, so 1 for a length of 1 or less.
    /// </summary>
    int GetDigitNum(int length)
    {
        int placeValue = 1;

        if (length == 1)
        {
            placeValue = 1;
        }
        else
        {
            for (int i = 0; i < length - 1; i++)
            {
                placeValue *= 10;
            }
        }

        return placeValue;
    }

}
