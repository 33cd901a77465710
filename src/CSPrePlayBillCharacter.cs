/*
 * Unity components that show characters. CSObjectSprite drives a PackedSprite taken from its own
 * GameObject in Awake: it plays named animations, turns the facing by changing the winding order,
 * tints the material, places overlay child sprites, and runs a delayed death effect that then
 * deactivates the object. CSObjectSpriteMG wraps a SpriteManager, and most of its overrides only
 * log in debug builds, with PlayAnim returning false. FbxPlayer plays four serialized clips on the
 * legacy Animation component. Each class calls Release from OnDestroy.
 */
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using UnityEngine;

public class CSObjectSprite : CSCharacterObjectInfo
{
    /// <summary>
    /// Set in Awake and null when the GameObject has no PackedSprite, which is why most methods
    /// check it first.
    /// </summary>
    private PackedSprite _sprite;

    public CSObjectSprite()
    {
    }

    public PackedSprite Sprite => _sprite;

    /// <summary>
    /// Key handed to the particle manager when the delayed death effect fires.
    /// </summary>
    public string DeadEffectKeyName { get; set; }

    private void Awake()
    {
        _sprite = GetComponent<PackedSprite>();
    }

    private void OnDestroy()
    {
        Release();

        // Stopped by name because ShowDeadEffect starts it with the string overload, which is the
        // only kind StopCoroutine(string) can stop.
        StopCoroutine("IEnumShowDeadEffect");
    }

    protected override void Release()
    {
        OnRelease();
    }

    public override ObjectType GetObjectType()
    {
        return ObjectType.SPRITE;
    }

    public override void SetMaterialColor(Color color)
    {
        if (_sprite != null && _sprite.GetComponent<Renderer>() != null && _sprite.GetComponent<Renderer>().material != null)
        {
            _sprite.GetComponent<Renderer>().material.color = color;
            return;
        }
    }

    /// <summary>
    /// An unknown name returns false and leaves the current animation running.
    /// </summary>
    public override bool PlayAnim(string aniName)
    {
        if (_sprite != null && _sprite.GetAnim(aniName) != null)
        {
            _sprite.StopAnim();
            _sprite.PlayAnim(aniName);
            return true;
        }

        return false;
    }

    /// <summary>
    /// Returns false without changes when aniName is already playing. StopAnim runs before the
    /// lookup, so an unknown name stops the current animation and still returns false. aniTime is
    /// written into the clip's framerate.
    /// </summary>
    public override bool PlayAnim(string aniName, float aniTime)
    {
        if (_sprite != null)
            if (_sprite.GetCurAnim() == null || _sprite.GetCurAnim().name != aniName)
            {
                _sprite.StopAnim();

                if (_sprite.GetAnim(aniName) != null)
                {
                    _sprite.GetAnim(aniName).framerate = aniTime;
                    _sprite.PlayAnim(aniName);
                    return true;
                }
            }

        return false;
    }

    /// <summary>
    /// Does nothing when aniName is already current. Otherwise the clip is set to run zero loop
    /// cycles and then fall back to the default animation.
    /// </summary>
    public override void PlayAnimOnce(string aniName)
    {
        if (_sprite != null)
            if (_sprite.GetCurAnim() == null || _sprite.GetCurAnim().name != aniName)
            {
                _sprite.StopAnim();

                if (_sprite.GetAnim(aniName) != null)
                {
                    _sprite.GetAnim(aniName).onAnimEnd = UVAnimation.ANIM_END_ACTION.Play_Default_Anim;
                    _sprite.GetAnim(aniName).loopCycles = 0;
                    _sprite.PlayAnim(aniName);
                }
            }
    }

    /// <summary>
    /// LEFT maps to CW and RIGHT to CCW, and any other direction leaves the winding as it is.
    /// </summary>
    public override void SetDirect(SGDirection direct)
    {
        if (_sprite == null) return;

        switch (direct)
        {
            case SGDirection.LEFT:
                _sprite.winding = SpriteRoot.WINDING_ORDER.CW;
                break;
            case SGDirection.RIGHT:
                _sprite.winding = SpriteRoot.WINDING_ORDER.CCW;
                break;
        }
    }

    public override void FadeIn()
    {
        if (CSUtils.IsDebug()) Debug.Log("FadeIn");
    }

    public override void FadeOut()
    {
        if (CSUtils.IsDebug()) Debug.Log("FadeOut");
    }

    public override void RePositionAttachSprite()
    {
        var isLock = false;
        // GetComponentsInChildren also returns the PackedSprite on this object itself, along with
        // the children.
        var attachSprites = _sprite.GetComponentsInChildren(typeof(PackedSprite));

        foreach (var component in attachSprites)
        {
            var subSprite = (PackedSprite)component.GetComponent(typeof(PackedSprite));

            // isLock makes only the first child named Select or Oneself move. With anchor
            // MIDDLE_CENTER and height 64, y becomes -32. A shadow raid dungeon sets y to 1
            // whatever the anchor.
            if (!isLock)
                if (subSprite.name == "Select" || subSprite.name == "Oneself")
                {
                    var newY = -1f;
                    if (_sprite.anchor != SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER) newY = _sprite.height / 2 * -1;

                    if (DungeonManager.Instance.GetDefaultDungeonType() ==
                        DUNGEON_TYPE.DUNGEON_TYPE_SHADOW_RAIDS_BATTLE)
                        newY = 1f;

                    subSprite.transform.localPosition = new Vector3(subSprite.transform.localPosition.x, newY,
                        subSprite.transform.localPosition.z);
                    isLock = true;
                }

            if (subSprite.name == "GWarBuff")
            {
                // Example: sprite height 64 and buff height 18 give (32 - 10) * -1 = -22, placing
                // the buff below the centre.
                var newY = (_sprite.height / 2 - subSprite.height / 1.8f) * -1;
                subSprite.transform.localPosition = new Vector3(subSprite.transform.localPosition.x, newY,
                    subSprite.transform.localPosition.z);
            }
        }
    }

