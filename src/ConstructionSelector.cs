using UnityEngine;

/// <summary>
/// A building under construction, holding the structure that it becomes.
/// </summary>
public class ConstructionSelector : MonoBehaviour {

    public GameObject structure;

    void Start()
    {
        TutorialScript.Instance.constructionSelector = this;
    }

    /// <summary>
    /// Ends the construction at once: the finished structure shows and the site goes.
    /// </summary>
    public void Finish()
    {
        structure.SetActive(true);
        Destroy(gameObject);
    }
}
