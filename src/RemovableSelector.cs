using UnityEngine;

public class RemovableSelector : MonoBehaviour {

	/// <summary>
	/// Starts at -1 until an index is assigned.
	/// </summary>
	public int removableIndex = -1;
	public int iColumn;
	public int jRow;
	public bool inCollision = false;
    public bool isDestroyed;
}
