/*
 * Opens and closes the shop panel. ShowShop activates it, tweens it to the show position in 0.3 s
 * and turns on the background. HideShop turns both off and starts a 0.1 s move back to the hide
 * position. Both play the click sound.
 */
using UnityEngine;

public class ShopAnimationController : MonoBehaviour
{
    public Transform shopShowPlace;
    public Transform shopHidePlace;

    public GameObject shopRef;
    public GameObject Bg;

    public void ShowShop()
    {

        shopRef.SetActive(true);
        LeanTween.move(shopRef, shopShowPlace.position, .3f);
        MusicManager.instance.Click();
        Bg.SetActive(true);
    }
    public void HideShop()
    {
        Bg.SetActive(false);
        shopRef.SetActive(false);
        LeanTween.move(shopRef, shopHidePlace.position, .1f);
        MusicManager.instance.Click();
    }
}
