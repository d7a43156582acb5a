/*
 * On start, moves the object under the GroupEffects object and destroys it after DestructTime
 * seconds.
 */
using UnityEngine;

public class AutoDestruct : MonoBehaviour {

    public float DestructTime = 2.0f;
	// Use this for initialization
	void Start () {
	
        transform.parent = GameObject.Find("GroupEffects").transform;
        Destroy(this.gameObject,DestructTime);
	}
}
