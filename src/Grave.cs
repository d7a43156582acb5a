/*
 * On start, moves the object under GroupEffects and pushes the third child's z slightly forward,
 * depending on the second child's height.
 */
using UnityEngine;

public class Grave : MonoBehaviour {
	
    int zeroZ;
	// Use this for initialization
	void Start () {
	
        Vector3 posBoard = transform.GetChild(1).position;
        Vector3 posPivot = transform.GetChild(2).position;
        
        // For example, a y of 0 gives 10/3300, about 0.003; zeroZ stays 0, so z becomes -zOffset.
        float zOffset=10f/(posBoard.y+3300f);
        transform.parent=GameObject.Find("GroupEffects").transform;
        transform.GetChild(2).position=new Vector3(posPivot.x,posPivot.y,zeroZ-zOffset);
    }
}
