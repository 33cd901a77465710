/*
 * Runs timed coroutines for several game flows on one lazily created scene object: a dungeon UI
 * refresh loop, the deferred startup requests, tavern hiring, repeated gear strengthening, a timed
 * consume-material flag and store UI refreshes. Most public entry points just start a coroutine.
 * _isUpdate_Dun and _isRequestConsumeMaterialUpdate keep their loops from running twice, and
 * _startShowDic records which startup views were shown.
 */
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSSupportManager : MonoBehaviour
{
	public enum ShowType
	{
		ManToMan = 1,
		MailList,
		Default
	}

	private static CSSupportManager _instance;

	private Dictionary<CSSupportManager.ShowType, bool> _startShowDic = new Dictionary<CSSupportManager.ShowType, bool>();

	private bool _isUpdate_Dun;

	private WaitForSeconds _waitSecond = new WaitForSeconds(1f);

	private WaitForSeconds _waitSecond_OnlyOne = new WaitForSeconds(0.2f);

	private WaitForSeconds _waitSecond_ShowMethods = new WaitForSeconds(1.4f);

	private float delayCout;

	private bool _isRequestConsumeMaterial;

	private float _requestConsumeMaterialTime;

	private bool _isRequestConsumeMaterialUpdate;

	/// <summary>
	/// Uses an existing CSSupportManager in the scene or creates one, then runs InitSupportManager
	/// on each newly taken instance. OnDestroy clears the cache, so the next access repeats this.
	/// </summary>
	public static CSSupportManager Instance
	{
		get
		{
			if (CSSupportManager._instance == null)
			{
				CSSupportManager._instance = UnityEngine.Object.FindObjectOfType<CSSupportManager>();
				if (CSSupportManager._instance == null)
				{
					CSSupportManager._instance = new GameObject("CSSupportManager").AddComponent<CSSupportManager>();
				}
				CSSupportManager._instance.InitSupportManager();
			}
			return CSSupportManager._instance;
		}
	}

	public void OnDestroy()
	{
		CSSupportManager._instance = null;
	}

	private void InitSupportManager()
	{
		this._isRequestConsumeMaterial = false;
		this._startShowDic.Clear();
		// The loop covers ManToMan and MailList and skips ManToMan, so MailList is the only key
		// added.
		for (CSSupportManager.ShowType showType = CSSupportManager.ShowType.ManToMan; showType < CSSupportManager.ShowType.Default; showType++)
		{
			if (showType != CSSupportManager.ShowType.ManToMan)
			{
				this._startShowDic.Add(showType, false);
			}
		}
	}

	/// <summary>
	/// Returns true only the first time for a tracked type and marks that type as shown. Later
	/// calls, and calls for untracked types, return false.
	/// </summary>
	public bool CheckOnShow(CSSupportManager.ShowType type)
	{
		if (this._startShowDic.ContainsKey(type) && !this._startShowDic[type])
		{
			this._startShowDic[type] = true;
			return this._startShowDic[type];
		}
		return false;
	}

	/// <summary>
	/// A type with no key counts as already shown.
	/// </summary>
	private bool IsOnShow(CSSupportManager.ShowType type)
	{
		return !this._startShowDic.ContainsKey(type) || this._startShowDic[type];
	}

	public void StartIEunumUpdateDungeonAllObject()
	{
		if (CSUtils.IsDebug())
		{
			Debug.LogError("Start StartIEunumUpdateDungeonAllObject");
		}
		// Only one dungeon update loop runs at a time, and the coroutine clears this flag when it
		// ends.
		if (!this._isUpdate_Dun)
		{
			this._isUpdate_Dun = true;
			if (CSUtils.IsDebug())
			{
				Debug.LogError("Call StartIEunumUpdateDungeonAllObject");
			}
			base.StartCoroutine("IEunumUpdateDungeonAllObject");
		}
	}

	private System.Collections.IEnumerator IEunumUpdateDungeonAllObject()
	{
		// Waits 4 s, then refreshes dungeon objects every second while IsDungeionSpecialState
		// holds. It also updates the war UI for NW dungeons and the flag-war UI for ARENA
		// dungeons.
		yield return new WaitForSeconds(4f);
		while (CSPlayer.Instance.IsDungeionSpecialState())
		{
			yield return this._waitSecond;
			DungeonManager.Instance.UpdateDungeonAllObject();
			DUNGEON_TYPE dType = DungeonManager.Instance.GetDefaultDungeonType();
			if (dType == DUNGEON_TYPE.DUNGEON_TYPE_NW)
			{
				GUIManager.Instance.UpdateGWarMainUI();
			}
			else if (dType == DUNGEON_TYPE.DUNGEON_TYPE_ARENA)
			{
				GUIManager.Instance.UdpateGuildAgitFlagWarUI();
			}
		}
		if (CSUtils.IsDebug())
		{
			Debug.LogError("End StartIEunumUpdateDungeonAllObject");
		}
		this._isUpdate_Dun = false;
		yield break;
	}

	public void CheckShowGmaeStartOnlyOne()
	{
		base.StartCoroutine("IEunumStartOnlyOne");
	}

	public bool IsPerpectGameStart()
	{
		return ResourceMgr.Instance.IsAllDataDownLoaded() && CSPlayer.Instance.PlayerSpecialState == SPECIALSTATE.NONE;
	}

	private System.Collections.IEnumerator IEunumStartOnlyOne()
	{
		this.delayCout = 0f;
		// Polls every 0.2 s until IsPerpectGameStart holds. delayCout counts steps, so the limit
		// of 40 is about 200 polls, and OnShowMethods starts only if the game was ready within
		// that limit.
		while (!this.IsPerpectGameStart())
		{
			if (this.delayCout < 40f)
			{
				yield return this._waitSecond_OnlyOne;
			}
			else
			{
				break;
			}
			this.delayCout += 0.2f;
		}
		if (this.delayCout < 40f)
		{
			base.StartCoroutine("OnShowMethods");
		}
		this.delayCout = 0f;
		yield break;
	}

	private System.Collections.IEnumerator OnShowMethods()
	{
		if (!CSUtils.Instance.IsDisalbeDisPlay)
		{
			if (!this.IsOnShow(CSSupportManager.ShowType.ManToMan))
			{
				CSUsersInfo.Instance.RequestManToManInfoList();
			}
			// Spaces the two startup requests 1.4 s apart.
			yield return this._waitSecond_ShowMethods;
			if (!this.IsOnShow(CSSupportManager.ShowType.MailList))
			{
				CSMailManager.Instance.RefreshMailList();
			}
		}
		yield break;
	}

	public void RequestEmployInTavern()
	{
		base.StartCoroutine("IEunumEmployInTavern");
	}

	private System.Collections.IEnumerator IEunumEmployInTavern()
	{
		Nation mynation = CSPlayer.Instance.GetPlayerInfo(0L).GetMyNation();
		if (mynation != null)
		{
			List<long> cmdList = mynation.GetStoreCommanderIDList(1L);
			int listCount = cmdList.Count;
			if (listCount > 0)
			{
				long fin_pc_max_cmdslot = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21005L);
				long curCmdCount = mynation.GetCommanderCount();
				// Caps the hires at the free commander slots. With 10 slots, 8 used and 5 in
				// store, listCount drops to 2; with no free slot, NSYS_ADDSLOT_COMMANDER is shown
				// instead.
				if (curCmdCount + (long)listCount > fin_pc_max_cmdslot)
				{
					listCount = (int)(fin_pc_max_cmdslot - curCmdCount);
				}
				if (listCount <= 0)
				{
					long resString = 20L;
					MsgSystem.Instance.OnMsg("NSYS_ADDSLOT_COMMANDER", new object[]
					{
						resString
					});
				}
				else
				{
					// Hires from the end of the capped list toward index 0, rereading silver on
					// each pass and stopping at the first commander the player cannot afford.
					for (int index = listCount - 1; index >= 0; index--)
					{
						long cmdID = cmdList[index];
						long reqSilver = CSPlayer.Instance.GetReqSilverOnTavern(cmdID);
						long fin_pc_silver = CSPlayer.Instance.GetPlayerInfo(0L).GetPlayerData(0L, 21021L);
						if (fin_pc_silver >= reqSilver)
						{
							// Each hire waits 0.4 s, then sends the commander ID with SendVarOne
							// before sending the EmployCommanderInTavern command.
							yield return new WaitForSeconds(0.4f);
							long myAID = CSPlayer.Instance.GetAID();
							CSGameConnector.Instance.SendVarOne(17L, cmdID, VarOwnerType.DataVarValueList, myAID);
							CSGameConnector.Instance.SendCommandOne(PacketCommandID.EmployCommanderInTavern, VarOwnerType.CommandOwnerType, myAID);
							SGTimer.ReserveFunctions(1f, "CMDElevate", null);
						}
						else
						{
							MsgSystem.Instance.OnMsg("NSYS_NOMONEY_SILVER", new object[0]);
							break;
						}
					}
				}
			}
		}
		yield break;
	}

	public void RequestStrengthen(float delay)
	{
		base.StartCoroutine("IEunumRequestStrengthen", delay);
	}

	private System.Collections.IEnumerator IEunumRequestStrengthen(float delay)
	{
		string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/StrengthenGearUI/5366_WIN_StrengthenGear");
		BitWindow window = GUIManager.Instance.FindGUIWindow(guiPath);
		if (window != null)
		{
			// The item is read before the delay and reused for every later request in this run.
			LanvoTra.PlayerData.ItemComponent item = GUIManager.Instance.Get5366_BOX_Item(window);
			yield return new WaitForSeconds(delay);
			GUIManager.Instance.RequestStrengthenItem(item);
			CSPlayer.Instance.CheckSpecialQuestComplete(10001L);
			// While auto-strengthen stays on, retries every 0.8 s. Once CheckAbleStrengthen fails,
			// it switches the auto toggle off and stops.
			while (GUIManager.Instance.GuiUtil.IsAutoStrengthen)
			{
				yield return new WaitForSeconds(0.8f);
				if (GUIManager.Instance.CheckAbleStrengthen(window, item))
				{
					GUIManager.Instance.RequestStrengthenItem(item);
				}
				else if (window != null)
				{
					window.SetToggleValueEvent("5366_TGL_AutoBuild", false);
					break;
				}
			}
		}
		// Reached on every path, including when the window is not open.
		GUIManager.Instance.GuiUtil.IsRequestStrengthen = false;
		yield break;
	}

	public bool IsRequestConsumeMaterial
	{
		get
		{
			return this._isRequestConsumeMaterial;
		}
		// Only a change from false to true starts the 5 s countdown. If the countdown coroutine is
		// already running, the change just resets the time, and setting true while already true
		// does nothing.
		set
		{
			if (this._isRequestConsumeMaterial != value)
			{
				this._isRequestConsumeMaterial = value;
				if (this._isRequestConsumeMaterial)
				{
					this._requestConsumeMaterialTime = 5f;
					if (!this._isRequestConsumeMaterialUpdate)
					{
						this._isRequestConsumeMaterialUpdate = true;
						base.StartCoroutine(this.IEunumIsConsumeMaterial());
					}
				}
			}
		}
	}

	private System.Collections.IEnumerator IEunumIsConsumeMaterial()
	{
		while (this._isRequestConsumeMaterialUpdate)
		{
			// Counts down by frame time and forces the flag to false at the end, about 5 s after
			// the last false-to-true change.
			this._requestConsumeMaterialTime -= Time.deltaTime;
			yield return null;
			if (this._requestConsumeMaterialTime <= 0f)
			{
				this._isRequestConsumeMaterialUpdate = false;
			}
		}
		this._isRequestConsumeMaterial = false;
		yield break;
	}

	public void Update_UI_OnceItem(long itemID)
	{
		long questID_OnceItem = CSItemBasicInfo.Instance.Get_QuestID_OnceItem(itemID);
		// Only items tied to a positive quest ID trigger the refresh.
		if (questID_OnceItem > 0L)
		{
			base.StartCoroutine(this.IEunum_Update_UI_OnceItem(questID_OnceItem, itemID));
		}
	}

	private System.Collections.IEnumerator IEunum_Update_UI_OnceItem(long questID, long itemID)
	{
		yield return new WaitForSeconds(0.6f);
		string purchasableCount;
		// The gear text updates only when that quest is complete. The four other views refresh
		// after the 0.6 s wait either way.
		if (CSPlayer.Instance.GetPlayerInfo(0L).Is_QuestCom_OnceItem(questID, out purchasableCount))
		{
			GUIManager.Instance.Update_5375_TXT_Gear(itemID);
		}
		GUIManager.Instance.Update_5607_WIN_StoreFeatured(itemID);
		GUIManager.Instance.Update_5608_WIN_StoreEvent(itemID);
		GUIManager.Instance.Update_5540_TXT_InItems(itemID);
		GUIManager.Instance.Update_5367_TXT_inGear(itemID);
		yield break;
	}
}
