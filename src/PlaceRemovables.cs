/*
 * Spawns the removable obstacles and their grass on the grid when the saved TownHall value is 0.
 * InitializeRemovables takes each removable's grid cell from its reference transform and creates
 * the object and a grass piece at that cell's node position. PlaceObject then numbers and parents
 * them. The parallel arrays RemovablesPf, GrassTypes, removeablesTransforms and pos_j must have at
 * least as many entries as pos_i.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaceRemovables : MonoBehaviour {

    public Stats stats;

    public GameObject[] RemovablesPf;
    public int[] pos_i;
    public int[] pos_j;
    int zeroZ = 0;

    public GameObject[] GrassRemovablePf;
    public int[] GrassTypes;
    int grassZ = 2;

    public GameObject GroupRemovables;

    GameObject selectedRemovable;
    GameObject selectedRemovableGrass;
    public List<Transform> removeablesTransforms;
    public int removableIndex = -1;

    void Awake (){
		// A missing key reads as 0, so removables spawn whenever no TownHall value has been saved.
		// They are created 0.2 s after Awake rather than during it.
		if (PlayerPrefs.GetInt ("TownHall", 0) == 0) {
			Invoke ("InitializeRemovables", 0.2f);
		}
	}

    public void InitializeRemovables()
    {
        Node[,] tiles = GridManager.instance.nodes;
        Vector3 pos;
        Vector3 newPos;
        Vector3 newPosGrass;
        for (int i = 0; i < pos_i.Length; i++)
        {
            // The preset pos_i and pos_j values are overwritten with the transform's grid
            // dimensions, truncated to ints. Only pos_i's length sets the loop count.
            pos_i[i] = (int)GridManager.instance.GetDimentions(removeablesTransforms[i]).x;
            pos_j[i] = (int)GridManager.instance.GetDimentions(removeablesTransforms[i]).y;

            pos = tiles[pos_i[i], pos_j[i]].position;

            newPos = new Vector3(pos.x, pos.y, zeroZ);

            // The grass sits at z 2 and the removable at z 0, so they are kept at different
            // depths.
            newPosGrass = new Vector3(pos.x, pos.y, grassZ);

            GameObject obj = Instantiate(RemovablesPf[i], newPos, Quaternion.identity);
            GameObject objGrass = Instantiate(GrassRemovablePf[GrassTypes[i]], newPosGrass, Quaternion.identity);

            // PlaceObject reads these two fields, so they must be set before each call.
            selectedRemovable = obj;
            selectedRemovableGrass = objGrass;
            PlaceObject(i, pos_i[i], pos_j[i]);
        }
    }

    void PlaceObject(int currentSelection, int i, int j)
    {
        // The counter starts at -1, so the first object gets index 0. The removable and its grass
        // share the same index.
        removableIndex++;
        RemovableSelector removableSelector = selectedRemovable.GetComponent<RemovableSelector>();
        GrassSelector grassSelector = selectedRemovableGrass.GetComponent<GrassSelector>();

        removableSelector.removableIndex = removableIndex;

        removableSelector.iColumn = i;
        removableSelector.jRow = j;

        grassSelector.grassIndex = removableIndex;

        selectedRemovable.transform.parent = GroupRemovables.transform;
        // The grass is parented to its removable, so it moves and is destroyed along with it.
        selectedRemovableGrass.transform.parent = selectedRemovable.transform;
    }
}
