/*
 * A component with no members, so it adds nothing beyond MonoBehaviour.
 */
using UnityEngine;

public class NekoFoot : MonoBehaviour {

}
