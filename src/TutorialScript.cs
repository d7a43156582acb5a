/*
 * Runs a step-by-step tutorial from the TutorialData list. ShowTutorial types a step's message
 * letter by letter, then increases tutorialIndex, so the step on screen is always at tutorialIndex
 * - 1. Once typing ends, either the Next button is enabled or the step's required buttons are
 * walked one by one with the hand pointer, tracked by buttonsIndex. After a step's last button, or
 * on Next, NextStep shows the following step. When no steps remain or the tutorial is off, it
 * saves, sets the stored flags and resets the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// One button a step needs the player to press, with the transform the hand pointer moves to.
/// </summary>
[System.Serializable]
public class ButtonsToBeClicked
{
    public Transform HandPosition;
    public GameObject RequiredButton;
}

[System.Serializable]
public class TutorialData
{
    [TextArea]
    public string MessageLine;
    public List<ButtonsToBeClicked> ButtonsToBeClicked;

    
}

public class TutorialScript : MonoBehaviour
{
    public SaveLoadMap saveLoadMap;
    /// <summary>
    /// Only the first instance to wake claims this; later instances leave it unchanged.
    /// </summary>
    public static TutorialScript Instance;
    public List<TutorialData> TutorialData;
    [HideInInspector]
    public ConstructionSelector constructionSelector;
    public GameObject Camera, Hand, Character;
    public bool isTutorialOn;
    public int  tutorialIndex;

    [SerializeField]
    GameObject TutorialObject;
    [SerializeField]
    Text MessageText;
    [SerializeField]
    Button NextButton;

    [SerializeField]
    Image BlockingSheet;

    [SerializeField]
    Sprite BlockingSheetFullDark;

    [SerializeField]
    Sprite BlockingSheetWithHole;
    public StructureSelector structureSelectorofTownHall;
    /// <summary>
    /// Position within the current step's ButtonsToBeClicked; ShowTutorial resets it to 0.
    /// </summary>
    int buttonsIndex;



    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
    }

    /// <summary>
    /// A first game, with the saved "Tutorial" still 0, starts the tutorial at its first step.
    /// </summary>
    void Start ()
    {
        if (PlayerPrefs.GetInt("Tutorial", 0) == 0)
        {
            ShowTutorial();
        }
    }

    public void ShowTownHall()
    {
        structureSelectorofTownHall.ReSelect();
    }

    public void Finish()
    {
        constructionSelector.Finish();
    }

    public void ChangeBlockingSheetToFullBlack()
    {
        BlockingSheet.sprite = BlockingSheetFullDark;
    }

    public void ChangeBlockingSheetWithHole()
    {
        BlockingSheet.sprite = BlockingSheetWithHole;
    }

    public void ShowTutorial()
    {
        
        // When isTutorialOn is false nothing is shown and tutorialIndex stays unchanged.
        if (isTutorialOn == true)
        {
            TutorialObject.SetActive (true);
            StartCoroutine (TypeWriter(TutorialData[tutorialIndex].MessageLine));
            tutorialIndex++;
            buttonsIndex = 0;
        }
      
    }

    void HideTutorial()
    {
        saveLoadMap.SaveGameAfterTutorial();
        PlayerPrefs.SetInt("TownHall", 1);
        PlayerPrefs.SetInt("Tutorial", 1);

        TutorialObject.SetActive(false);
    }

    public void NextStepClick()
    {
        StartCoroutine(NextStep());
    }

    IEnumerator NextStep()
   
    {
        // Short delay before acting on the click.
        yield return new WaitForSeconds(0.1f);
        if (isTutorialOn == true && tutorialIndex < TutorialData.Count)
        {
            // When tutorialIndex is 10 (step 9 on screen, step 10 next) and buttonsIndex is 1, the
            // next step waits 3 more seconds.
            if(tutorialIndex == 10 && buttonsIndex == 1)
            {
                Debug.Log("wait");
                yield return new WaitForSeconds(3f);
            }
            ShowTutorial();
            MusicManager.instance.Click();
        }
        else
        {
            HideTutorial();
            // Ending zooms out to 0.3 and moves the camera to a fixed point, overriding any
            // earlier ChangeCameraPosition.
            Camera.GetComponent<tk2dCamera>().ZoomFactor = 0.3f;
            Camera.transform.position = new Vector3(-1000, 8000, -10);
            
        }

    }

    void ShowHandAtPosition (Transform trans)
    {
        Hand.SetActive(true);
        Hand.transform.position = trans.position;
    }

    void HideHand()
    {
        Hand.SetActive(false);
    }


    public void pressToolBuilderFinishNow()
    {

        // Hides the current required button, then after 2.3 seconds runs PressedRequiredButton as
        // if it had been pressed.
        TutorialData[tutorialIndex - 1].ButtonsToBeClicked[buttonsIndex].RequiredButton.SetActive(false);
        StartCoroutine(Waiting());

    }

    

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(2.3f);
        PressedRequiredButton();
    }


    public void PressedRequiredButton()
    {
        HideHand();
        NextButton.interactable = true;


        // Example: with 3 buttons and buttonsIndex 0, 3 > 1 so the hand moves to button 1; at
        // buttonsIndex 2, 3 > 3 fails and the step may end.
        if (TutorialData[tutorialIndex - 1].ButtonsToBeClicked.Count > buttonsIndex + 1)
        {
            TutorialData[tutorialIndex - 1].ButtonsToBeClicked[buttonsIndex].RequiredButton.SetActive(false);
            buttonsIndex++;
            TutorialData[tutorialIndex - 1].ButtonsToBeClicked[buttonsIndex].RequiredButton.SetActive(true);
            ShowHandAtPosition(TutorialData[tutorialIndex - 1].ButtonsToBeClicked[buttonsIndex].HandPosition);
        }
        else if (TutorialData[tutorialIndex - 1].ButtonsToBeClicked[buttonsIndex].RequiredButton.activeSelf)
        {
            // Runs only while the last button is still active, so a second press after it is
            // hidden does nothing more.
            TutorialData[tutorialIndex - 1].ButtonsToBeClicked[buttonsIndex].RequiredButton.SetActive(false);
            Character.SetActive(true);
            // Next stays disabled until the following step finishes typing.
            NextButton.interactable = false;
            StartCoroutine(NextStep());
        }
    }

    public void ChangeCameraPosition(Transform trans)
    {
        Camera.GetComponent<tk2dCamera>().ZoomFactor = 0.55f;
        Camera.transform.position = trans.position;
    }

    public void ZoomBack()
    {
        Camera.GetComponent<tk2dCamera>().ZoomFactor = 0.2f;
    }

    IEnumerator TypeWriter (string msg)
    {
       
        NextButton.interactable = false;
        // Adds one character every 0.01 seconds, so a 100-character line takes at least about one
        // second.
        char[] msgChar = msg.ToCharArray ();
        string temp = string.Empty;
        for (int i = 0; i < msgChar.Length; i++)
        {
            temp  += msgChar[i];
            MessageText.text = temp;
           
            yield return new WaitForSeconds(0.01f);
        }

        // Steps with required buttons hide the character and point the hand at button 0; steps
        // without any simply enable Next.
        if (TutorialData[tutorialIndex - 1].ButtonsToBeClicked.Count > 0)
        {
            Character.SetActive(false);
            TutorialData[tutorialIndex - 1].ButtonsToBeClicked[buttonsIndex].RequiredButton.SetActive(true);
            ShowHandAtPosition(TutorialData[tutorialIndex - 1].ButtonsToBeClicked[buttonsIndex].HandPosition);
        }
        else
        {
            NextButton.interactable = true;
        }
       
    }
}
