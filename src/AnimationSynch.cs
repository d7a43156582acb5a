/*
 * Keeps animator B in step with animator A by copying A's current frame onto B every five seconds.
 */
using UnityEngine;

public class AnimationSynch : MonoBehaviour {
	public tk2dSpriteAnimator animatorA;
	public tk2dSpriteAnimator animatorB;
	void Start () {
        InvokeRepeating("SynchAnimations",5.0f,5.0f);
    }

    void SynchAnimations()
    {
        animatorB.SetFrame(animatorA.CurrentFrame);
    }

	// Update is called once per frame
	void Update () {
		
	}
}
