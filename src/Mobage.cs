/*
 * Sends typed text out to a JavaScript function in the page hosting the player for an NG-word
 * check, and pages through a block list the same way. A check stores the text under a UI action
 * key and waits for OnNGWord to deliver a JSON verdict. The verdict runs the callback registered
 * for that key and drops the pending entry. Each block-list entry is forwarded to the game server,
 * and further pages are requested in steps of 50. InitNgWordActDic must run before any verdict
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;

using LitJson;
using LanvoTra;
using MelbeTra;

public class Mobage
{
		private static Mobage instance;
		private bool _isInit;
		private bool _isTestNGText;
		/// <summary>
		/// Maps each UI action key to the callback that completes or cancels that action once its
		/// verdict returns.
		/// </summary>
		private Dictionary<string, MobageDelegate> _ngWordActDic = new Dictionary<string, MobageDelegate>();
		/// <summary>
		/// Holds texts awaiting a verdict, keyed by the same action keys.
		/// </summary>
		private Dictionary<string, string> _ngWordDic = new Dictionary<string, string>();
		
		/// <summary>
		/// Keys whose rejection skips the generic input warning.
		/// </summary>
		private List<string> _noInputwarningList = new List<string>();
		/// <summary>
		/// Delegate. true:確定進行相關輸入或輸出動作  false:取消並進行相關訊息
		/// </summary>
		/// <param name="isAct">If set to <c>true</c> is.</param>
		public delegate void MobageDelegate(bool isAct, string value);

		public static Mobage Instance
		{
				get
				{
						if(instance == null)
								instance = new Mobage();
						return instance;
				}
		}

		public Dictionary<string, MobageDelegate> NgWordActDic
		{
				get
				{
						return _ngWordActDic;
				}
		}
		/// <summary>
		/// 初始化NGWord使用Delegate
		/// </summary>
		public void InitNgWordActDic()
		{
				// This guard is needed because Dictionary.Add throws on a repeated key, so a
				// second unguarded call would fail.
				if(_isInit)
				{
						return;
				}
				NgWordActDic.Add("5153_BTN_Confirm",MelbeTra.GUIManager.Instance.Running_5153_BTN_Confirm);
				NgWordActDic.Add("5594_BTN_Confirm",MelbeTra.GUIManager.Instance.Running_5594_BTN_Confirm);
				NgWordActDic.Add("5541_BTN_GuildCreate_01",MelbeTra.GUIManager.Instance.Running_5541_BTN_GuildCreate_01);
				NgWordActDic.Add("5541_BTN_GuildCreate_02",MelbeTra.GUIManager.Instance.Running_5541_BTN_GuildCreate_02);
				NgWordActDic.Add("5544_BTN_Modification",MelbeTra.GUIManager.Instance.Running_5544_BTN_Modification);
				NgWordActDic.Add("Enter_Chating",MelbeTra.GUIManager.Instance.Running_Enter_Chating);
				NgWordActDic.Add("5151_BTN_Confirm",MelbeTra.GUIManager.Instance.Running_5151_BTN_Confirm);
				NgWordActDic.Add("5525_BTN_Create_01",MelbeTra.GUIManager.Instance.Running_5525_BTN_Create_01);
				NgWordActDic.Add("5525_BTN_Create_02",MelbeTra.GUIManager.Instance.Running_5525_BTN_Create_02);
				
				_noInputwarningList.Add("5153_BTN_Confirm");
				_noInputwarningList.Add("5594_BTN_Confirm");
				_noInputwarningList.Add("Enter_Chating");
				_noInputwarningList.Add("5151_BTN_Confirm");
				
				_isInit = true;
		}

		public Dictionary<string, string> NgWordDic
		{
				get
				{
						return _ngWordDic;
				}
		}

		private void AddNgWordDic(string key,string desc)
		{
				// If a second request arrives with the same key before the verdict, the first text
				// is kept.
				if(!NgWordDic.ContainsKey(key))
				{
						NgWordDic.Add(key,desc);
				}
		}

		private void DeleteNgWordDic(string key,bool isAct)
		{
				if(NgWordDic.ContainsKey(key))
				{
					// Throws KeyNotFoundException if the key was never registered in NgWordActDic.
					// The callback receives the text stored by getNGWord along with the verdict.
					NgWordActDic[key](isAct, NgWordDic[key]);
					NgWordDic.Remove(key);

					if(!isAct && !_noInputwarningList.Contains(key))
					{
						MsgSystem.Instance.OnMsg("GDSYS_INPUT_WARNING");
					}
				}
		}
				
		/// <summary>
		/// The text is stored before the outside call, because the verdict is matched back to it
		/// through NgWordDic by key.
		/// </summary>
		public void getNGWord(string keyValue,string chat) //submit the key and value
		{
				AddNgWordDic(keyValue,chat);	
		
					Application.ExternalCall("getNGWord",keyValue,chat);
					
		}
		
		public void getBlackList(int totalCount,int startIndex)
		{
				Application.ExternalCall("getBlackList",totalCount,startIndex);
		}

		public void OnNGWord(string resultstr)
		{
				JsonData jd = JsonMapper.ToObject(resultstr);
				// LitJson's explicit casts require "valid" to hold a boolean and "keyValue" a
				// string. A verdict for a key with no pending text is ignored.
				bool valid = (bool)jd["valid"];
				string keyValue = (string)jd["keyValue"];
				DeleteNgWordDic(keyValue,valid);
		}

		public void OnBlackList(string resultstr)
		{
				JsonData jd = JsonMapper.ToObject(resultstr);
				int startIndex = (int)jd["startIndex"];
				int itemsPerPage = (int)jd["itemsPerPage"];
				int totalResults = (int)jd["totalResults"];

				for(int i = 0; i < jd["entry"].Count; i++)
				{
						JsonData jds = JsonMapper.ToObject(jd["entry"][i].ToJson());
						string targetId = (string)jds["targetId"];
						// Keeps the text after the first colon: "a:123" gives an index of 2 and
						// "123". With no colon, IndexOf returns -1, so the index is 0 and the
						// whole string is kept.
						int index =targetId.IndexOf(':') +1;
						long serverTargetId = CSVStream.GetInt(targetId.Substring(index,targetId.Length-index));
						RequestBAnPublicID(serverTargetId);		
				}
				// The next 50 entries are requested only when itemsPerPage equals totalResults.
				// For example, a startIndex of 1 leads to a request starting at 51.
				if(itemsPerPage == totalResults)
				{
						getBlackList(50,startIndex+50);
				}
		}
		
		/// <summary>
		/// Sends the banned member id as a variable, then a default command, both tagged with the
		/// local player's AID.
		/// </summary>
		public void RequestBAnPublicID(long fin_pc_member_id)//SEND Pubic id be Banned
		{
				long sendPublicId = CSPlayer.Instance.GetAID();
		
				CSGameConnector.Instance.SendVarOne( (long)17, fin_pc_member_id, VarOwnerType.DataVarValueList, sendPublicId );
		
				CSGameConnector.Instance.SendCommandOne( PacketCommandID.DefaultCommandID, VarOwnerType.CommandOwnerType, sendPublicId);		
				
		}

		public bool IsTestNGText
		{
				get
				{
						return _isTestNGText;
				}
				set
				{
						_isTestNGText = value;
				}
		}
		
		/// <summary>
		/// Writes each entry's id and targetId, plus the paging fields, to the error log only when
		/// CSUtils.IsDebug() is true; the data is not used otherwise.
		/// </summary>
		public void ExJosnArrayList(string strJson)
		{
				JsonData jd = JsonMapper.ToObject(strJson);
				for(int i = 0; i < jd["entry"].Count; i++)
				{
						JsonData jds = JsonMapper.ToObject(jd["entry"][i].ToJson());
						if(CSUtils.IsDebug()){UnityEngine.Debug.LogError(jds["id"]);}
						if(CSUtils.IsDebug()){UnityEngine.Debug.LogError(jds["targetId"]);}
				}
				if(CSUtils.IsDebug()){UnityEngine.Debug.LogError(jd["startIndex"]);}
				if(CSUtils.IsDebug()){UnityEngine.Debug.LogError(jd["itemsPerPage"]);}
				if(CSUtils.IsDebug()){UnityEngine.Debug.LogError(jd["totalResults"]);}
		}
		
}
