using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the structure table, one row per structure index read from structures.csv, each row
/// mapping a column name to its text, and each structure's patch size.
/// </summary>
public class StructureCreator : MonoBehaviour {

    public List<Dictionary<string, string>> structures = new List<Dictionary<string, string>>();
    public int[] grassTypes;

    // The structure last opened with ReSelect.
    public GameObject selectedStructure;

    void Awake()
    {
        string[] lines = File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, "structures.csv"));
        string[] columns = lines[0].Split(',');
        grassTypes = new int[lines.Length - 1];
        for (int i = 1; i < lines.Length; i++)
        {
            string[] cells = lines[i].Split(',');
            Dictionary<string, string> row = new Dictionary<string, string>();
            for (int c = 0; c < columns.Length; c++)
            {
                row[columns[c]] = cells[c];
            }
            structures.Add(row);
            grassTypes[i - 1] = int.Parse(row["GrassType"]);
        }
    }

    /// <summary>
    /// Sets down the structure last opened: its grass no longer moves.
    /// </summary>
    public void OK()
    {
        selectedStructure.GetComponentInChildren<GrassCollider2D>().isMoving = false;
    }
}
