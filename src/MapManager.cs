/*
 * Switches between the map view and the gameplay UI by toggling three assigned objects.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapManager : MonoBehaviour {

	[SerializeField]
	GameObject MapCamera;
	[SerializeField]
	GameObject MapUI;
	[SerializeField]
	GameObject GamePlayUI;
	
	
	public void ShowMapClicked()
	{
		MapCamera.SetActive (true);
		MapUI.SetActive (true);
		GamePlayUI.SetActive (false);
	}
	
	/// <summary>
	/// Exactly reverses ShowMapClicked, so gameplay is visible again.
	/// </summary>
	public void HideMapClicked()
	{
		MapCamera.SetActive (false);
		MapUI.SetActive (false);
		GamePlayUI.SetActive (true);
	}
}
