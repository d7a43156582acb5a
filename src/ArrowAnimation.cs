using UnityEngine;
using UnityEngine.UI;

public class ArrowAnimation : MonoBehaviour {

    public Image Arrow;

    public Sprite ArrowSprite;

    public Transform startPosistion;
    public Transform endPosistion;


    /// <summary>
    /// The tween restarts from the start point on each enable, so it never resumes mid-way, and
    /// the chain left from before is cancelled.
    /// </summary>
    void OnEnable()
    {
        LeanTween.cancel(this.gameObject);
        this.transform.position = startPosistion.position;
        StartPointing();
    }
    public void StartPointing()
    {        
        // Each leg takes 0.7 s, and the completion callback chains the next loop forever.
        LeanTween.move(this.gameObject, endPosistion, 0.7f).setOnComplete(()=> {
            LeanTween.move(this.gameObject, startPosistion, 0.7f).setOnComplete(StartPointing);
        });
    }
}
