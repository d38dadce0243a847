/*
 * Exposes a public method that closes the running application through Application.Quit.
 */
using UnityEngine;

public class ErrorInfomation : MonoBehaviour {


    public void Quit()
    {
        Application.Quit();
    }
	


}
