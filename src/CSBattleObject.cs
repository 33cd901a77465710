/*
 * Holds the client-side state of one battle participant: its member variable store, lazily loaded
 * force, guard value, display options and buff set. Server updates arrive through UpdateDataPair,
 * which handles position changes, then writes the pairs into m_MemberData, then reacts to state
 * changes by queueing commands or updating icons through CSBattleObjectMgr. Buff calls are
 * forwarded to the owned CSBattleBuff. Several methods look up the participant's portrait window
 * by its side (692 for the left commander, 693 otherwise) plus its command ID.
 */
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using BTLBuff;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class CSBattleObject
{
	/// <summary>
	/// -1 marks "not loaded yet", and the getter fetches the real value on first read.
	/// </summary>
	private long _cur_force = -1L;

	private long _cur_Grd_val = 0L;

	private CSBattleObject.SPShowTimeOption _spTimeOption = CSBattleObject.SPShowTimeOption.None;

	public bool IsDead;

	public bool IsWithDraw;

	public long BactPreViewCount = 0L;

	/// <summary>
	/// Variable store keyed by numeric IDs. The command ID (23153), position (23152) and state
	/// (23155) all live here.
	/// </summary>
	public InventoryBase m_MemberData = new InventoryBase();

	public List<long> m_TempSkillList = new List<long>();

	/// <summary>
	/// Owned buff container, and every buff method on this class forwards to it.
	/// </summary>
	private CSBattleBuff _battleBuff = new CSBattleBuff();

	public long Cur_Force
	{
		get
		{
			// Lazy load: the first read asks the manager for the force or HP of this command ID
			// and caches it. Setting the field back to -1 forces a refetch.
			if (this._cur_force == -1L)
			{
				this._cur_force = CSBattleObjectMgr.Instance.GetCurForceOrHp(this.GetID_Cmd());
			}
			return this._cur_force;
		}
		set
		{
			this._cur_force = value;
		}
	}

	public long Cur_Grd_Val
	{
		get
		{
			return this._cur_Grd_val;
		}
		set
		{
			this._cur_Grd_val = value;
		}
	}

	public CSBattleObject.SPShowTimeOption SPTimeOption
	{
		get
		{
			return this._spTimeOption;
		}
		set
		{
			this._spTimeOption = value;
		}
	}

	public BitWindow BattleWindow
	{
		get;
		set;
	}

	public SGTarget BOType
	{
		get;
		set;
	}

	public CSBattleObject(long cmdid, SGTarget target)
	{
		// Starts with empty member data, so GetID_Cmd has no command ID until UpdateDataPair
		// writes variable 23153.
		this.m_MemberData.Clear();
		this.BactPreViewCount = 0L;
		this.BOType = target;
	}

	public bool GetVarValue(long var, out long value)
	{
		return this.m_MemberData.GetData(var, out value);
	}

	/// <summary>
	/// The command ID is not a field; it is read from member variable 23153 each time.
	/// </summary>
	public long GetID_Cmd()
	{
		return this.m_MemberData.GetVarValue(23153L);
	}

	public void Clear_BattleBuffInfo()
	{
		this._battleBuff.Clear_BattleBuffInfo();
	}

	public BBuffInfo GetBBuffInfo(BBuffinfoType type)
	{
		return this._battleBuff.Find_BBuffInfo(type);
	}

	public void Add_Buff_Support(long cmdID1, long cmdID2, long cmdID3, long cmdID5)
	{
		this._battleBuff.Add_Buff_Support(cmdID1, cmdID2, cmdID3, cmdID5);
	}

	public void Add_Buff_Player(List<long> gwarBuffIDList)
	{
		this._battleBuff.Add_Buff_Player(gwarBuffIDList);
	}

	public void Update_BattleBuffInfo(long btl_cmd_id)
	{
		this._battleBuff.Update_BattleBuffInfo(btl_cmd_id);
	}

	public List<BBuffinfoType> GetList_BattleBuffInfoType(long btl_cmd_id)
	{
		return this._battleBuff.GetList_BattleBuffInfoType(btl_cmd_id);
	}

	public List<long> GetList_BuffInfo(BBuffinfoType type)
	{
		return this._battleBuff.GetList_BuffInfo(type);
	}

	public long GetID_Buff_DisPosition()
	{
		return this._battleBuff.GetID_Buff_DisPosition();
	}

	public CSBuff Find_Buff(long fin_btl_bo_ae_id)
	{
		return this._battleBuff.Find_Buff(fin_btl_bo_ae_id);
	}

	public CSBuff Find_Buff_Div(long fin_btl_bo_ae_id)
	{
		return this._battleBuff.Find_Buff_Div(fin_btl_bo_ae_id);
	}

	public CSBuff Add_Buff(long index_Buff)
	{
		return this._battleBuff.Add_Buff(index_Buff);
	}

	/// <summary>
	/// After removing the buff, it schedules a refresh of this participant's portrait group 1.8
	/// seconds later, so the UI shows the change.
	/// </summary>
	public bool Remove_Buff(long index_Buff)
	{
		bool result = this._battleBuff.Remove_Buff(index_Buff);
		long iD_Cmd = this.GetID_Cmd();
		// The left commander uses the 692 window prefix and group name, and anything else uses
		// 693.
		int num = CSBattleObjectMgr.Instance.m_Battledata.IsLeftCommander(iD_Cmd) ? 692 : 693;
		string text = null;
		string text2 = null;
		if (num == 692)
		{
			text = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd") + iD_Cmd;
			text2 = "692_GRP_CmdPortrait";
		}
		else
		{
			text = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy") + iD_Cmd;
			text2 = "693_GRP_EnemyPortrait";
		}
		SGTimer.ReserveFunctions(1.8f, "UpdateContentsGroup", CSPlayer.Hash(new object[]
		{
			"GUIPath",
			text,
			"GroupName",
			text2,
			"KeyVar",
			0,
			"KeyValue",
			iD_Cmd
		}));
		return result;
	}

	/// <summary>
	/// Stores the new guard value first, then updates the on-screen number only for states 3 to 6
	/// in variable 23155, and only when the portrait window exists.
	/// </summary>
	public void UpdateCurGrdVal(float delayTime, float aniTime, int curGrdVal)
	{
		long iD_Cmd = this.GetID_Cmd();
		this.Cur_Grd_Val = (long)curGrdVal;
		long num;
		this.GetVarValue(23155L, out num);
		// States outside 3..6 keep the stored value but show nothing. For example, state 2 returns
		// here.
		if (num < 3L || num > 6L)
		{
			return;
		}
		int num2 = CSBattleObjectMgr.Instance.m_Battledata.IsLeftCommander(iD_Cmd) ? 692 : 693;
		string text = null;
		if (num2 == 692)
		{
			text = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd") + iD_Cmd;
		}
		else
		{
			text = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy") + iD_Cmd;
		}
		BitWindow bitWindow = MelbeTra.GUIManager.Instance.FindGUIWindow(text);
		if (bitWindow == null)
		{
			return;
		}
		BitNumAniBox bitNumAniBox = null;
		// The state picks the number box: 3 Shield, 4 Spear, 5 Tactic and 6 Ruse, each prefixed
		// with the window number, such as "692_NBOX_ShieldVal".
		if (num == 3L)
		{
			bitNumAniBox = bitWindow.GetControlByType<BitNumAniBox>(string.Format("{0}_NBOX_ShieldVal", num2));
		}
		else if (num == 4L)
		{
			bitNumAniBox = bitWindow.GetControlByType<BitNumAniBox>(string.Format("{0}_NBOX_SpearVal", num2));
		}
		else if (num == 5L)
		{
			bitNumAniBox = bitWindow.GetControlByType<BitNumAniBox>(string.Format("{0}_NBOX_TacticVal", num2));
		}
		else if (num == 6L)
		{
			bitNumAniBox = bitWindow.GetControlByType<BitNumAniBox>(string.Format("{0}_NBOX_RuseVal", num2));
		}
		if (bitNumAniBox != null)
		{
			bitNumAniBox.UpdateCurValueWithAni(delayTime, aniTime, curGrdVal);
		}
	}

	/// <summary>
	/// Runs in two passes around the store update. The first pass compares incoming positions with
	/// the stored ones and rewrites command-ID pairs. The pairs are then written into m_MemberData.
	/// The second pass reacts to the new state values, so GetID_Cmd there already reflects the
	/// updated ID.
	/// </summary>
	public void UpdateDataPair(long btl_cmd_id, List<VarDataPair> DataList)
	{
		long num = 0L;
		this.GetVarValue(23157L, out num);
		for (int i = 0; i < DataList.Count; i++)
		{
			VarDataPair varDataPair = DataList[i];
			if (varDataPair.Var == 23152L)
			{
				long num2;
				// Position changes are only handled when a position is already stored. The first
				// update of a fresh object skips this branch.
				if (this.GetVarValue(23152L, out num2))
				{
					long iD_Cmd = this.GetID_Cmd();
					if (num2 != varDataPair.Value)
					{
						long num3;
						// If variable 15010 is present, PopData takes it out and the icon move is
						// deferred 1.5 seconds through the command queue. Otherwise the icon moves
						// at once. Either way, a later update without 15010 moves immediately.
						if (this.m_MemberData.PopData(15010L, out num3))
						{
							CMDPARAM cSParamInfo = new CMDPARAM
							{
								CMDID = CMDQUEUE.CMDID_TYPE.CMDID_UPDATEPOSITION_BATTLEICON,
								par1 = iD_Cmd,
								par2 = num2,
								par3 = varDataPair.Value
							};
							CSPlayer.Instance.m_CMDQueue.AddCommand(1.5f, cSParamInfo);
						}
						else
						{
							CSBattleObjectMgr.Instance.m_Battledata.UpdateBattleIconPosition(iD_Cmd, num2, varDataPair.Value);
							if (CSUtils.IsDebug())
							{
								Debug.Log("FIN_BTL_POSITION  위치 변동." + num2.ToString() + " " + varDataPair.Value.ToString());
							}
						}
					}
					else
					{
						CSBattleObjectMgr.Instance.m_Battledata.UpdateBattleIconPosition(iD_Cmd, num2, varDataPair.Value);
					}
				}
			}
			else if (varDataPair.Var == 23153L)
			{
				// Any incoming command-ID pair is overwritten with btl_cmd_id, so the store always
				// keeps the caller's ID.
				varDataPair.Value = btl_cmd_id;
			}
		}
		this.m_MemberData.UpdateDataPair(DataList);
		for (int j = 0; j < DataList.Count; j++)
		{
			VarDataPair varDataPair2 = DataList[j];
			long iD_Cmd2 = this.GetID_Cmd();
			if (varDataPair2.Var == 23155L)
			{
				// State 0 withdraws the participant without the flag OnWithDraw receives for state
				// 1. Once the battle has started, it also queues deletion of the state icon after
				// the enter and dialog times.
				if (varDataPair2.Value == 0L)
				{
					if (CSBattleObjectMgr.Instance.IsBattleStarted)
					{
						CMDPARAM cSParamInfo2 = new CMDPARAM
						{
							CMDID = CMDQUEUE.CMDID_TYPE.CMDID_DELETE_BATTLE_STATEICON,
							par1 = iD_Cmd2
						};
						CSPlayer.Instance.m_CMDQueue.AddCommand(CSBattleObjectMgr.BattleObjectEnterTime + CSBattleObjectMgr.BattleDialogViewTime, cSParamInfo2);
					}
					CSBattleObjectMgr.Instance.m_Battledata.OnWithDraw(iD_Cmd2, false);
				}
				else if (varDataPair2.Value == 1L)
				{
					CSBattleObjectMgr.Instance.m_Battledata.OnWithDraw(iD_Cmd2, true);
				}
				else if (varDataPair2.Value == 2L)
				{
					CSBattleObjectMgr.Instance.m_Battledata.OnDead(iD_Cmd2);
				}
				else if (varDataPair2.Value == 3L)
				{
					CSBattleObjectMgr.Instance.SetBattleStateIcon(this.BattleWindow, iD_Cmd2, varDataPair2.Value);
				}
				else if (varDataPair2.Value == 4L)
				{
					CSBattleObjectMgr.Instance.SetBattleStateIcon(this.BattleWindow, iD_Cmd2, varDataPair2.Value);
				}
				else if (varDataPair2.Value == 5L)
				{
					CSBattleObjectMgr.Instance.SetBattleStateIcon(this.BattleWindow, iD_Cmd2, varDataPair2.Value);
				}
				else if (varDataPair2.Value == 6L)
				{
					CSBattleObjectMgr.Instance.SetBattleStateIcon(this.BattleWindow, iD_Cmd2, varDataPair2.Value);
				}
				else if (varDataPair2.Value == CSBattleObjectMgr.STATE_CASTING_NUMBER)
				{
					CSBattleObjectMgr.Instance.SetBattleStateIcon(this.BattleWindow, iD_Cmd2, varDataPair2.Value);
				}
			}
			else if (varDataPair2.Var == 23160L)
			{
				// A zero value clears the preview counter. Any nonzero value shows the casting
				// icon, whatever its magnitude.
				if (varDataPair2.Value == 0L)
				{
					if (this.BactPreViewCount != 0L)
					{
						this.BactPreViewCount = 0L;
					}
				}
				else
				{
					CSBattleObjectMgr.Instance.SetBattleStateIcon(this.BattleWindow, iD_Cmd2, CSBattleObjectMgr.STATE_CASTING_NUMBER);
				}
			}
		}
	}

	/// <summary>
	/// Chooses when a participant's special display is shown relative to its attack or HP change.
	/// None is the default.
	/// </summary>
	public enum SPShowTimeOption : int
	{
		None,
		Before,
		AfterAttack,
		AfterHPChange
	}
}
