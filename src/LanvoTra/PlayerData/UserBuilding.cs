/*
 * Keeps a player's building values in the InventoryBase store and reacts to level changes. After a
 * list update, once DB data is downloaded and the map scene is active, the first positive value
 * under key 22503 refreshes the quest list and goes to CheckUpgradeBLD_MSG as the new level. That
 * reads the building id under 22502 and dispatches to a per-building check, which looks up a
 * message by level in a CSV table and opens it through CSEventController, directly or via
 * TempBuildingMSG and the TPhase_TrainingTemplate event.
 */
using UnityEngine;
using System.Collections.Generic;
using MelbeTra;
using LanvoTra;
using LanvoTra.PlayerData;

/// <summary>
/// 건물 관리를 위한 데이터
/// </summary>
namespace LanvoTra.PlayerData
{
    //인벤 구현 참조
	//유저데이터
	public class UserBuilding : InventoryBase
	{
		public UserBuilding ()
		{
		}
		
		/// <summary>
		/// 단품 저장 스타일
		/// </summary>		
		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}
				
		/// <summary>
		/// 리스트 저장 스타일
		/// </summary>
		public override void UpdateDataPair(List<VarDataPair> DataList)
	  	{
	  		// The base store is updated first, so the later read of 22502 happens after this batch
	  		// has been handed to it.
	  		base.UpdateDataPair(DataList);

            // Level changes are ignored while DB data is still loading or outside the map scene.
            if (CSPlayer.Instance.IsDBDataDownLoaded == false) return;

            if( CSPlayer.Instance.IsTitleScene != SceneName.SCN_Map ) return;

	  		for( int i = 0; i < DataList.Count; i++ )
	  		{
                VarDataPair xVal = DataList[i];
                
                if (xVal.Var == 22503)
                {
                    if (CSUtils.IsDebug()) Debug.Log("건물 레벨 올랐음. " + xVal.Value.ToString());

                    if (xVal.Value > 0)
                    {
                        CSQuestUpdate.Instance.UpdateQuestList();
                        CheckUpgradeBLD_MSG(xVal.Value);
                        // Only the first positive level in a batch is handled; the rest of the
                        // list is skipped.
                        return;
                    }
                }
            }
	  	}

        /// <summary>
        /// Ids matching none of the GlobalVar constants show nothing; the private house branch
        /// matches PrivateHouseBID_Start only.
        /// </summary>
        void CheckUpgradeBLD_MSG(long bldLv)
        {
            long curBLDID = 0;
            GetData(22502, out curBLDID);

            if (curBLDID == GlobalVar.MainBuildingID)   //본성 레벨
            {
                CheckMainCastle(bldLv);
            }
            else if (curBLDID == GlobalVar.TrainingBuildingID)  //훈련장 레벨
            {
                CheckTrainingHouse(bldLv);
            }
            else if (curBLDID == GlobalVar.StoreBuildingID) //상점 레벨
            {
                CheckStore(bldLv);
            }
            else if (curBLDID == GlobalVar.TavernBuildingID) //객관
            {
                CheckTavern(bldLv);
            }
            else if(curBLDID == GlobalVar.PrivateHouseBID_Start) //저택
            {
                CheckPrivateHouse(bldLv);
            }

            return;
        }

        void CheckMainCastle(long bldLv)
        {

            string strMSG = CSVDataParser.Instance.GetCSVData("BldCastle", "BLD_CAST_MESSAGE_1", bldLv);

            // Null messages or ones of at most five characters are ignored here and in every check
            // below.
            if (strMSG != null && strMSG.Length > 5)
            {
                // Up to level 20 the CSV value itself is passed to OpenESS; from 21 the building
                // window closes, the value is kept in TempBuildingMSG and the template event
                // opens.
                if (bldLv > 20)
                {
                    GUIManager.Instance.Close_5129_WIN_Building();

                    CSPlayer.Instance.TempBuildingMSG = strMSG;
                    CSEventController.Instance.OpenESS("TPhase_TrainingTemplate");
                }
                else CSEventController.Instance.OpenESS(strMSG);
            }
        }

        void CheckTrainingHouse(long bldLv)
        {
            string strMSG = CSVDataParser.Instance.GetCSVData("BldTrainingGround", "BLD_TRAG_MESSAGE_1", bldLv);

            if (strMSG != null && strMSG.Length > 5)
            {
                // Only levels 4, 12, 16 and 18 open the CSV value directly; any other level, e.g.
                // 5, goes through TempBuildingMSG and the template.
                if (bldLv == 4 || bldLv == 12 || bldLv == 16 || bldLv == 18)
                {
                    CSEventController.Instance.OpenESS(strMSG);
                }
                else
                {
                    CSPlayer.Instance.TempBuildingMSG = strMSG;
                    CSEventController.Instance.OpenESS("TPhase_TrainingTemplate");
                }
            }
        }

        void CheckStore(long bldLv)
        {
            string strMSG = CSVDataParser.Instance.GetCSVData("BldShop", "BLD_SHOP_MESSAGE_1", bldLv);

            if (strMSG != null && strMSG.Length > 5)
            {
                // Store and tavern messages always go through the template event.
                CSPlayer.Instance.TempBuildingMSG = strMSG;
                CSEventController.Instance.OpenESS("TPhase_TrainingTemplate");
            }
        }

        void CheckTavern(long bldLv)
        {
            string strMSG = CSVDataParser.Instance.GetCSVData("BldTavern", "BLD_TAVE_MESSAGE_1", bldLv);

            if (strMSG != null && strMSG.Length > 5)
            {
                CSPlayer.Instance.TempBuildingMSG = strMSG;
                CSEventController.Instance.OpenESS("TPhase_TrainingTemplate");
            }
        }

        void CheckPrivateHouse(long bldLv)
        {
            string strMSG = CSVDataParser.Instance.GetCSVData("BldPrivateHouse", "BLD_HOUS_MESSAGE_1", bldLv);

            if (strMSG != null && strMSG.Length > 5)
            {
                // Private house messages always open directly, at any level.
                CSEventController.Instance.OpenESS(strMSG);
            }
        }		
	}
	
}
