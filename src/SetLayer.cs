using UnityEngine;

public class SetLayer : MonoBehaviour {

	// Use this for initialization
	void Start () {

	    // Needs a ParticleSystem on this object; its renderer draws on Foreground.
	    GetComponent<ParticleSystem>().GetComponent<Renderer>().sortingLayerName="Foreground";
	}
}
