/*
 * Indexes commander set buffs and decides which are active in a formation. The first Instance
 * access runs Init, which loads CommanderSetInfo into m_CmdSetBuf (commander form ID to buff set
 * IDs) and fills the fixed formation pair table. GetCMDSetBufListOnFormation and
 * IsBuffCmdInDisposition take a buff's required commanders from GUIManager. They check those
 * commanders against the formation's slots, its support slots, and the paired formation's slots
 * and support. The lookups return the stored lists, so a caller that changes a list changes the
 * index.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class CSCMDSetBufInfo
{
	private bool IsInit = false;
	private static CSCMDSetBufInfo instance;

	private Dictionary<long, List<long>> m_CmdSetBuf = new Dictionary<long, List<long>>();

	/// <summary>
	/// Maps a formation ID, rounded down to a multiple of ten, onto its paired formation. The table
	/// is one-way, so 10 to 90 and 250 have no pair of their own.
	/// </summary>
	private Dictionary<long, long> m_FormationPairList = new Dictionary<long,long>();

	public CSCMDSetBufInfo ()
	{

	}
	
	public static CSCMDSetBufInfo Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSCMDSetBufInfo();
				instance.Init();
			}
			
			return instance;
		}
	}

	public void Init()
	{
		// The flag makes repeated Init calls do nothing. Without it, a second
		// InitFormationPairInfo would throw on the duplicate Dictionary.Add keys.
		if(!IsInit){
			IsInit = true;
			LoadData ();

			InitFormationPairInfo();
		}
	}

	private void InitFormationPairInfo()
	{
		//진법 짝 테이블임
		m_FormationPairList.Add(2450, 10);
		m_FormationPairList.Add(2460, 20);
		m_FormationPairList.Add(2470, 30);
		m_FormationPairList.Add(2480, 40);
		m_FormationPairList.Add(2490, 50);
		m_FormationPairList.Add(2500, 60);
		m_FormationPairList.Add(2510, 70);
		m_FormationPairList.Add(2520, 80);
		m_FormationPairList.Add(2530, 90);
		m_FormationPairList.Add(2540, 250);
	}

	private long GetPairFormID(long formationID)
	{
		long pairFormationID = 0;
		// The last digit is dropped before lookup, so 2473 becomes 2470 and pairs with 30. IDs
		// without an entry give 0, meaning no pair.
		long selfFormationID = formationID - (formationID % 10);

		if(m_FormationPairList.ContainsKey(selfFormationID)){
			pairFormationID = m_FormationPairList[selfFormationID];
		}

		return pairFormationID;
	}

	public List<long> GetCMDSetBufList(long OriginCMDID)
	{
		long cmd_form_id = CSVDataParser.Instance.GetCSVIntData("Commander2","CMD_FORM_ID",OriginCMDID);

		// Unknown form IDs return null rather than an empty list, so callers must check for null.
		if(m_CmdSetBuf.ContainsKey(cmd_form_id)){
			return m_CmdSetBuf[cmd_form_id];
		}

		return null;
	}

	public List<long> GetCMDSetBufListByFormID(long cmd_form_id){
		if(m_CmdSetBuf.ContainsKey(cmd_form_id)){
			return m_CmdSetBuf[cmd_form_id];
		}
		
		return null;
	}

	public List<long> GetCMDSetBufListOnFormation(long formationID)
	{
		List<long> list_form_all = CSPlayer.Instance.GetCmdFormIDListOnFormation(formationID);
		List<long> list_form_support = CSPlayer.Instance.GetCmdFormIDListOnSupport(formationID);

		long pairID = GetPairFormID(formationID);

		// The pair lists start empty, so when there is no pair the Contains checks below simply
		// fail.
		List<long> list_form_all_pair = new List<long>();
		List<long> list_form_support_pair = new List<long>();

		if (pairID > 0)
		{
			list_form_all_pair = CSPlayer.Instance.GetCmdFormIDListOnFormation(pairID);
			list_form_support_pair = CSPlayer.Instance.GetCmdFormIDListOnSupport(pairID);
		}

		List<long> list_finalBuf = new List<long>();

		// A buff tied to a commander on the formation is accepted only if every commander it
		// requires is present. Each one must be on the formation, or else in its support slots,
		// the pair's slots or the pair's support. The first missing commander rejects the buff.
		foreach(long cmd_form_id in list_form_all)
		{
			List<long> list_Buf = GetCMDSetBufListByFormID(cmd_form_id);
			
			if(list_Buf == null){continue;}

			foreach(long Bufid in list_Buf)
			{
				bool isBuf = true;

				List<long> list_BufCmd = MelbeTra.GUIManager.Instance.GetCmdSetBufinfoCmdList(Bufid);
				
				// A buff with no commander list is skipped and never added.
				if(list_BufCmd == null){continue;}

				foreach(long cmdid in list_BufCmd)
				{
					if(CSUtils.IsDebug()){
						Debug.Log ("bufid:" + Bufid + " cmdid:" + cmdid);
					}

					if(!list_form_all.Contains(cmdid))
					{
						bool isHaving = false;

						if ((list_form_support != null)
						    &&(list_form_support.Contains(cmdid)))
						{//서포터존에 겹치는 무장의 버프
							if(CSUtils.IsDebug()){
								Debug.Log ("1 ishaving cmdid:" + cmdid);
							}
							isHaving = true;
						}

						if ((list_form_all_pair != null)
						    &&(list_form_all_pair.Contains(cmdid)))
						{//짝 진법의 무장이 겹치는 버프
							if(CSUtils.IsDebug()){
								Debug.Log ("2 ishaving cmdid:" + cmdid);
							}
							isHaving = true;
						}

						if ((list_form_support_pair != null)
						    &&(list_form_support_pair.Contains(cmdid)))
						{//짝 진법의 서포터에 겹치는 무장의 버프
							if(CSUtils.IsDebug()){
								Debug.Log ("3 ishaving cmdid:" + cmdid);
							}
							isHaving = true;
						}

						if (!isHaving)
						{
							isBuf = false;
							break;
						}
					}
				}
				
				// Several commanders on a formation can share a buff, so the Contains check keeps
				// each buff ID once.
				if(isBuf && !list_finalBuf.Contains(Bufid)){
					list_finalBuf.Add(Bufid);
				}
			}
		}

		return list_finalBuf;
	}

	/// <summary>
	/// Applies the same rule as GetCMDSetBufListOnFormation to a single buff. None of the buff's
	/// commanders has to be on the formation itself. A buff with no commander list counts as
	/// inactive.
	/// </summary>
	public bool IsBuffCmdInDisposition(long bufID, long formationID)
	{
		List<long> formSlotList = CSPlayer.Instance.GetCmdFormIDListOnFormation (formationID);
		List<long> formSupportList = CSPlayer.Instance.GetCmdFormIDListOnSupport (formationID);

		List<long> list_BufCmd = MelbeTra.GUIManager.Instance.GetCmdSetBufinfoCmdList(bufID);
		if(list_BufCmd == null){return false;}
		
		long pairID = GetPairFormID(formationID);

		List<long> list_form_all_pair = new List<long>();
		List<long> list_form_support_pair = new List<long>();
		
		if (pairID > 0)
		{
			list_form_all_pair = CSPlayer.Instance.GetCmdFormIDListOnFormation(pairID);
			list_form_support_pair = CSPlayer.Instance.GetCmdFormIDListOnSupport(pairID);
		}

		foreach (long cmdTID in list_BufCmd)
		{
			if (!formSlotList.Contains(cmdTID)){
				bool isHaving = false;
				
				if ((formSupportList != null)
				    &&(formSupportList.Contains(cmdTID)))
				{//서포터존에 겹치는 무장의 버프
					isHaving = true;
				}
				
				if ((list_form_all_pair != null)
				    &&(list_form_all_pair.Contains(cmdTID)))
				{//짝 진법의 겹치는 무장의 버프
					isHaving = true;
				}
				
				if ((list_form_support_pair != null)
				    &&(list_form_support_pair.Contains(cmdTID)))
				{//짝 진법의 서포터에 겹치는 무장의 버프
					isHaving = true;
				}

				if (isHaving == false)
				{
					return false;
				}
			}
		}

		return true;
	}
		
	
	private void AddCMDBuf(long OriginCMDID, long BufSetID)
	{
		// A row that lists the same commander twice adds the buff ID twice to that commander's
		// list.
		if (m_CmdSetBuf.ContainsKey(OriginCMDID))
		{
			m_CmdSetBuf[OriginCMDID].Add(BufSetID);
		}
		else
		{
			List<long> infolist = new List<long>();
			infolist.Add(BufSetID);
			m_CmdSetBuf[OriginCMDID] = infolist;
		}
	}

	
	private void LoadData()
	{
		// Each row names up to six commanders in columns CSI_CMD1 to CSI_CMD6; values of 0 or less
		// are empty slots.
		int CMD_KeyMax = 6;
		string csmCMDKeyString = "CSI_CMD";

		LanvoTra.CSVStream csvtable = CSVDataParser.Instance.GetCSVTable("CommanderSetInfo");
		List<string> csmIDs = csvtable.GetKeyList();

		for(int i = 0, count = csmIDs.Count; i < count; ++i)
		{
			string csmID = csmIDs[i];			
			// The row key string is parsed as the buff set ID.
			long csmBufID = LanvoTra.CSVStream.GetInt(csmID);
			for(int j = 1 ; j <= CMD_KeyMax ; ++j)
			{
				long CMDId = csvtable.GetIntData(csmID, csmCMDKeyString + j.ToString());
				if(CMDId > 0)
				{
					AddCMDBuf(CMDId, csmBufID);
				}
			}
		}

		csmIDs = null;
		csvtable = null;
	}
}
