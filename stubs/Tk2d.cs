// Stand-in for 2D Toolkit (tk2d), a renderer plug-in that is not rebuilt here: plain components holding
// what the scripts read and write. The animator plays: its CurrentFrame moves on one a frame.
using UnityEngine;

public class tk2dSprite : Component
{
    public Color color = Color.white;
    public Vector3 scale = new Vector3(1, 1, 1);
}

public class tk2dTiledSprite : Component
{
    public Color color = Color.white;
}

public class tk2dCamera : Component
{
    public float ZoomFactor = 1f;
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public int CurrentFrame;

    public void SetFrame(int currFrame)
    {
        CurrentFrame = currFrame;
    }

    void Update()
    {
        CurrentFrame++;
    }
}
