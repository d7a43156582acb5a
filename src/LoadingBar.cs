/*
 * Fills a loading bar in small steps and hides its own object once the bar is full.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LoadingBar : MonoBehaviour {

    public Image loading_Bar;

    void Start()
    {
        StartCoroutine(load());
    }
	IEnumerator load()
    {
        while (loading_Bar.fillAmount<1f)
        {
            // Each step adds 0.025 every 0.05 s, so an empty bar takes about 40 steps, roughly 2
            // seconds.
            yield return new WaitForSeconds(.05f);

            loading_Bar.fillAmount += .025f;
        }

        this.gameObject.SetActive(false);
    }
}
