/*
 * Helpers that deactivate or destroy this object or its parent, and turn the scene's EventSystem
 * on or off; each EventSystem method looks it up with FindObjectOfType on every call.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class AnimationFunction : MonoBehaviour {

	private void NonActive(){
		this.gameObject.SetActive(false);
	}
	
	// 親を削除
	private void ParentDestroy(){
		Destroy(transform.parent.gameObject);
	}

	private void isDestroy(){
		Destroy(this.gameObject);
	}

	/// <summary>
	/// EventSystemを有効
	/// </summary>
	public void EventSystemOn(){

		EventSystem system = FindObjectOfType< EventSystem >();
		system.enabled = true;
	}

	/// <summary>
	/// EventSystemを無効
	/// </summary>
	public void EventSystemOff(){

		EventSystem system = FindObjectOfType< EventSystem >();
		system.enabled = false;
	}

}
