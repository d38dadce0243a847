/*
 * When a Section-tagged collider leaves this trigger, asks the SectionFactory found at Start to
 * load the next section.
 */
using UnityEngine;

public class SectionStart : MonoBehaviour {

    SectionFactory sectionFactory;

	// Use this for initialization
	void Start ()
    {
        sectionFactory = FindObjectOfType<SectionFactory>();
	}

    void OnTriggerExit2D(Collider2D coll)
    {

        if (coll.tag == "Section")
        {
            sectionFactory.LoadNewSection();
        }
    }
}
