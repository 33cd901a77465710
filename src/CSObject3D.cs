/*
 * 3D-model object that maps the shared animation names onto an FbxPlayer found on itself or a
 * child in Awake. It fades by sliding along z between -13 and -4. Color, one-shot animation,
 * facing and attached sprites only log when CSUtils.IsDebug is true.
 */
using System.Collections;
using UnityEngine;

public class CSObject3D : CSCharacterObjectInfo
{
	private FbxPlayer _fbxPlayer;

	public FbxPlayer FbxPlayer
	{
		get
		{
			return this._fbxPlayer;
		}
	}

	private void Awake()
	{
		this._fbxPlayer = (base.GetComponentInChildren(typeof(FbxPlayer)) as FbxPlayer);
	}

	public override CSCharacterObjectInfo.ObjectType GetObjectType()
	{
		return CSCharacterObjectInfo.ObjectType.MODEL3D;
	}

	public override void SetMaterialColor(Color color)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("SetMaterialColor");
		}
	}

	public override bool PlayAnim(string aniName)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log(aniName);
		}
		string text = aniName;
		// Only Stand_01, Move_01, MeleeAtkInst_01 and Dead_01 drive the model; other names do
		// nothing. The result is always false, so exit code that retries Stand_01 after a failed
		// Stand ends up calling ActionIdle, and MoveToTagert never calls RePositionAttachSprite.
		switch (text)
		{
		case "Stand_01":
			this._fbxPlayer.ActionIdle();
			break;
		case "Move_01":
			this._fbxPlayer.ActionWalk();
			break;
		case "MeleeAtkInst_01":
			this._fbxPlayer.ActionAttack();
			break;
		case "Dead_01":
			this._fbxPlayer.ActionDead();
			break;
		}
		return false;
	}

	public override bool PlayAnim(string aniName, float aniTime)
	{
		this.PlayAnim(aniName);
		return false;
	}

	public override void PlayAnimOnce(string aniName)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("PlayAnimOnce " + aniName);
		}
	}

	public override void SetDirect(SGDirection direct)
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("SetDirect " + direct);
		}
	}

	public override void RePositionAttachSprite()
	{
		if (CSUtils.IsDebug())
		{
			Debug.Log("RePositionAttachSprite");
		}
	}

	public override void FadeIn()
	{
		base.StopCoroutine("IEnumFadeOut");
		base.StartCoroutine("IEnumFadeIn");
	}

	private IEnumerator IEnumFadeIn()
	{
		for (;;)
		{
			yield return null;
			// Rises along z at 1.2 units per second, so going from -13 to -4 takes 9 / 1.2 = 7.5
			// seconds. Starting at or above -4 snaps to -4 on the first frame.
			float posZ = base.transform.position.z + 1.2f * Time.deltaTime;
			if (posZ >= -4f)
			{
				break;
			}
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, posZ);
		}
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -4f);
		yield break;
	}

	public override void FadeOut()
	{
		// Each fade stops the opposite one first, so the two never move z at the same time.
		base.StopCoroutine("IEnumFadeIn");
		base.StartCoroutine("IEnumFadeOut");
	}

	private IEnumerator IEnumFadeOut()
	{
		for (;;)
		{
			yield return null;
			float posZ = base.transform.position.z - 1.2f * Time.deltaTime;
			// Runs until the next step would go below -13, then pins z at -13.
			if (posZ < -13f)
			{
				break;
			}
			base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, posZ);
		}
		base.transform.position = new Vector3(base.transform.position.x, base.transform.position.y, -13f);
		yield break;
	}

	protected override void Release()
	{
		this.OnRelease();
		// The fade coroutines are stopped here in addition to the base cleanup.
		base.StopCoroutine("IEnumFadeIn");
		base.StopCoroutine("IEnumFadeOut");
	}
}
