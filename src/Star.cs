/*
 * Once die is set, fades a star out while it drifts upward and grows slightly, then destroys it.
 */
using UnityEngine;

public class Star : MonoBehaviour {

    public bool die=false;
    public float alpha=1.0f;
    public float scale=1.0f;
	// Use this for initialization
	void Start () {
	
        transform.parent=GameObject.Find("GroupEffects").transform;
	}

	void FixedUpdate () {
        if (die)
        {
            // Alpha falls by 0.0008 per fixed step, so starting from 1.0 the fade takes about 1250
            // steps and rises about 125 units.
            if(alpha>0.0f)
            {
                scale+=0.0001f;
                alpha-=0.0008f;
                transform.position+=new Vector3(0f,0.1f,0.0f);
                gameObject.GetComponent<tk2dSprite>().scale=new Vector3(scale,scale,1.0f);
                Color color=gameObject.GetComponent<tk2dSprite>().color;
                gameObject.GetComponent<tk2dSprite>().color=new Color(color.r,color.g,color.b,alpha);
                //start fading and going up.
            }
            else
            {
                // Runs on the first fixed step after alpha reaches zero or below.
                Destroy(this.gameObject);
            }
        }

	}
}