    public void SetSpriteAnchor(SpriteRoot.ANCHOR_METHOD anchor)
    {
        if (_sprite == null) return;

        _sprite.anchor = anchor;

        var collider = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
        // Only BOTTOM_CENTER raises the collider centre to half the sprite height; other anchors
        // keep the existing centre.
        if (collider != null)
            if (anchor == SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER)
                collider.center = new Vector3(collider.center.x, _sprite.height * 0.5f, collider.center.z);
    }

    public void SetScale(Vector3 scale)
    {
        if (_sprite == null) return;

        var collider = (BoxCollider)gameObject.GetComponent(typeof(BoxCollider));
        // The resize by the current resolution ratio happens only when a BoxCollider is present.
        if (collider != null)
        {
            var resoulutionRatio = TSingleton<CSUtilManager>.Instance.GetResolutionRatioCurrent();
            _sprite.ReSizeForResolution(resoulutionRatio, resoulutionRatio, false);
        }
    }

    public void ShowDeadEffect(float delay)
    {
        // Uses the string overload so that OnDestroy can stop the pending effect by name.
        StartCoroutine("IEnumShowDeadEffect", delay);
    }

    private IEnumerator IEnumShowDeadEffect(float delay)
    {
        yield return new WaitForSeconds(delay);

        CSParticleEffectMgr.Instance.ShowBattleDeadEffect(DeadEffectKeyName, transform.position);

        // Runs after the effect is shown at the current position, hiding the character.
        SetActive(false);
    }
}

public class CSObjectSpriteMG : CSCharacterObjectInfo
{
    private SpriteManager _spriteManager;

    public CSObjectSpriteMG()
    {
    }

    public SpriteManager SpriteManager => _spriteManager;

    private void Awake()
    {
        _spriteManager = GetComponent<SpriteManager>();
    }

    protected override void Release()
    {
        OnRelease();
    }

    private void OnDestroy()
    {
        Release();
    }

    public override ObjectType GetObjectType()
    {
        return ObjectType.SPRITE_MG;
    }

    public override void SetMaterialColor(Color color)
    {
        // When the renderer or material is missing, the object's name is logged as an error
        // instead of tinting.
        if (_spriteManager != null && _spriteManager.GetComponent<Renderer>() != null &&
            _spriteManager.GetComponent<Renderer>().material != null)
            _spriteManager.GetComponent<Renderer>().material.color = color;
        else
            Debug.LogError(name);
    }

    public override bool PlayAnim(string aniName)
    {
        if (CSUtils.IsDebug()) Debug.Log("PlayAnim");
        return false;
    }


    public override bool PlayAnim(string aniName, float aniTime)
    {
        if (CSUtils.IsDebug()) Debug.Log("PlayAnim");
        return false;
    }

    public override void PlayAnimOnce(string aniName)
    {
        if (CSUtils.IsDebug()) Debug.Log("PlayAnimOnce " + aniName);
    }

    public override void SetDirect(SGDirection direct)
    {
        if (CSUtils.IsDebug()) Debug.Log("SetDirect " + direct);
    }

    public override void FadeIn()
    {
        if (CSUtils.IsDebug()) Debug.Log("FadeIn");
    }

    public override void FadeOut()
    {
        if (CSUtils.IsDebug()) Debug.Log("FadeOut");
    }

    public override void RePositionAttachSprite()
    {
        if (CSUtils.IsDebug()) Debug.Log("RePositionAttachSprite");
    }

    public SpriteRoot CreateSprite(GameObject child)
    {
        return _spriteManager.CreateSprite(child);
    }
}

public class FbxPlayer : CSObject3D
{
    /// <summary>
    /// Assigned in the inspector. The Action methods play each clip by its name through the
    /// Animation component.
    /// </summary>
    [SerializeField] public AnimationClip attack;

    [SerializeField] public AnimationClip dead;

    [SerializeField] public AnimationClip idle;

    [SerializeField] public AnimationClip walk;

    public void ActionIdle()
    {
        // Plays only when the clip is not already playing, so repeated calls do not restart it.
        if (!GetComponent<Animation>().IsPlaying(idle.name)) GetComponent<Animation>().Play(idle.name);
    }

    public void ActionWalk()
    {
        if (!GetComponent<Animation>().IsPlaying(walk.name)) GetComponent<Animation>().Play(walk.name);
    }

    public void ActionAttack()
    {
        if (!GetComponent<Animation>().IsPlaying(attack.name)) GetComponent<Animation>().Play(attack.name);
    }

    public void ActionDead()
    {
        if (!GetComponent<Animation>().IsPlaying(dead.name))
        {
            // ClampForever holds the death pose on the last frame instead of looping.
            GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
            GetComponent<Animation>().Play(dead.name);
        }
    }

    protected override void Release()
    {
        base.Release();
    }

    private void OnDestroy()
    {
        Release();
    }
}
