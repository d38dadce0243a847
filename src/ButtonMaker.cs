/*
 * Base for the button makers: clones a prefab at a position with no rotation, and callers cast the
 * result to GameObject.
 */
using UnityEngine;

public class ButtonMaker : MonoBehaviour {

  protected Object ButtonMake(GameObject prefab, Vector3 position)
  {
    return Instantiate(prefab, position, Quaternion.identity);
  }
}
