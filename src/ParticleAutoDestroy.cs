using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ParticleSystem particle = GetComponent<ParticleSystem>();
        // Lives for one cycle of the particle system and then removes itself.
        Destroy(this.gameObject, particle.duration);		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
