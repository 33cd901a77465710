// Stand-in for the Sprite Manager 2 / EZ GUI asset (SpriteRoot, PackedSprite, SpriteManager, UVAnimation): sprite state and clip timing; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps sprite fields and a clip clock only: PackedSprite.Update ends a pass every
/// frameCount/framerate seconds, lengthened by the SetACCAnimationSpeed divisor, loops for ever
/// when loopCycles is negative, otherwise stops after loopCycles+1 passes and may replay the
/// default clip.
/// </summary>
public class UVAnimation
{
    public enum ANIM_END_ACTION { Do_Nothing, Play_Default_Anim }
    public string name;
    public int index, frameCount = 1, loopCycles = -1;
    public float framerate = 15f;
    public ANIM_END_ACTION onAnimEnd;
}

public class SpriteRoot : MonoBehaviour
{
    public enum ANCHOR_METHOD { TEXTURE_OFFSET, MIDDLE_CENTER, BOTTOM_CENTER }
    public enum WINDING_ORDER { CCW, CW }
    public ANCHOR_METHOD anchor;
    public WINDING_ORDER winding;
    public float width, height;
    public Vector3 offset;
    public int drawLayer;
    public ANCHOR_METHOD Anchor { get { return anchor; } set { anchor = value; } }
    public void SetDrawLayer(int layer) { drawLayer = layer; }
}

public class PackedSprite : SpriteRoot
{
    public List<UVAnimation> animations = new List<UVAnimation>();
    public int defaultAnim;
    public bool AutoBoxCollider = true;
    public float DefaultScale = 1f, DefaultScaleX = 1f, DefaultScaleY = 1f;
    UVAnimation mCur;
    bool mPlaying;
    float mClock, mAccSpeed = 1f;
    int mCycles;

    public UVAnimation GetAnim(string animName) { return animations.Find(a => a.name == animName); }
    public UVAnimation GetCurAnim() { return mCur; }
    public void PlayAnim(string animName) { Play(GetAnim(animName)); }
    public void PlayAnim(int index) { Play(animations.Find(a => a.index == index)); }
    public void StopAnim() { mPlaying = false; }
    public void SetACCAnimationSpeed(float speed) { mAccSpeed = speed > 0 ? speed : 1f; }
    public void CalculatedScale(float x, float y, float force) { DefaultScaleX = x * DefaultScale * force; DefaultScaleY = y * DefaultScale * force; }
    public void ReSizeForResolution(float x, float y, bool keepZ) { transform.localScale = new Vector3(DefaultScaleX * x, DefaultScaleY * y, transform.localScale.z); }

    void Play(UVAnimation a)
    {
        if (a == null) return;
        mCur = a; mPlaying = true; mClock = 0; mCycles = 0;
    }

    void Start() { if (mCur == null) PlayAnim(defaultAnim); }

    void Update()
    {
        if (!mPlaying || mCur.framerate <= 0) return;
        mClock += Time.deltaTime / mAccSpeed;
        if (mClock * mCur.framerate < mCur.frameCount) return;
        mClock = 0;
        if (mCur.loopCycles < 0 || ++mCycles <= mCur.loopCycles) return;
        mPlaying = false;
        if (mCur.onAnimEnd == UVAnimation.ANIM_END_ACTION.Play_Default_Anim) PlayAnim(defaultAnim);
    }
}

public class SpriteManager : MonoBehaviour
{
    public SpriteRoot CreateSprite(GameObject prefab)
    {
        var go = (GameObject)Instantiate(prefab, transform);
        return go.GetComponent<SpriteRoot>();
    }
}
