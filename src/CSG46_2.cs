/*
 * Places and drives one nation-group icon. SetData stores the group ID and looks up the child
 * label, sprites and button. It then positions the icon from the Nation table, builds its sprite
 * frames according to whether the group is open or cleared, and fills in the name and mark. A
 * coroutine replays the icon animation every three to four seconds until the object is destroyed.
 * A click either opens the g46_3 panel for this group or shows a closed message.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CSG46_2 : MonoBehaviour
{
	// 보석국 그룹 ID
	private Int64 m_NationGroupID;
	// 이름
	private UILabel m_Name;
	// 아이콘
	private UI2DSprite m_Icon;
	// 마크
	private UISprite m_mark = null;
	// 버튼
	private UIButton m_Button = null;

	public void SetData(Int64 a_NationGroupID)
	{
		m_NationGroupID = a_NationGroupID;

		// These lookups must run before the click handler is added, because m_Button is read
		// there.
		m_Name = UtilHelper.Find<UILabel>( transform, "g46_2_0_Icon/g46_2_0_0_Name");
		m_Icon = UtilHelper.Find<UI2DSprite>(transform, "g46_2_0_Icon");
		m_Button = UtilHelper.Find<UIButton>(transform, "g46_2_0_Icon");
		m_mark = UtilHelper.Find<UISprite>(transform, "g46_2_0_Icon/g46_2_0_0_Mark");
		EventDelegate.Add(m_Button.onClick, OnClickChange);
		SetPosition();

		SetTroopsImage();
		SetTroopsName();

		// Image setup has already run, so the animation has its frames when this coroutine first
		// plays it.
		StartCoroutine("RandomAnimationCoroutine");
	}

	public void OnDestroy()
	{
		// A coroutine started by its string name can only be stopped by that name, so this matches
		// the StartCoroutine call in SetData.
		StopCoroutine("RandomAnimationCoroutine");
	}

	IEnumerator RandomAnimationCoroutine()
	{
		// Without a UI2DSpriteAnimation on the icon, the coroutine yields once and ends.
		UI2DSpriteAnimation uiAnimation = m_Icon.GetComponent<UI2DSpriteAnimation>();
		
		if (uiAnimation != null)
		{
			//time interval
			float timeValue = UnityEngine.Random.Range(3, 5);
			
			while (true)
			{
				uiAnimation.Play();

				yield return new WaitForSeconds(timeValue);

				timeValue = UnityEngine.Random.Range(3, 5);
			}
		}
		
		yield return null;
	}

	// 클릭 시
	void OnClickChange()
	{
		if(m_Button != null)
		{
			// Groups that are not yet openable only get a system message. An already open g46_3
			// panel is not opened a second time, and the group ID is passed to the panel.
			if(CSUtilManager.Instance.IsOpenableNationGID(m_NationGroupID))
			{
				if(TSingleton<UIPrefabManager>.Instance.IsUIManger("g46_3") == false)
				{
					TSingleton<UIPrefabManager>.Instance.UIValOpen("g46_3", 0L, m_NationGroupID, false);
				}
			}
			else
			{
				MsgSystem.Instance.OnMsg("SYS_NAT_CLOSE");
			}
		}
	}

	void SetPosition()
	{
		if(m_NationGroupID > 0)
		{
			// The button position comes from the first nation in the group; a non-positive nation
			// ID leaves the prefab position unchanged.
			Int64 nNationTID = CSUtilManager.Instance.GetFirstNationTIDByNationGID(m_NationGroupID);

			if(nNationTID > 0)
			{
				float fXPos = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_BTN_XPOS", nNationTID);
				float fYPos = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_BTN_YPOS", nNationTID);

				transform.localPosition = new Vector3(fXPos, fYPos, 0f);
			}
		}
	}

	// 부대 이미지 설정
	void SetTroopsImage()
	{
		if (m_NationGroupID > 0)
		{
			string strIconName = "SecondBundles/Img/JewelNation/Sprite/" + CSVDataParser.Instance.GetStringData("NationGroup", "NATG_IMG_SPRITE", m_NationGroupID);

			if(!string.IsNullOrEmpty(strIconName) && !string.Equals(strIconName, "-"))
			{
				string strIconKind = strIconName;
				// Group 10005 keeps the bare sprite name. Every other group gets a state suffix:
				// _C_ when the player data for the group's last TPOS entry is above zero, _A_ when
				// the group is open but not cleared, and _D_ when it is not openable.
				if(m_NationGroupID != 10005L)
				{
					bool bOpen = CSUtilManager.Instance.IsOpenableNationGID(m_NationGroupID);
					if(bOpen == true)
					{
						// 오픈된 놈이면
						// 보스 만들어진 국가그룹의 마지막 TPOS 정보 가져오기
						long nBossTPOSID = CSUtilManager.Instance.GetLastTposIDByNationGID(m_NationGroupID);

						// 보스 생성 유무
						long nKillCheckComplete = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(nBossTPOSID, 22204L);
						if (nKillCheckComplete > 0)
						{
							strIconKind = strIconName + "_C_";	// 클리어
						}
						else
						{
							strIconKind = strIconName + "_A_";	// 진입 가능
						}
					}
					else
					{
						strIconKind = strIconName + "_D_";		// 미오픈
					}
				}

				if (m_Icon != null)
				{
					CSUtilManager.Instance.SetUISpriteSize(m_Icon.gameObject, new Vector2((float)110, (float)110));
					// The static sprite is the first frame, named with the suffix 1, for example
					// name_A_1.
					CSUtilManager.Instance.SetButtonState(m_Icon.gameObject, strIconKind + "1", true);

					UI2DSpriteAnimation uiAnimation = m_Icon.GetComponent<UI2DSpriteAnimation>();
					if (uiAnimation != null)
					{
						List<Sprite> sprites = new List<Sprite>();
						
						int count = 1;
						Sprite sprite = ResourceMgr.Instance.Load(strIconKind, typeof(Sprite)) as Sprite;
						// Frames are loaded as name1, name2 and so on until a load returns null.
						// With three frames found, count stops at 4, so three frames play at 4
						// frames per second.
						while (true)
						{
							sprite = ResourceMgr.Instance.Load(strIconKind + count, typeof(Sprite)) as Sprite;
							
							if (sprite != null)
							{
								sprites.Add(sprite);
							}
							else
							{
								break;
							}
							count++;
						}
						
						uiAnimation.frames = sprites.ToArray();
						uiAnimation.framesPerSecond = count;
					}
				}
			}
		}
	}

	// 부대 이름 설정
	void SetTroopsName()
	{
		if(m_NationGroupID > 0 && m_Name != null)
		{
			string strName = CSVDataParser.Instance.GetKoreanName("NationGroup", "NATG_NAME", m_NationGroupID);

			m_Name.text = strName;

			// A NATG_MARK of zero hides the mark sprite; any other value shows it.
			Int64 nMark = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_MARK", m_NationGroupID);

			#region test
			if (CSUtils.IsDebug() == true)
			{
				Debug.Log("groupID: " + m_NationGroupID + " " + nMark);
			}
			#endregion

			// 서버에서 받지 않아도 0이면 그냥 숨기자.
			if (nMark == 0 && m_mark != null)
			{
				m_mark.enabled = false;
			}
			else if (m_mark != null)	// 1이면 표시
			{
				m_mark.enabled = true;
			}
		}
	}


}
