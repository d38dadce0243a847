/*
 * Shows GameManager's user ID in this object's Text each time it is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UserIDText : MonoBehaviour {

	// Use this for initialization
	void OnEnable () {
        Text text = GetComponent<Text>();
        text.text = GameManager.instance.userID.ToString();


    }


}
