using System;
using System.Text;

using UnityEngine;
using UnityEngine.UI;

using LanvoTra;

namespace MelbeTra
{
	partial class GUIManager
	{
		/// <summary>
		/// 적 대상, 주둔지 부대 명칭 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_780_LBL_Enemy(BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row)
		{
			resultType = ScriptNameType.StringName;

			long lAID = 0;
			CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.AID , out lAID );

			string outString = string.Empty;
			// A positive AID means the enemy is a player; otherwise the enemy is a garrison troop
			// and its name comes from the TroopsPosition row given by TPOS_ID.
			if ( lAID > 0 )
			{
				outString = CSUsersInfo.Instance.GetPlayerName( lAID );
			}
			else
			{
				long lPositionID = 0;
				CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.TPOS_ID , out lPositionID );
				outString = CSVDataParser.Instance.GetKoreanName( "TroopsPosition" , "TPOS_STRING" , lPositionID );
			}
			
			return outString;
		}
		
		/// <summary>
		/// 적 대상 레벨 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_780_LBL_EnemyLv( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row)
		{
			resultType = ScriptNameType.StringName;

			long lAID = 0;
			CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.AID , out lAID );

			long lLevel = 0;
			// Level source order is player level when an AID is present, then raid boss level when
			// it is positive, then the troop position's TPOS_LV. A result of zero or less returns
			// null instead of "Lv.0".
			if ( lAID > 0 )
			{
				lLevel = CSUsersInfo.Instance.GetPlayerLevel( lAID );
			}
			else if ( CSBattleObjectMgr.Instance.RaidBoossLevel > 0 )
			{
				lLevel = CSBattleObjectMgr.Instance.RaidBoossLevel;
			}
            else
            {
                long lPositionID = 0;
                CSBattleObjectMgr.Instance.GetVarValue((long)EscortBattleInitInfoVarPair_1.TPOS_ID, out lPositionID);
                lLevel = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_LV", lPositionID);
            }

			if ( lLevel > 0 )
			{
				return "Lv." + lLevel.ToString();
			}

			return null;
		}
		
		/// <summary>
		/// 적 국가 국기 이미지 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_780_PIC_EnemyFlag( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.ImageName;

			string outString = string.Empty;

			long lAID = 0;
			CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.AID , out lAID );
            
			if ( lAID > 0 )
			{
				outString = GetCountryFlagPathFromAID( lAID );
			}
			else
			{
				// With no player AID, the flag always comes from Country row 4, while the matching
				// label below reads the nation name from the battle's CID, so the two can show
				// different countries.
				long lCID = 4;

				outString = CSVDataParser.Instance.GetCSVData( "Country" , "COUNTRY_FLAG_PATH" , lCID );
			}

			return outString;
		}
		
		/// <summary>
		/// 적 국가 국기 스트링 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_780_LBL_EnemyFlag( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;

			string outString = string.Empty;

			long lAID = 0;
			CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.AID , out lAID );
			
			if ( lAID > 0 )
			{
				outString = GetCountryNameFromAID( lAID );
			}
			else
			{
				long lCID = 0;
				long lPoseID = 0;
				
				CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.CID , out lCID );
				CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.TPOS_ID , out lPoseID );

				outString = CSVDataParser.Instance.GetKoreanName( "Nation" , "NAT_STRING" , lCID );
			}

			// Spaces are stripped before the length check, so a name like "A B C" counts as three
			// characters and is stacked.
			outString = outString.Replace( " " , string.Empty );
			
			StringBuilder outNational = new StringBuilder( );
			
			// Only names of four characters or fewer are stacked vertically, one character per
			// line, centred; longer names stay on one right-aligned line. A four-character name
			// becomes four lines, and the last character is appended without a newline so no empty
			// line trails.
			int iLength = outString.Length;
			if ( iLength > 4 )
			{
				// Alignment and padding are set in both branches because the control style
				// persists between calls; without the reset, a short name after a long one would
				// keep the right padding.
				c.Style.alignment = TextAnchor.UpperRight;
				c.Style.padding.right = 4;
				
				outNational.Append( outString );
			}
			else
			{
				c.Style.alignment = TextAnchor.MiddleCenter;
				c.Style.padding.right = 0;
				
				for ( int i = 0 ; i < iLength ; ++i )
				{
					if ( ( i + 1 ) < iLength )
					{
						outNational.AppendLine( outString[ i ].ToString( ) );
					}
					else
					{
						outNational.Append( outString[ i ] );
					}
				}
			}
			
			return outNational.ToString( );
		}
		
		/// <summary>
		/// 나의 장교 초상화 이미지 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5566_PIC_Cmd( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.ImageName;
			
			string outPath = string.Empty;

			long lMyAID = 0;
			CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.MY_AID , out lMyAID );
			
			LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo( lMyAID );
			if ( playerInfo != null )
			{
				// The commander CID is read from player data key 21075; at zero or below, no
				// portrait lookup is made and the path stays empty.
				long lCID = playerInfo.GetPlayerData( 0 , 21075 );
				if ( lCID > 0 )
				{
					outPath = CSVDataParser.Instance.GetCSVData( "Commander2" , "CMD_PORTRAIT_FR" , lCID );
				}
			}

			return outPath;
		}
		
		/// <summary>
		/// 적 장교 초상화 이미지 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5567_PIC_Cmd( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.ImageName;
			
			string outPath = string.Empty;

			long lAID = 0;
			CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.AID , out lAID );

			// Player enemies use the commander that player equips; garrison enemies use
			// TPOS_GENERAL_CMD from their troop position row.
			if ( lAID > 0 )
			{
				LanvoTra.PlayerData.PlayerInfoManager playerInfo = CSPlayer.Instance.GetPlayerInfo( lAID );
				if ( playerInfo != null )
				{
					long lCID = playerInfo.GetPlayerData( 0 , 21075 );
					if ( lCID > 0 )
					{
						outPath = CSVDataParser.Instance.GetCSVData( "Commander2" , "CMD_PORTRAIT_FR" , lCID );
					}
				}
			}
			else
			{
				long lCID = 0;
				long lPoseID = 0;
				
				CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.CID , out lCID );
				CSBattleObjectMgr.Instance.GetVarValue( ( long )EscortBattleInitInfoVarPair_1.TPOS_ID , out lPoseID );
				
				long outValue = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition" , "TPOS_GENERAL_CMD" , lPoseID );

				if ( outValue > 0 )
				{
					outPath = CSVDataParser.Instance.GetCSVData( "Commander2" , "CMD_PORTRAIT_FR" , outValue );
				}
			}

			return outPath;
		}
		
		/// <summary>
		/// 키운 훈병수/ 내가 보유한 훈병수
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5123_LBL_COUNT( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			// Player info 0 is taken to exist; a null return would throw here. The label shows
			// current over maximum, for example "(3/10)".
			long lMaxTrainingCount = CSPlayer.Instance.GetPlayerInfo( 0 ).GetPlayerData(  0 , ( long )PlayerInfoData_2_1.MAX_TRAINING_COUNT );
            long lCurTrainingCount = GetCurTrainingCount( );

			resultType = ScriptNameType.StringName;

			string outString = "(" + lCurTrainingCount.ToString( ) + "/" + lMaxTrainingCount.ToString( ) + ")";

			return outString;
		}
		
		/// <summary>
		/// 기사단원  레벨 보유량
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5122_LBL_MilitaryOrderNumber( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			long lCurMilitaryOrder = CSPlayer.Instance.GetPlayerInfo( 0 ).GetPlayerData(  0 , ( long )PlayerInfoData_2_1.MILITARY_ORDER );
			long lMaxMilitaryOrder = CSPlayer.Instance.GetMyMaxOrder( );

			resultType = ScriptNameType.StringName;

			string outString = "(" + lCurMilitaryOrder.ToString( ) + "/" + lMaxMilitaryOrder.ToString( ) + ")";
			
			return outString;
		}

		/// <summary>
		/// 명성 (내가 보유한 명성 / 레벨업의 필요한 명성)
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5133_LBL_Fame( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;

			string outString = string.Empty;
			
			long lMyCurExp = CSPlayer.Instance.GetPlayerInfo( 0 ).GetPlayerData( 0 , ( long )PlayerInfoData_2_1.EXP );
			
			long lMyCastleGrade = CSPlayer.Instance.GetPlayerInfo( 0 ).GetPlayerData( 0 , ( long )PlayerInfoData_2_1.GRADE_OF_CASTLE );
			
			string castleFileName = CSVDataParser.Instance.GetCSVData( "BldBase" , "BLD_BASE_INFO_FILENAME" , GlobalVar.MainBuildingID );
			// The column name is built from the base info column plus "_REQ_FAME", so the CSV file
			// and the column both depend on the main building's row.
			string castleColName = CSVDataParser.Instance.GetCSVData( "BldBase" , "BLD_BASE_INFO_COLNAME" , GlobalVar.MainBuildingID ) + "_REQ_FAME";
			
			// The requirement is read from the row for the next castle grade, while the limit
			// below is read from the row for the current grade. For example, at grade 5 the
			// requirement comes from row 6 and the limit from row 5.
			long outNeedLvExp = CSVDataParser.Instance.GetCSVIntData( castleFileName , castleColName , ( lMyCastleGrade + 1 ) );

			long lMyLimitFame = CSVDataParser.Instance.GetCSVIntData( "BldCastle" , "BLD_CAST_LIMIT_FAME" , lMyCastleGrade );
			
			// Once fame reaches the castle grade's limit, the current value is wrapped in the
			// legend colour tag and printed without comma formatting, and the required value is
			// appended raw. Below the limit, both numbers go through GetCommaNumberK.
			if ( lMyCurExp >= lMyLimitFame )
			{
				outString = CSItemBasicInfo.Instance.m_ItemHexColorOfLegendByhtml + lMyCurExp.ToString( ) + "</color>/" + outNeedLvExp;
			}
			else
			{
				outString = GetCommaNumberK( lMyCurExp ) + "/" + GetCommaNumberK( outNeedLvExp );
			}

			return outString;
		}

		/// <summary>
		/// 특판 상품스토어에서 쿠폰판매 페이지 넘버 처리.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5367_LBL_Mark( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
            // The buy inventory is taken to be non-null. The label shows the current page over the
            // page count.
            PageDataInven pageDataInven = StoreItemsInven.Instance.GetBuyItemInven();
			return pageDataInven.CurPageNumber.ToString( ) + " / " + pageDataInven.MaxPageCount.ToString( );
		}

		/// <summary>
		/// 상품 스토어 에서 아이템 등급표시 해주기 위한 리스너	
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5367_LBL_ItemGreade( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
			if ( keyValue > 0 )
			{
				long iGreadeVal = CSVDataParser.Instance.GetCSVIntData( "Item" , "ITEM_GRADE" , keyValue );
				// The label colour follows the item grade, and the grade name is shown in
				// brackets; a keyValue of zero or below returns null and leaves the colour
				// unchanged.
				c.Style.normal.textColor = CSItemBasicInfo.Instance.GetItemGradeColor( iGreadeVal );
				return "[" + ItemSymbolicManager.Instance.GetStrGradeName( iGreadeVal ) + "]";
			}
			return null;
		}

		/// <summary>
		/// 상품 스토어에서 구입하는데 필요한 재화 텍스트 처리.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5367_LBL_PurchasePrice( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
			if ( keyValue > 0 )
			{
				// Special free items get an empty price label here, and the amount control shows
				// string 3901140 in quality colour.
				if (CSVDataParser.Instance.IsSpecialFreeItem(keyValue))
                {
					return string.Empty;
                }

                int iStrID = StoreItemsInven.Instance.GetStringNumberOfItemStore( KeyVar , GetReqItmeTypeID( c ) , keyValue );
				return LanvoTra.StringManager.Instance.GetString_KR( iStrID ) + " :";
			}
			return null;
		}

		/// <summary>
		/// 상품 스토어에서 구입하는데 필요한 재화 처리.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5367_LBL_PurchasePriceConts( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
			if ( keyValue > 0 )
			{
                if (CSVDataParser.Instance.IsSpecialFreeItem(keyValue))
                {
                    c.Style.normal.textColor = CSItemBasicInfo.Instance.m_ItemColorOfQuality;
                    return LanvoTra.StringManager.Instance.GetString_KR(3901140);
                }

                // The colour is set on every call so a control reused for a free item loses its
                // quality colour. The channels are 197, 144 and 102 on a 0–255 scale, divided by
                // 255 into Unity's 0–1 range.
                c.Style.normal.textColor = new Color( ( float )( 197.0f / 255.0f ) , ( float )( 144.0f / 255.0f ) , ( float )( 102.0f / 255.0f ) );
				long lSalePrice = StoreItemsInven.Instance.GetItemStorePrice( KeyVar , GetReqItmeTypeID( c ) , keyValue );
				return CSUtils.Instance.GetString_Currency( lSalePrice );
			}
			return null;
		}

		/// <summary>
		/// 보유중인 정의. 표시
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5367_LBL_RetainJustice( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
			string strPurchasePrice = LanvoTra.StringManager.Instance.GetString_KR( 3900438 );
			int iStrID = StoreItemsInven.Instance.GetItemStorePriceStr( ( StoreItemsInven.ShopType )KeyVar );
			strPurchasePrice = strPurchasePrice + " " + LanvoTra.StringManager.Instance.GetString_KR( iStrID );
			return strPurchasePrice;
		}

		/// <summary>
		/// 보유중인 정의. 내용.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5367_LBL_RetainJusticeConts( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
			long price = StoreItemsInven.Instance.GetMyCurrentMoney( KeyVar );

			if(CSUtils.IsDebug())
			{
				Debug.Log( "KeyVar " + KeyVar + "  price:" + price );
			}
			return CSUtils.Instance.GetString_Currency( price );
		}

		/// <summary>
		///상시 메세지: 정의 상점 메인에 있는 필터_기타_필터_01
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5367_LBL_TypeFilter_01( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
			StoreItemsInven.ShopType type = ( StoreItemsInven.ShopType )keyValue;
			// These four shop types show string 3900716; every other type shows 3900715. The type
			// is cast from keyValue, not KeyVar.
			if ( type == StoreItemsInven.ShopType.Silver
			  || type == StoreItemsInven.ShopType.Contest
			  || type == StoreItemsInven.ShopType.Item
              || type == StoreItemsInven.ShopType.ItemEvent )
			{
				return LanvoTra.StringManager.Instance.GetString_KR( 3900716 );
			}
			else
			{
				return LanvoTra.StringManager.Instance.GetString_KR( 3900715 );
			}
		}

		/// <summary>
		/// 상품 스토어에서 구입하는데 필요한 재화 이미지 처리.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5367_PIC_Money( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.ImageName;
			return StoreItemsInven.Instance.GetStringStoreItemPath( KeyVar , GetReqItmeTypeID( c ) , keyValue );
		}
		
		/// <summary>
		/// 아이템 재고 상태 플래그에서 hot 이미지 재생.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_BOX_ItemFlagHot( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
            
			long _tabsubid = 0;
			// A positive value at global key 20434 suppresses the hot badge and stops any running
			// animation. The sale badge below does the opposite and plays only when this value is
			// positive.
			LanvoTra.PlayerData.GlobalInfo.Instance.GetData( 20434 , out _tabsubid );
			if(_tabsubid > 0)
			{
				BitAniBox _box = c as BitAniBox;
                // The control is assumed to be a BitAniBox, and the animation is stopped only when
                // it is playing.
                if (_box.IsPlayAni)
                    _box.StopBoxAni();
				return null;
			}

			BitWindow parentWindow = GetWindow( c );
			if ( parentWindow != null )
			{
				BitTextureTable table = parentWindow.GetControlByType<BitTextureTable>( "5375_TXT_Gear" );
				if ( table != null )
				{
					// The badge's parent name encodes its cell in the 5375_TXT_Gear table, so
					// renaming parent objects breaks the lookup of sort data.
					int iRow = BitTextureTable.GetRowFromName( c.Parent.name );
					int iCol = BitTextureTable.GetColumnFromName( c.Parent.name );

					LanvoTra.SortingData data;
					bool bSuccess = table.GetSortData( iRow, iCol, out data );
					if ( bSuccess )
					{
						BitAniBox box = c as BitAniBox;
						// Exactly one of the hot and new badges runs for a cell: par3 of 1 selects
						// hot and par3 of 2 selects new. Any other value stops both.
						if ( data.par3 == 1 ) // type_hotin
						{
							if ( !box.IsPlayAni )
								box.StartBoxAni( );
						}
						else
						{
							if ( box.IsPlayAni )
								box.StopBoxAni( );
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// 아이템 재고 상태 플래그에서 new 이미지 재생.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_BOX_ItemFlagNew( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
			BitWindow parentWindow = GetWindow( c );
            
			long _tabsubid = 0;
			LanvoTra.PlayerData.GlobalInfo.Instance.GetData( 20434 , out _tabsubid );
			if(_tabsubid > 0)
			{
				BitAniBox _box = c as BitAniBox;
                if (_box.IsPlayAni)
                    _box.StopBoxAni();
				return null;
			}

			if ( parentWindow != null )
			{
				BitTextureTable table = parentWindow.GetControlByType<BitTextureTable>( "5375_TXT_Gear" );
				if ( table != null )
				{
					int iRow = BitTextureTable.GetRowFromName( c.Parent.name );
					int iCol = BitTextureTable.GetColumnFromName( c.Parent.name );

					LanvoTra.SortingData data;
					bool bSuccess = table.GetSortData( iRow , iCol , out data );
					if ( bSuccess )
					{
						BitAniBox box = c as BitAniBox;
						if ( data.par3 == 2 ) // type_newin
						{
							if ( !box.IsPlayAni )
								box.StartBoxAni( );
						}
						else
						{
							if ( box.IsPlayAni )
								box.StopBoxAni( );
						}
					}
				}
			}

			return null;
		}

		/// <summary>
		/// 아이템 재고 상태 플래그에서 세일 이미지 재생.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_BOX_ItemFlagSale( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int row )
		{
			resultType = ScriptNameType.StringName;
			BitAniBox box = c as BitAniBox;
			StoreItemsInven.ShopType type = ( StoreItemsInven.ShopType )KeyVar;
			// The sale badge can play only in the Gold shop, only for items still buyable, and
			// only while key 20434 is positive; each failing check stops a running animation.
			if(type != StoreItemsInven.ShopType.Gold)
            {
				if ( box.IsPlayAni )
					box.StopBoxAni( );
				return null;
			}
            
            if(!CSPlayer.Instance.IsBuyable(keyValue))
            {
				if ( box.IsPlayAni )
					box.StopBoxAni( );
				return null;
			}

			long _tabsubid = 0;
			LanvoTra.PlayerData.GlobalInfo.Instance.GetData( 20434 , out _tabsubid );
			if ( _tabsubid > 0 )
			{
				if ( !box.IsPlayAni )
					box.StartBoxAni( );
			}
			else
			{
				if ( box.IsPlayAni )
					box.StopBoxAni( );
			}
			
			return null;
		}
		
		/// <summary>
        /// 확률 버튼 텍스트 처리, 일본 서비스의 패키지 아이템이 아니면 숨김.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_BTN_Probability( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
            
			// The button is hidden unless the service is Japan and the item is a listed package.
			// The label text is returned either way.
			if( GlobalConfig.Instance.IsJapan() ==false || CSVDataItemPackage.Instance.Is_ListItemID( keyValue ) == false)
				c.Visible = false;

			return LanvoTra.StringManager.Instance.GetString_KR( 3901058 );
		}
        
		/// <summary>
		/// 상품 스토어에서 최초 버튼입니다. 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_BOX_OnceCheck( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			// Once an item can no longer be bought, a check mark is shown, with a different image
			// for the Japanese service; a buyable item shows the empty heart.
			if ( !CSPlayer.Instance.IsBuyable( keyValue ) )
            {
                if (GlobalConfig.Instance.IsJapan())
                    return "CompulsoryImg/UI/check_on";
                else
                    return "CompulsoryImg/UI/check_on_3";
            }

            return "CompulsoryImg/UI/Heart_Null";
		}
        
		/// <summary>
		/// 상품 스토어 탭 처리 01
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_TAB_01( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			return LanvoTra.StringManager.Instance.GetString_KR( 3941068 );
		}

		/// <summary>
		/// 상품 스토어 탭 처리 02
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_TAB_02( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			return LanvoTra.StringManager.Instance.GetString_KR( 3941067 );
		}

		/// <summary>
		/// 상품 스토어 탭 처리 03
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_TAB_03( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			return LanvoTra.StringManager.Instance.GetString_KR( 3941069 );
		}
		
		/// <summary>
		/// 상품 스토어 탭 처리 04
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_TAB_04( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			return LanvoTra.StringManager.Instance.GetString_KR( 3941070 );
		}
		
		/// <summary>
		/// 상품 스토어 탭 처리 05
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_TAB_05( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			int iStrID = StoreItemsInven.Instance.GetItemStorePriceStr( StoreItemsInven.ShopType.CashBag );
			return LanvoTra.StringManager.Instance.GetString_KR( iStrID );
		}

		/// <summary>
		/// 상품 스토어 탭 처리 06
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5375_TAB_06( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			int iStrID = StoreItemsInven.Instance.GetItemStorePriceStr( StoreItemsInven.ShopType.Mileage );
			return LanvoTra.StringManager.Instance.GetString_KR( iStrID );
		}
		
		/// <summary>
		/// 부대 배치 팝업에서 시설이 명령부에 몇칸을 요구하는지를 표시하는 버튼에서 사용.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_BTN_Corps( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;

			long lNeedOrder = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition" , "TPOS_NEED_ORDER" , keyValue );
			
			// The builder's capacity and maximum are both 64 characters, so a localized label
			// longer than that makes Append throw. The order count is rendered two points smaller
			// than the control's font size.
			StringBuilder sNeedOrder = new StringBuilder( 64 , 64 );
			sNeedOrder.Append( LanvoTra.StringManager.Instance.GetString_KR( 3901002 ) );
			sNeedOrder.Append( "(" );
			sNeedOrder.Append( "<size=" );
			sNeedOrder.Append( c.Style.fontSize - 2 );
			sNeedOrder.Append( ">" );
			sNeedOrder.Append( LanvoTra.StringManager.Instance.GetString_KR( 3900186 ) );
			sNeedOrder.Append( lNeedOrder );
			sNeedOrder.Append( "</size>" );
			sNeedOrder.Append( ")" );

			return sNeedOrder.ToString( );
		}
		
		/// <summary>
		/// 부대 배치 팝업에서 주둔지 초기화 버튼 텍스트 처리 (슬롯 수와 충전 횟수).
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_BTN_CorpsInitialization( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;

			// The slot count is always 5; only the recharge count comes from the table.
			long lSlot = 5;

			long lCount = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition" , "TPOS_RECHARGE_COUNT" , keyValue );

			string outString = lSlot.ToString( ) + "   " + LanvoTra.StringManager.Instance.GetString_KR( 3900647 ) + " +" + lCount.ToString( );

			return outString;
		}

		/// <summary>
		/// 부대 점령 팝업에서 부대 보상 템 텍스트 처리 함수
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_LBL_CorpsRewardGear( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;

			string outString = null;
			long dropItemId1 = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition" , "TPOS_DROPITEM_1" , keyValue );
			// Drop items are listed in order and the list stops at the first slot that is zero or
			// below, so a later slot is never shown after an empty one. An empty first slot
			// returns null.
			if ( dropItemId1 > 0 )
			{
				outString = LanvoTra.StringManager.Instance.GetString_KR( 3900134 ) + " : "
					+ CSVDataParser.Instance.GetKoreanName( "Item" , "ITEM_NAME" , dropItemId1 );
			}
			else
			{
				return outString;
			}

			long dropItemId2 = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition" , "TPOS_DROPITEM_2" , keyValue );
			if ( dropItemId2 > 0 )
			{
				outString += ", " + CSVDataParser.Instance.GetKoreanName( "Item" , "ITEM_NAME" , dropItemId2 );
			}
			else
			{
				return outString;
			}

			long dropItemId3 = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition" , "TPOS_DROPITEM_3" , keyValue );
			if ( dropItemId3 > 0 )
			{
				outString += ", " + CSVDataParser.Instance.GetKoreanName( "Item" , "ITEM_NAME" , dropItemId3 );
			}
			else
			{
				return outString;
			}

			return outString;
		}

		/// <summary>
		/// 부대 점령 팝업에서 은화 보상 처리 함수
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_LBL_CorpsRewardSilver( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			long outValue = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition" , "TPOS_DROP_EXP" , keyValue );

			// 은화 증가 1.5배
			LanvoTra.PlayerData.PlayerBuf playerBuf = CSPlayer.Instance.GetPlayerInfo( ( long )PlayerInforType.MyNationInfo ).GetMyNation( ).GetPlayerBuf( ( long )SGkNationSystemTable.IncMonGetSilver );
			if ( playerBuf != null )
			{
				// The float multiply loses precision for rewards above about 16.7 million.
				outValue = ( long )( outValue * 1.5f );
			}

			return LanvoTra.StringManager.Instance.GetString_KR( 3900513 ) + " : " + outValue.ToString( ) + " " + LanvoTra.StringManager.Instance.GetString_KR( 3900514 );
		}
		
		/// <summary>
		/// 부대 점령 팝업에서 부대 보상 아이템 이미지 처리 함수, 부대 보상 아이템 이미지가 비어 있으면 아예 기존에 출력 시키지 않는다.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_BOX_Reward_01( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			string outString = ItemSymbolicManager.Instance.GetDropItemIconPath(keyValue);
			// A null icon path hides the control. Visibility is never set back to true here, so a
			// reused control stays hidden.
			if(outString == null)
				c.Visible = false;
			return outString;
		}
		
		/// <summary>
		/// 부대 점령 팝업에서 부대 보상 아이템 이미지 처리 함수, 해당 인덱스 아이템 이미지 출력
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_BOX_Reward_02_Item( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			long lItemId = 0;
			bool bCheckItem = CheckCorpRewardAddGear( keyValue , out lItemId );

			if ( bCheckItem )
			{
				return CSVDataParser.Instance.GetCSVData( "Item" , "ITEM_ICON" , lItemId );
			}
			else
			{
				// Visibility is set only on failure, so this assigns false; a successful call
				// leaves visibility as it was.
				c.Visible = bCheckItem;
			}

			return null;
		}


		/// <summary>
		/// 부대 점령 팝업에서 부대 보상 아이템 이미지 처리 함수, 해당 인덱스 아이템 이미지 출력
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_BOX_Reward_03_Item( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			long lItemId = 0;
			bool bCheckItem = CheckCorpRewardAddGear2( keyValue , out lItemId );

			if ( bCheckItem )
			{
				return CSVDataParser.Instance.GetCSVData( "Item" , "ITEM_ICON" , lItemId );
			}
			else
			{
				c.Visible = bCheckItem;
			}

			return null;
		}

		/// <summary>
		/// Grade background for the second reward slot, shown under the same check as the item icon
		/// for that slot.
		/// </summary>
		private string Onxxx_5292_BOX_Reward_02( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			long lItemId = 0;
			bool bCheckItem = CheckCorpRewardAddGear( keyValue , out lItemId );

			if ( bCheckItem )
			{
				return ItemSymbolicManager.Instance.GetItemGradeBgPath(lItemId);
			}
			else
			{
				c.Visible = bCheckItem;
			}

			return null;
		}
		
		/// <summary>
		/// Grade background for the third reward slot, using the second check function as the
		/// matching icon does.
		/// </summary>
		private string Onxxx_5292_BOX_Reward_03( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			long lItemId = 0;
			bool bCheckItem = CheckCorpRewardAddGear2( keyValue , out lItemId );

			if ( bCheckItem )
			{
				return ItemSymbolicManager.Instance.GetItemGradeBgPath(lItemId);
			}
			else
			{
				c.Visible = bCheckItem;
			}

			return null;
		}
		
		/// <summary>
		/// 부대 점령 팝업에서 부대 보상 아이템 이미지 처리 함수, 부대 보상 아이템 이미지가 비어 있으면 아예 기존에 출력 시키지 않는다.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_BOX_Reward_01_Back( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			if(ItemSymbolicManager.Instance.GetDropItemIconPath(keyValue) == null)
				c.Visible = false;
			return null;
		}
		
		/// <summary>
		/// 부대 점령 팝업에서 부대 보상 아이템 뒷 배경 처리 함수, 보상 아이템이 없으면 숨긴다.
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="keyValue"></param>
		/// <returns></returns>
		private string Onxxx_5292_BOX_Reward_02_Back( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			long lItemId = 0;
			c.Visible = CheckCorpRewardAddGear( keyValue , out lItemId );
			return null;
		}

		/// <summary>
		/// Back panel for the third reward slot; it is visible exactly when the third reward check
		/// passes.
		/// </summary>
		private string Onxxx_5292_BOX_Reward_03_Back( BitControl c , long KeyVar , long keyValue , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.ImageName;
			long lItemId = 0;
			c.Visible = CheckCorpRewardAddGear2( keyValue , out lItemId );
			return null;
		}

		#region Onxxx_5500_LBL

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 랭킹 등수 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InRanking_01( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByUserIn5500RankingList( AID );
			// Rank is zero-padded to at least three digits, so 7 shows as "007" and 1234 stays
			// "1234".
			return string.Format( "{0:000}" , CSRankManager.Instance.GetCSRank_Order( ( int )KeyVar , AID ) );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 이름 텍스트 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InName_01( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByUserIn5500RankingList( AID );
			return Onxxx_PlayerAID_LBL_Name( c , KeyVar , AID , out resultType , par1 );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 레벨 텍스트 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InLv_01( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByUserIn5500RankingList( AID );
			return Onxxx_PlayerAID_LBL_Level( c , KeyVar , AID , out resultType , par1 );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 점수 텍스트 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InScore_01( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByUserIn5500RankingList( AID );
			return CSUtils.Instance.GetString_Currency( CSRankManager.Instance.GetCSRank_AccValue( ( int )KeyVar , AID ) );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 국가 명 텍스트 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InCountry_01( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByUserIn5500RankingList( AID );
			return Onxxx_PlayerAID_LBL_CountryName( c , KeyVar , AID , out resultType , par1 );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 길드 명 텍스트 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InGuild_01( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByUserIn5500RankingList( AID );
			return Onxxx_PlayerAID_LBL_GuildName( c , KeyVar , AID , out resultType , par1 );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 스파이 수행 버튼 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_BTN_Spy( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			// The spy button is disabled on the player's own row and enabled on every other row,
			// so reused rows reset correctly.
			if ( AID == CSPlayer.Instance.GetAID( ) )
			{
				c.Enabled = false;
			}
			else
			{
				c.Enabled = true;
			}

			return null;
		}

		#endregion

		#region Onxxx_5500_LBL_02
		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 길드 랭킹 등수 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="GuildID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InRanking_02( BitControl c , long KeyVar , long GuildID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByGuildIn5500RankingList( GuildID );
			// Guild rank is taken from the zero-based row index rather than stored data, so row 0
			// shows "001". It is only correct when rows are in rank order.
			long lRankOrder = par1 + 1;
			return string.Format( "{0:000}" , lRankOrder );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 길드 이름 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="GuildID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InFalg_02( BitControl c , long KeyVar , long GuildID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByGuildIn5500RankingList( GuildID );
			return Onxxx_GuildID_LBL_GuildFlagName( c , KeyVar , GuildID , out resultType , par1 );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 길드 명 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="GuildID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InName_02( BitControl c , long KeyVar , long GuildID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByGuildIn5500RankingList( GuildID );
			return Onxxx_GuildID_LBL_GuildName( c , KeyVar , GuildID , out resultType , par1 );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 길드 레벨 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="GuildID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InLv_02( BitControl c , long KeyVar , long GuildID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByGuildIn5500RankingList( GuildID );
			return Onxxx_GuildID_LBL_GuildLevelValue( c , KeyVar , GuildID , out resultType , par1 );
		}


		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 길드 마스터 명 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="GuildID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InLeader_02( BitControl c , long KeyVar , long GuildID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByGuildIn5500RankingList( GuildID );
			return Onxxx_GuildID_LBL_GuildLeaderName( c , KeyVar , GuildID , out resultType , par1 );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 국가 명 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="GuildID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InCountry_02( BitControl c , long KeyVar , long GuildID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByGuildIn5500RankingList( GuildID );
			return Onxxx_GuildID_LBL_GuildCountryName( c , KeyVar , GuildID , out resultType , par1 );
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 길드 인원수 텍스트 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="GuildID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InPersonnel_02( BitControl c , long KeyVar , long GuildID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			string outString = string.Empty;
			if ( GuildID > 0 )
			{
				LanvoTra.PlayerData.Guild outGuild = LanvoTra.PlayerData.GuildManager.Instance.FindGuild( GuildID );
				if ( outGuild != null )
				{
					outString = outGuild.GuildMemberCount.ToString( );
				}
			}
			return outString;
		}

		/// <summary>
		/// 5500을 위한 랭킹 리스너
		/// 길드 명성 텍스트 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="GuildID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InScore_02( BitControl c , long KeyVar , long GuildID , out ScriptNameType resultType , int par1 )
		{
			// The score label sets no colour, unlike the other guild columns, so it keeps whatever
			// colour the control already has.
			resultType = ScriptNameType.StringName;
			return Onxxx_GuildID_LBL_GuildACCScore( c , KeyVar , GuildID , out resultType , par1 );
		}

		#endregion

		#region Onxxx_5500_LBL_03
		/// <summary>
		/// 5500을 위한 자유 전쟁의 랭킹 리스너
		/// 랭킹 등수 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InRanking_03( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByUserIn5500RankingList( AID );

			string outString = string.Empty;

			// Rank and server name both read the latest shared free war record; an AID missing
			// from it gives an empty string.
			long lBasicNum = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber( );
			CSFreeWar.FreeWarBasicInfo basicInfo = CSFreeWar.Instance.GetShareFreeWarBasicInfo( lBasicNum );
			if ( basicInfo != null )
			{
				CSFreeWar.FreeWarOneUserInfo userInfo = basicInfo.GetFreeWarOneUserInfo( AID );
				if ( userInfo != null )
				{
					outString = string.Format( "{0:000}" , userInfo.order );
				}
			}
			return outString;
		}

		/// <summary>
		/// 5500을 위한 자유 전쟁의 랭킹 리스너
		/// 서버 명 처리
		/// </summary>
		/// <param name="KeyVar"></param>
		/// <param name="AID"></param>
		/// <returns></returns>
		private string Onxxx_5500_LBL_InServerName_03( BitControl c , long KeyVar , long AID , out ScriptNameType resultType , int par1 )
		{
			resultType = ScriptNameType.StringName;
			c.Style.normal.textColor = GetColorByUserIn5500RankingList( AID );

			string outString = string.Empty;

			long lBasicNum = CSFreeWar.Instance.GetLatestShareFreeWarBasicNumber( );
			CSFreeWar.FreeWarBasicInfo basicInfo = CSFreeWar.Instance.GetShareFreeWarBasicInfo( lBasicNum );
			if ( basicInfo != null )
			{
				CSFreeWar.FreeWarOneUserInfo userInfo = basicInfo.GetFreeWarOneUserInfo( AID );
				if ( userInfo != null )
				{
					long lServerID = userInfo.serverID;
					// A server ID that is not in the global server list leaves the name empty.
					CSGlobalGameServerInfo.GameServerData serverData = CSGlobalGameServerInfo.Instance.FindServerData(lServerID);
					if (serverData != null)
					{
						outString = serverData.ServerName;
					}			
				}
			}											
			
			return outString;
		}
		#endregion
	}
}
