/*
 * Holds per-piece grass state fields for other code to read and set.
 */
using UnityEngine;

public class GrassSelector : MonoBehaviour {

	public  int grassIndex=-1;
	public bool inCollision=false;
    public bool isDestroyed;
    public int grassType;
    public string structureClass;
}
