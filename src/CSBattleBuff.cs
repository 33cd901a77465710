/*
 * Keeps one commander's battle buffs and turns them into per-type buff summaries for display. Raw
 * buffs live in _dic_Buff under slot indexes. Add_Buff_Support and Add_Buff_Player write extra
 * per-field values into _dic_supportBuf and record GWar-derived AE buff IDs. Update_BattleBuffInfo
 * reads all of these together with the AE_Commander table and rebuilds the BBuffInfo entries keyed
 * by type. Every type is held both in _dic_BattleBuffInfo and in _list_Key_BattleBuffInfo, and
 * each add or remove touches both, so the list can be walked by index. Clear_BattleBuffInfo
 * empties the derived and support state but leaves _dic_Buff untouched.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra.PlayerData;

/// <summary>
///   <para>전투 버프 정보 클래스</para>
/// </summary>
public class CSBattleBuff
{
    /// <summary> 버프 ID 리스트 </summary>
    private Dictionary<Int64, CSBuff> _dic_Buff = new Dictionary<Int64, CSBuff>();

    /// <summary> 타입별 버프 정보 </summary>
    private Dictionary<BTLBuff.BBuffinfoType, BTLBuff.BBuffInfo> _dic_BattleBuffInfo = new Dictionary<BTLBuff.BBuffinfoType, BTLBuff.BBuffInfo>();

    /// <summary> 타입별 버프 정보 key </summary>
    private List<BTLBuff.BBuffinfoType> _list_Key_BattleBuffInfo = new List<BTLBuff.BBuffinfoType>();

    /// <summary>
    /// Per-buff-ID value overrides. The outer key is a fin_btl_bo_ae_id, the inner key is a field
    /// or column index, and the value is the amount. _list_Key_supportBuf mirrors the outer keys in
    /// insertion order so they can be walked by index.
    /// </summary>
    private Dictionary<Int64, Dictionary<Int64, Int64>> _dic_supportBuf = new Dictionary<Int64, Dictionary<Int64, Int64>>();
    private List<Int64> _list_Key_supportBuf = new List<Int64>();

    /// <summary>
    /// AE buff IDs derived from GWar player buffs, each listed once. Update_BattleBuffInfo appends
    /// them after the IDs taken from _dic_Buff.
    /// </summary>
    private List<Int64> _list_PBuffToAeBuffID = new List<Int64>();

    /// <summary>
    /// Scratch list of buff IDs used only inside Update_BattleBuffInfo, which clears it at its
    /// start and end.
    /// </summary>
    private List<Int64> _list_BuffID_Temp = new List<Int64>();

    /// <summary> 전투버프가 처치 버프인가? </summary>
    private bool IsBattleBuffDisPosition( Int64 buffID )
    {
        // Looks up the CAE_TYPE column of the AE_Commander row for this ID. Only the value 3 makes
        // this return true.
        if ( CSVDataParser.Instance.GetCSVIntData( "AE_Commander" , "CAE_TYPE" , buffID ) == 3 )
        {
            return true;
        }

        return false;
    }

    /// <summary> 버프 슬롯이 처치버프인 슬롯 ID 가져오기</summary>
    public Int64 GetID_Buff_DisPosition()
    {
        // Returns the first qualifying ID in dictionary enumeration order, so when several slots
        // qualify, the one returned depends on that order. ErrorValue means no slot matched.
        var it = _dic_Buff.GetEnumerator();
        while ( it.MoveNext() )
        {
            Int64 id  = it.Current.Value.GetVarValue( ( Int64 )GlobalVar.CSBuffCol.fin_btl_bo_ae_id );
            if ( IsBattleBuffDisPosition( id ) )
            {
                return id;
            }
        }
        return GlobalVar.ErrorValue;
    }

    /// <summary>
    ///   <para>버프에 담긴 버프의 정보를 가지고와서 비교해서 같으면 그 정보를 주기. ID만은 아님</para>
    /// </summary>
    public CSBuff Find_Buff( Int64 fin_btl_bo_ae_id )
    {
        // Linear scan that compares each slot's stored fin_btl_bo_ae_id, not the slot key. The
        // first match is returned, or null if none matches.
        var it = _dic_Buff.GetEnumerator();
        while ( it.MoveNext() )
        {
            CSBuff data = it.Current.Value;
            if ( data.GetVarValue( ( Int64 )GlobalVar.CSBuffCol.fin_btl_bo_ae_id ) == fin_btl_bo_ae_id )
            {
                return data;
            }
        }
        return null;
    }
    /// <summary>
    ///   <para>버프에 담긴 버프의 정보를 가지고와서 비교해서 같으면 그 정보를 주기. ID만은 아님</para>
    /// </summary>
    public CSBuff Find_Buff_Div( Int64 fin_btl_bo_ae_id )
    {
        var it = _dic_Buff.GetEnumerator();
        while ( it.MoveNext() )
        {
            CSBuff data = it.Current.Value;
            // Matches any buff whose stored ID lies within 10 of the argument, compared as a
            // float. For example, an argument of 4031 accepts stored IDs 4022 through 4040. The
            // first such buff in enumeration order is returned.
            if ( Mathf.Abs( data.GetVarValue( ( Int64 )GlobalVar.CSBuffCol.fin_btl_bo_ae_id ) - fin_btl_bo_ae_id ) < 10.0f )
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    ///   <para>버프 정보 추가하기</para>
    /// </summary>
    public CSBuff Add_Buff( Int64 index_Buff )
    {
        // Creates an empty CSBuff only for a new slot index and otherwise returns the existing
        // one, so repeated calls with the same index share one object.
        if ( !_dic_Buff.ContainsKey( index_Buff ) )
        {
            _dic_Buff.Add( index_Buff , new CSBuff() );
        }
        return _dic_Buff[index_Buff];
    }

    /// <summary>
    ///   <para>버프 정보 지우기</para>
    /// </summary>
    public Boolean Remove_Buff( Int64 index_Buff )
    {
        // Returns false for an unknown slot index instead of throwing.
        if ( _dic_Buff.ContainsKey( index_Buff ) )
        {
            _dic_Buff.Remove( index_Buff );
            return true;
        }
        return false;
    }

    /// <summary>
    ///   <para>버프 정보를 업데이트</para>
    /// </summary>
    private void UpdateBattleBuffInfo( BTLBuff.BBuffinfoType type , Int64 fin_btl_bo_ae_id , BTLBuff.AE_Field field , Int64 cae_buff_type , Int64 originValue )
    {
        // Creates the BBuffInfo for a type on first use and records the type in the key list,
        // keeping the dictionary and the list in step.
        if ( !_list_Key_BattleBuffInfo.Contains( type ) )
        {
            _dic_BattleBuffInfo.Add( type , new BTLBuff.BBuffInfo( type ) );
            _list_Key_BattleBuffInfo.Add( type );
        }

        _dic_BattleBuffInfo[ type ].UpdateBuff( fin_btl_bo_ae_id , field , cae_buff_type , originValue );
    }

    /// <summary>
    ///   <para>버프 정보를 추가</para>
    /// </summary>
    private void AddBattleBuffInfo( Int64 fin_btl_bo_ae_id , BTLBuff.AE_Field field , Int64 cae_buff_divd , Int64 cae_buff_type , Int64 originValue )
    {
        // The type comes from CSBuffBasicManager using the field and CAE_BUFF_DIVD. A _SPECIAL
        // buff is always recorded under _SPECIAL. A positive value is also recorded a second time
        // under the type for divd 0, or under the type for divd 1 when divd 0 maps to DEFAULT. Any
        // other type is recorded once, with DEFAULT replaced by _TACTICS.
        BTLBuff.BBuffinfoType type = CSBuffBasicManager.Instance.GetBattleBuffType( field , cae_buff_divd );
        if ( type == BTLBuff.BBuffinfoType._SPECIAL )
        {
            UpdateBattleBuffInfo( type , fin_btl_bo_ae_id , field , cae_buff_type , originValue );
            if ( originValue > 0 )
            {
                BTLBuff.BBuffinfoType type2 = CSBuffBasicManager.Instance.GetBattleBuffType( field , 0 );

                if ( type2 == BTLBuff.BBuffinfoType.DEFAULT )
                {
                    type2 = CSBuffBasicManager.Instance.GetBattleBuffType( field , 1 );
                }

                UpdateBattleBuffInfo( type2 , fin_btl_bo_ae_id , field , cae_buff_type , originValue );
            }
        }
        else
        {
            if ( type == BTLBuff.BBuffinfoType.DEFAULT )
            {
                type = BTLBuff.BBuffinfoType._TACTICS;
            }
            UpdateBattleBuffInfo( type , fin_btl_bo_ae_id , field , cae_buff_type , originValue );
        }
    }

    /// <summary>
    ///   <para>전투 버프 정보 각각 토탈 수치 대로 정렬하기</para>
    /// </summary>
    public void Sort_BattleBuffInfo_TotalValue()
    {
        // Asks each BBuffInfo to sort itself by total value, visiting types in key-list order.
        for ( Int32 i = 0 , count = _list_Key_BattleBuffInfo.Count ; i < count ; ++i )
        {
            _dic_BattleBuffInfo[ _list_Key_BattleBuffInfo[ i ] ].Sort_TotalValue();
        }
    }

    /// <summary>
    ///   <para>전투 버프 정보 초기화</para>
    /// </summary>
    private void ResetBattleBuffInfo()
    {
        // Resets every existing BBuffInfo without removing it, so types left from the previous
        // update stay until CleanBattleBuffInfo decides whether to drop them.
        for ( Int32 i = 0 , count = _list_Key_BattleBuffInfo.Count ; i < count ; ++i )
        {
            _dic_BattleBuffInfo[ _list_Key_BattleBuffInfo[ i ] ].Reset();
        }
    }

    /// <summary>
    ///   <para>전투 버프 정보 스킬 버프 대신 전술 버프의 존재를 확인하며 아무 정보없는거 삭제</para>
    /// </summary>
    private void CleanBattleBuffInfo()
    {
        // Walks backwards because entries are removed from _list_Key_BattleBuffInfo inside the
        // loop; walking forwards would skip the item after each removal. Types whose IsClean is
        // true are cleared and dropped from both collections, and the others are asked to Clean
        // themselves.
        for ( Int32 i = _list_Key_BattleBuffInfo.Count - 1 , down = 0 ; i >= down ; --i )
        {
            BTLBuff.BBuffinfoType key = _list_Key_BattleBuffInfo[ i ];
            if ( _dic_BattleBuffInfo[ key ].IsClean() )
            {
                _dic_BattleBuffInfo[ key ].AllClear();
                _dic_BattleBuffInfo[ key ] = null;
                _dic_BattleBuffInfo.Remove( key );
                _list_Key_BattleBuffInfo.Remove( key );
            }
            else
            {
                _dic_BattleBuffInfo[ key ].Clean();
            }
        }
    }

    /// <summary>
    ///   <para>전투 버프 정보 초기화-이건 끄기 전에만 쓰고 딕셔너리도 비워야됨</para>
    /// </summary>
    public void Clear_BattleBuffInfo()
    {
        // Clears every BBuffInfo and every inner support dictionary, then empties the key lists
        // and the GWar buff ID list. _dic_Buff keeps its slots.
        for ( Int32 i = 0 , count = _list_Key_BattleBuffInfo.Count ; i < count ; ++i )
        {
            BTLBuff.BBuffinfoType key = _list_Key_BattleBuffInfo[ i ];
            _dic_BattleBuffInfo[ key ].AllClear();
            _dic_BattleBuffInfo[ key ] = null;
        }
        _dic_BattleBuffInfo.Clear();
        _list_Key_BattleBuffInfo.Clear();

        for ( Int32 i = 0 , count = _list_Key_supportBuf.Count ; i < count ; ++i )
        {
            _dic_supportBuf[ _list_Key_supportBuf[ i ] ].Clear();
        }

        _dic_supportBuf.Clear();
        _list_Key_supportBuf.Clear();

        _list_PBuffToAeBuffID.Clear();
    }



    /// <summary>
    ///   <para>현재 있는 버프를 정보로 만들어서 가지고 있는 전투 버프 정보를 리턴하기</para>
    /// </summary>
    public BTLBuff.BBuffInfo Find_BBuffInfo( BTLBuff.BBuffinfoType type )
    {
        // Returns null when the type has no entry, including after CleanBattleBuffInfo has removed
        // it.
        if ( _list_Key_BattleBuffInfo.Contains( type ) )
        {
            return _dic_BattleBuffInfo[ type ];
        }
        return null;
    }

    private void Add_TempDic( Int64 key , Int64 type , Int64 value )
    {
        // There are three cases. A new buff ID creates its inner dictionary and records the key. A
        // new field is added. An existing field is overwritten, so the last value written wins.
        if ( !_dic_supportBuf.ContainsKey( key ) )
        {
            Dictionary<Int64 , Int64> sD = new Dictionary<Int64 , Int64>();
            sD.Add( type , value );
            _dic_supportBuf.Add( key , sD );
            _list_Key_supportBuf.Add( key );
        }
        else if ( !_dic_supportBuf[ key ].ContainsKey( type ) )
        {
            _dic_supportBuf[ key ].Add( type , value );
        }
        else
        {
            _dic_supportBuf[ key ][ type ] = value;
        }
    }

    /// <summary>
    ///   <para>지원 버프공격력을</para>
    /// </summary>
    private void Check_Buff_Support( Int64 fin_btl_bo_ae_id , Int64 cmdID , Int32 position )
    {
        // Does nothing when no commander exists for cmdID. Otherwise CSBuffBasicManager supplies
        // two column/value pairs for this position and commander, and each pair is stored under
        // the fixed buff ID only when its value is positive.
        Commander cmd = CSPlayer.Instance.GetCommander( cmdID );
        if ( cmd == null )
        {
            return;
        }

        Int64 divColName, divValue, typeColName, typeValue;
        CSBuffBasicManager.Instance.GetSupportorBuf( position , cmd , out divColName , out divValue , out typeColName , out typeValue );

        if ( divValue > 0 )
        {
            Add_TempDic( fin_btl_bo_ae_id , divColName , divValue );
        }

        if ( typeValue > 0 )
        {
            Add_TempDic( fin_btl_bo_ae_id , typeColName , typeValue );
        }
    }

    /// <summary>
    /// <para>지원! 버프나라오</para>
    /// </summary>
    public void Add_Buff_Support( Int64 cmdID1 , Int64 cmdID2 , Int64 cmdID3 , Int64 cmdID5 )
    {
        // Each supportor argument has its own fixed buff ID and position code: 10, 11, 12 and 14
        // for the first, second, third and fifth supportor respectively.
        Check_Buff_Support( ( Int64 ) GlobalVar.AeCommanderFixedID.FixedBuff4001 , cmdID1 , 10 );

        Check_Buff_Support( ( Int64 ) GlobalVar.AeCommanderFixedID.FixedBuff4011 , cmdID2 , 11 );

        Check_Buff_Support( ( Int64 ) GlobalVar.AeCommanderFixedID.FixedBuff4021 , cmdID3 , 12 );

        Check_Buff_Support( ( Int64 ) GlobalVar.AeCommanderFixedID.FixedBuff4061 , cmdID5 , 14 );

        // FixedBuff4031 has no supportor argument. Its values come from the buff already held with
        // that ID, and nothing is added if no such buff exists.
        const Int64 fin_btl_bo_ae_id = ( Int64 ) GlobalVar.AeCommanderFixedID.FixedBuff4031;
        CSBuff buff = Find_Buff( fin_btl_bo_ae_id );
        if ( buff != null )
        {
            Int64 typeColName = buff.GetVarValue( ( Int64 ) GlobalVar.SkillAEColumn.cae_value_01_name );
            Int64 divValue = buff.GetVarValue( ( Int64 ) GlobalVar.SkillAEColumn.cae_value_01 );

            Int64 typeColName2 = buff.GetVarValue( ( Int64 ) GlobalVar.SkillAEColumn.cae_value_02_name );
            Int64 typeValue = buff.GetVarValue( ( Int64 ) GlobalVar.SkillAEColumn.cae_value_02 );

            // 구분값이 없어 버프량에 따라 비교
            if ( divValue > 0 )
            {
                // The first value is stored under the column named by cae_value_01_name and the
                // second under cae_value_02_name. Non-positive values are skipped.
                Add_TempDic( fin_btl_bo_ae_id , typeColName , divValue );
            }

            if ( typeValue > 0 )
            {
                Add_TempDic( fin_btl_bo_ae_id , typeColName2 , typeValue );
            }
        }
    }

    /// <summary>
    /// <para>GWar버프 리스트에서 전투버프로 바꾸기</para>
    /// </summary>
    public void Add_Buff_Player( List<Int64> gwarBuffIDList )
    {
        // An empty list returns at once; a null list would throw on Count.
        if ( gwarBuffIDList.Count < 1 )
        {
            return;
        }

        for ( Int32 i = 0 , count = gwarBuffIDList.Count ; i < count ; ++i )
        {
            Int64 gwarBuffID = gwarBuffIDList[ i ];
            // Each GWar buff maps to an AE buff ID through the PBuff table, and IDs of 0 or below
            // are skipped.
            Int64 aeBuffID = CSVDataParser.Instance.GetCSVIntData( "PBuff" , "PBUFF_AE_BUFF" , gwarBuffID );
            if ( aeBuffID > 0 )
            {
                // Tries every AE field from CAE_PATK up to but not including CAE_END, reading the
                // AE_Commander column named after the field. Only positive values are stored, and
                // the AE buff ID is listed once even when many of its fields match.
                for ( BTLBuff.AE_Field afield = BTLBuff.AE_Field.CAE_PATK ; afield < BTLBuff.AE_Field.CAE_END ; ++afield )
                {
                    Int64 index = CSVDataParser.Instance.GetEnumAEFiled( afield );
                    Int64 value = CSVDataParser.Instance.GetCSVIntData( "AE_Commander" , afield.ToString() , aeBuffID );
                    if ( value > 0 )
                    {
                        if ( !_list_PBuffToAeBuffID.Contains( aeBuffID ) )
                        {
                            _list_PBuffToAeBuffID.Add( aeBuffID );
                        }

                        Add_TempDic( aeBuffID , index , value );
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the per-type summaries for commander btl_cmd_id from slot buffs, GWar-derived IDs
    /// and support overrides. Support and GWar values only count if Add_Buff_Support and
    /// Add_Buff_Player ran before this call.
    /// </summary>
    public void Update_BattleBuffInfo( Int64 btl_cmd_id )
    {
        _list_BuffID_Temp.Clear();

        // Existing types are only reset here; removal happens at the end through
        // CleanBattleBuffInfo.
        ResetBattleBuffInfo();




        // 버프 목록 채우기
        var it = _dic_Buff.GetEnumerator();
        while ( it.MoveNext() )
        {
            // Slots whose stored fin_btl_bo_ae_id is 0 or negative are ignored.
            Int64 id = ( ( CSBuff ) it.Current.Value ).GetVarValue( ( Int64 ) GlobalVar.CSBuffCol.fin_btl_bo_ae_id );
            if ( id > 0 )
            {
                _list_BuffID_Temp.Add( id );
            }
        }

        // GWar-derived IDs are appended after the slot IDs, so an ID present in both places is
        // processed twice.
        if ( _list_PBuffToAeBuffID.Count > 0 )
        {
            for ( Int32 i = 0 , count = _list_PBuffToAeBuffID.Count ; i < count ; ++i )
            {
                _list_BuffID_Temp.Add( _list_PBuffToAeBuffID[ i ] );
            }
        }

        // Without a commander the method returns here, after the reset but before
        // CleanBattleBuffInfo, so the existing types keep their reset state.
        Commander cmd = CSPlayer.Instance.GetCommander( btl_cmd_id );
        if ( cmd == null )
        {
            return;
        }

        Int64 nationID;
        cmd.GetData( ( Int64 ) GlobalVar.CommanderCol.nation_id , out nationID );
        // 각 버프의 데이터만큼 BattleBuff 필요
        for ( Int32 i = 0 , count = _list_BuffID_Temp.Count ; i < count ; ++i )
        {
            Int64 id = _list_BuffID_Temp[ i ];
            // Only buffs whose CAE_SHOW_ICON equals STATE_ON contribute to the summary.
            Int64 showIcon = CSVDataParser.Instance.GetCSVIntData( "AE_Commander" , "CAE_SHOW_ICON" , id );

            if ( showIcon == ( Int64 ) GlobalVar.CAE_SHOW_ICON.STATE_ON )
            {
                Int64 divDivd = CSVDataParser.Instance.GetCSVIntData( "AE_Commander" , "CAE_BUFF_DIVD" , id );
                Int64 divType = CSVDataParser.Instance.GetCSVIntData( "AE_Commander" , "CAE_BUFF_TYPE" , id );


                for ( BTLBuff.AE_Field afield = BTLBuff.AE_Field.CAE_PATK ; afield < BTLBuff.AE_Field.CAE_END ; ++afield )
                {
                    Int64 value = 0;
                    Int64 index = CSVDataParser.Instance.GetEnumAEFiled( afield );

                    // An ID with a support entry takes values only from that entry. Fields missing
                    // from the entry stay 0, and the AE_Commander table is not read for them. IDs
                    // without an entry read every field from the table.
                    if ( _dic_supportBuf.ContainsKey( id ) )
                    {
                        if ( _dic_supportBuf[ id ].ContainsKey( index ) )
                        {
                            value = _dic_supportBuf[ id ][ index ];
                        }
                    }
                    else
                    {
                        value = CSVDataParser.Instance.GetCSVIntData( "AE_Commander" , afield.ToString() , id );
                    }

                    // Zero and ErrorValue are skipped. With nation_id 2 or less every remaining
                    // value is added. Otherwise only CAE_BUFF_TYPE 1 buffs are considered, and
                    // only when CAE_BUFF_DIVD is 2 or the value is negative. For example, nation
                    // 5, type 1, divd 0 skips value 30 but adds value -30.
                    if ( value != 0 && value != GlobalVar.ErrorValue )
                    {
                        if ( nationID <= 2 )
                        {
                            AddBattleBuffInfo( id , afield , divDivd , divType , value );
                        }
                        else if ( divType == 1 )
                        {
                            if ( divDivd == 2 || value < 0 )
                            {
                                AddBattleBuffInfo( id , afield , divDivd , divType , value );
                            }
                        }



                    }
                }

                // Buffs with CAE_BUFF_DIVD 2 get one extra entry with field CAE_END and value 0,
                // whatever their nation or field values.
                if ( divDivd == 2 )
                {
                    AddBattleBuffInfo( id , BTLBuff.AE_Field.CAE_END , divDivd , divType , 0 );
                }
            }
        }

        // The scratch list is emptied, and CleanBattleBuffInfo then drops the types that ended up
        // empty.
        _list_BuffID_Temp.Clear();


        // 버프 취합 로직
        CleanBattleBuffInfo();
    }

    /// <summary>
    ///   <para>각 버프 정보의 타입별 리스트</para>
    /// </summary>
    public List<BTLBuff.BBuffinfoType> GetList_BattleBuffInfoType( Int64 btl_cmd_id )
    {
        // Rebuilds the summaries first, then returns the internal key list itself rather than a
        // copy, so later updates change what the caller holds. Returns null when no types remain.
        Update_BattleBuffInfo( btl_cmd_id );
        if ( _list_Key_BattleBuffInfo.Count > 0 )
        {
            return _list_Key_BattleBuffInfo;
        }
        return null;
    }

    /// <summary>
    ///   <para>타입에 해당하는 버프리스트 주기</para>
    /// </summary>
    public List<Int64> GetList_BuffInfo( BTLBuff.BBuffinfoType type )
    {
        // Returns null for a type with no entry.
        if ( _list_Key_BattleBuffInfo.Contains( type ) )
        {
            return _dic_BattleBuffInfo[ type ].GetList_Buff();
        }
        return null;
    }
}
