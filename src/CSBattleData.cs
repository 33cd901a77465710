/*
 * Holds the client-side state of one battle. This covers the battle objects keyed by commander ID,
 * a map and supportor record for each side, per-target lists of commanders in the order they first
 * appeared, the action order and the troop ban-skill list. InitBattleData resets this state before
 * a battle. AddNewBattleObject fills the table and origin lists, MakeSupportorData collects
 * supportors from positions above 9, and Set_Buff_BattleObject then builds each origin commander's
 * buffs from its side's supportors and GWar buffs. A commander's side comes from comparing its
 * nation with the user's, flipped by DirectionOnBattle. Positions are 1-based map cells split into
 * row and column by MAX_CELL_W.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LanvoTra;
using LanvoTra.PlayerData;

public class CSBattleData
{
    /// <summary>
    /// The screen side the user's own nation takes in this battle. GetDirection_Commander and
    /// IsLeftCommander mirror every commander by it.
    /// </summary>
    private SGDirection _directionOnBattle = SGDirection.LEFT;

    public SGDirection DirectionOnBattle
    {
        get {
            return _directionOnBattle;
        }
        set {
            _directionOnBattle = value;
        }
    }

    /// <summary> 배틀에서 쓰는 변수들 리스트 </summary>
    private LanvoTra.PlayerData.InventoryBase m_MemberData = new LanvoTra.PlayerData.InventoryBase();

    /// <summary> 배틀에 관여하게 된 모든 장수 </summary>
    public Dictionary<Int64 , CSBattleObject> m_BattleObjectTable = new Dictionary<Int64 , CSBattleObject>();

    /// <summary> 배틀 맵 정보 </summary>
    public Dictionary<SGDirection , CSBattleMap> _dic_BattleMap = new Dictionary<SGDirection , CSBattleMap>();

    /// <summary> 배틀 지원장수 정보 </summary>
    private Dictionary<SGDirection , CSBattleSupportor> _dic_battleSupportor = new Dictionary<SGDirection , CSBattleSupportor>();

    /// <summary> 배틀 장수 처음 나오는 100단위 리스트 </summary>
    private Dictionary<SGTarget , List<Int64>> _dic_BattleObect_Origin = new Dictionary<SGTarget , List<Int64>>();

    /// <summary> 액션 순서 리스트 </summary>
    public List<Int64> m_ActionList = new List<Int64>();

    /// <summary> 참여한 진영 리스트 </summary>
    public List<Int64> m_CampList = new List<Int64>();

    /// <summary> 부대 특성 사용 할 수 없는 스킬 </summary>
    private List<Int64> _troopsBanSkillIDList = new List<Int64>();


    //////////////////////////////////////////////////////////////////////////

    public CSBattleData()
    {
        // Only LEFT and RIGHT maps and supportors, and only the HIMSELF and ANOTHER_01 origin
        // lists, are ever created. The dictionary indexers used throughout throw
        // KeyNotFoundException for any other key.
        _dic_BattleMap.Add( SGDirection.LEFT , new CSBattleMap() );
        _dic_BattleMap.Add( SGDirection.RIGHT , new CSBattleMap() );

        _dic_battleSupportor.Add( SGDirection.LEFT , new CSBattleSupportor() );
        _dic_battleSupportor.Add( SGDirection.RIGHT , new CSBattleSupportor() );

        _dic_BattleObect_Origin.Add( SGTarget.HIMSELF , new List<Int64>() );
        _dic_BattleObect_Origin.Add( SGTarget.ANOTHER_01 , new List<Int64>() );
    }
    /// <summary>
    /// The supportor record for a side is created once in the constructor and reset by
    /// InitBattleData and MakeSupportorData.
    /// </summary>
    public CSBattleSupportor Get_Supportor( SGDirection direction )
    {
        return _dic_battleSupportor[ direction ];
    }

    /// <summary> 배틀 시작하기전 초기화 </summary>
    public void InitBattleData()
    {
        // Resets both side maps and supportors, the member variables, the battle object table, the
        // camp list, the ban-skill list and both origin lists. m_ActionList is not cleared here;
        // UpdateActionList replaces it.
        _dic_BattleMap[ SGDirection.LEFT ].Init();
        _dic_BattleMap[ SGDirection.RIGHT ].Init();
        _dic_battleSupportor[ SGDirection.LEFT ].Init();
        _dic_battleSupportor[ SGDirection.RIGHT ].Init();

        m_MemberData.Clear();
        m_BattleObjectTable.Clear();

        m_CampList.Clear();

        _troopsBanSkillIDList.Clear();


        Clear_BattleObect_Origin( SGTarget.HIMSELF );
        Clear_BattleObect_Origin( SGTarget.ANOTHER_01 );
    }

    /// <summary> 지원장수 데이터 만들기 </summary>
    public void MakeSupportorData()
    {
        // Rebuilt from scratch on each call. Both sides are reset, then every battle object at a
        // position above 9 is added, with its position, to the supportor record of its commander's
        // side.
        _dic_battleSupportor[ SGDirection.LEFT ].Init();
        _dic_battleSupportor[ SGDirection.RIGHT ].Init();

        var it = m_BattleObjectTable.GetEnumerator();
        while ( it.MoveNext() )
        {
            CSBattleObject bo = it.Current.Value;
            Int64 position;
            bo.GetVarValue( ( Int64 ) GlobalVar.BOCol.btl_bo_position , out position );

            // 지원 포지션은 10번 이후
            if ( position > 9 )
            {
                Int64 battle_cmd_id;
                bo.GetVarValue( ( Int64 ) GlobalVar.BOCol.battle_cmd_id , out battle_cmd_id );
                SGDirection direction = GetDirection_Commander( battle_cmd_id );
                _dic_battleSupportor[ direction ].AddCMD( battle_cmd_id , position );
            }
        }
    }

    /// <summary>
    /// <para>지금 쓰이는 함수 같지 않지만 혹시 모르니 넣어놓습니다.</para>
    /// </summary>
    public Boolean GetVarValue( Int64 var , out Int64 value )
    {
        // Reads a battle variable from the member data that UpdateDataPair merges in, for example
        // btl_deck_position and IsDebug used below.
        return m_MemberData.GetData( var , out value );
    }

    public Boolean PopVarValue( Int64 var , out Int64 value )
    {
        return m_MemberData.PopData( var , out value );
    }

    /// <summary> 캐릭터가 받을 액션 정보 업데이트 </summary>
    public void UpdateActionList( List<LanvoTra.VarDataPair> DataList )
    {
        // The list is replaced, not merged. Only each pair's Value is kept as the action entry,
        // and the action UI is rebuilt after the list is complete.
        m_ActionList.Clear();

        for ( Int32 i = 0 , count = DataList.Count ; i < count ; ++i )
        {
            LanvoTra.VarDataPair data = DataList[ i ];
            Int64 skillID = data.Value;

            m_ActionList.Add( skillID );
        }

        CSBattleObjectMgr.Instance.MakeActionListUI2();
    }

    /// <summary> 수신한 데이터 리스트로 배틀 데이터를 갱신한다. </summary>
    public void UpdateDataPair( List<LanvoTra.VarDataPair> DataList )
    {
        // Every pair is merged into the member data first. The loop then reacts only to
        // btl_weather, showing the weather view for any nonzero value and hiding it for 0.
        m_MemberData.UpdateDataPair( DataList );

        for ( Int32 i = 0 ; i < DataList.Count ; ++i )
        {
            LanvoTra.VarDataPair data = DataList[ i ];

            switch ( data.Var )
            {
                case ( Int64 ) GlobalVar.CSBattle.btl_weather:
                    if ( data.Value == 0 )
                    {
                        // 해당 날씨가 없음
                        BattleViewForDesign.Instance.OnShowBattleWeather( false );
                    }
                    else
                    {
                        // 해당 날씨 있음
                        BattleViewForDesign.Instance.OnShowBattleWeather( true );
                    }
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary> 해당위치 행에 있는 유닛 </summary>
    public List<Int64> GetSameRowBOList( Int64 position , SGTarget otype )
    {
        // The default range of 3 lets every column of the row pass the column filter.
        return GetSameRowBOList( position , otype , 3 );
    }

    /// <summary>
    /// Collects keys of otype objects in the same row as position. The column is judged by position
    /// % 3: remainder 1 needs a range of 3 or more, remainder 2 needs 2 or more, and remainder 0
    /// needs 1 or more. For example, a range of 2 keeps positions 5 and 6 but not 4.
    /// </summary>
    public List<Int64> GetSameRowBOList( Int64 position , SGTarget otype , Int64 InRangeColumnNumber )
    {
        Int64 row = CSBattleMap.GetRowNumber( position );

        List<Int64> BOKeyList = new List<Int64>();
        var it = m_BattleObjectTable.GetEnumerator();
        while ( it.MoveNext() )
        {
            Int64 key = ( Int64 ) it.Current.Key;
            CSBattleObject bo = it.Current.Value;

            if ( otype == bo.BOType )
            {
                Int64 currPos;
                bo.GetVarValue( ( Int64 ) GlobalVar.BOCol.btl_bo_position , out currPos );

                Int64 currRow = CSBattleMap.GetRowNumber( currPos );

                if ( currRow == row )
                {
                    if ( currPos % 3 == 1 && InRangeColumnNumber >= 3 ) BOKeyList.Add( key );
                    if ( currPos % 3 == 2 && InRangeColumnNumber >= 2 ) BOKeyList.Add( key );
                    if ( currPos % 3 == 0 && InRangeColumnNumber >= 1 ) BOKeyList.Add( key );
                }
            }
        }
        return BOKeyList;
    }

    // 적이 이동했을 때 평화화살 때문에 추가된 함수
    public List<Int64> GetOtherBOList( Int64 InRangeColumnNumber )
    {
        // Uses the same column filter as GetSameRowBOList, but applies it to every ANOTHER_01
        // object on any row.
        List<Int64> BOKeyList = new List<Int64>();

        var it = m_BattleObjectTable.GetEnumerator();
        while ( it.MoveNext() )
        {
            CSBattleObject bo = it.Current.Value;

            if ( bo.BOType == SGTarget.ANOTHER_01 )
            {
                Int64 key = ( Int64 ) it.Current.Key;
                Int64 currPos;
                bo.GetVarValue( ( Int64 ) GlobalVar.BOCol.btl_bo_position , out currPos );

                if ( currPos % 3 == 1 && InRangeColumnNumber >= 3 ) BOKeyList.Add( key );
                if ( currPos % 3 == 2 && InRangeColumnNumber >= 2 ) BOKeyList.Add( key );
                if ( currPos % 3 == 0 && InRangeColumnNumber >= 1 ) BOKeyList.Add( key );
            }
        }
        return BOKeyList;
    }

    /// <summary> 해당위치 열에 있는 유닛 </summary>
    public List<Int64> GetSameColumnBOList( Int64 position , SGTarget otype )
    {
        // Keeps every otype object whose column number matches that of position, with no range
        // limit.
        Int64 column = CSBattleMap.GetColumnNumber( position );

        List<Int64> BOKeyList = new List<Int64>();
        var it = m_BattleObjectTable.GetEnumerator();
        while ( it.MoveNext() )
        {
            Int64 key = ( Int64 ) it.Current.Key;
            CSBattleObject bo = it.Current.Value;

            if ( otype == bo.BOType )
            {
                Int64 currPos;
                bo.GetVarValue( ( Int64 ) GlobalVar.BOCol.btl_bo_position , out currPos );

                Int64 currColumn = CSBattleMap.GetColumnNumber( currPos );

                if ( currColumn == column )
                {
                    BOKeyList.Add( key );
                }
            }
        }

        return BOKeyList;
    }

    /// <summary> 클랜전 배틀로직에 적용하기 추가 </summary>
    public Boolean IsMyTeamTargetType( Int64 ASK_TARGET )
    {
        // True only for the five TEAM target kinds listed; any other value counts as not own team.
        if ( ASK_TARGET == Skill_Target.TEAM ||
            ASK_TARGET == Skill_Target.TEAM_STRATEGY ||
            ASK_TARGET == Skill_Target.TEAM_MAGIC ||
            ASK_TARGET == Skill_Target.TEAM_MELEE ||
            ASK_TARGET == Skill_Target.TEAM_ARCHERY )
        {
            return true;
        }

        return false;
    }

    /// <summary>
    ///   <para>배틀 장수 Direction에 적합한지?</para>
    /// </summary>
    public bool IsLeftCommander( Int64 CMDID )
    {
        // True when the commander belongs to the user's nation and the user is on LEFT, or belongs
        // to another nation and the user is on RIGHT. That is exactly when GetDirection_Commander
        // returns LEFT.
        if ( CSPlayer.Instance.GetPlayerInfo( ( Int64 ) GlobalVar.PlayerType.USER ).IsMyNationCommander( CMDID ) )
        {
            if ( _directionOnBattle == SGDirection.LEFT )
            {
                return true;
            }
        }
        else if ( _directionOnBattle == SGDirection.RIGHT )
        {
            return true;
        }

        return false;
    }

    /// <summary> 해당 장수가 배틀 방향의 왼쪽에 배치되는지? </summary>
    public SGDirection GetDirection_Commander( Int64 CMDID )
    {
        // Own-nation commanders sit on the user's side and all others sit opposite. For example,
        // with DirectionOnBattle RIGHT an own commander gets RIGHT and an enemy gets LEFT; with
        // LEFT the result is reversed.
        if ( CSPlayer.Instance.GetPlayerInfo( ( Int64 ) GlobalVar.PlayerType.USER ).IsMyNationCommander( CMDID ) )
        {
            if ( _directionOnBattle == SGDirection.LEFT )
            {
                return SGDirection.LEFT;
            }
        }
        else if ( _directionOnBattle == SGDirection.RIGHT )
        {
            return SGDirection.LEFT;
        }

        return SGDirection.RIGHT;
    }

    /// <summary> CSPlayer 쪽 장수일 경우 이므로 true값 반환 </summary>
    public bool IsMyCMD( Int64 CMDID )
    {
        // Ownership is decided by CSPlayer.IsMyCommander here, whereas GetTarget compares nation
        // IDs.
        return CSPlayer.Instance.IsMyCommander( CMDID );
    }

    /// <summary>
    ///   <para>c_id에 대한 아측/적측 대상 지정을 한다.</para>
    /// </summary>
    public SGTarget GetTarget( Int64 cmdID )
    {
        // Returns HIMSELF only for a known, non-NPC commander whose nation_id equals the user's
        // nation. Unknown and NPC commanders always get ANOTHER_01.
        Boolean isNPC = false;
        Commander cmder = CSPlayer.Instance.GetCommander( cmdID, out isNPC);
        if ( cmder != null && !isNPC )
        {
            Int64 nationID = cmder.GetVarValue( ( Int64 ) GlobalVar.CommanderCol.nation_id );
            if ( nationID == CSPlayer.Instance.GetPlayerInfo( ( Int64 ) GlobalVar.PlayerType.USER ).GetMyNationID() )
            {
                return SGTarget.HIMSELF;
            }
        }

        return SGTarget.ANOTHER_01; // 적측 대상
    }

    private static void IndexToPoint( Int32 index , out Int32 row , out Int32 column )
    {
        // Row is the quotient and column the remainder of division by MAX_CELL_W, so index = row *
        // MAX_CELL_W + column, which PointToIndex computes back.
        row = index / CSBattleMap.MAX_CELL_W;
        column = index % CSBattleMap.MAX_CELL_W;
    }

    private static Int32 PointToIndex( Int32 row , Int32 column )
    {
        return row * CSBattleMap.MAX_CELL_W + column;
    }

    /// <summary>
    ///   <para>map 좌표에 따른 인덱스로 바꾸어줌. x, y좌표 배열위치</para>
    /// </summary>
    public static void GetMapIndex( Int64 position , out Int32 xIndex , out Int32 yIndex )
    {
        GetMapIndex( ( Int32 ) position , out xIndex , out yIndex );
    }
    /// <summary>
    ///   <para>map 좌표에 따른 인덱스로 바꾸어줌. x, y좌표 배열위치</para>
    /// </summary>
    public static void GetMapIndex( Int32 position , out Int32 xIndex , out Int32 yIndex )
    {
        // Map positions start at 1, so position 1 gives index 0, which is row 0, column 0. The
        // first out parameter, xIndex, receives the row and yIndex receives the column.
        position -= 1; //인덱스는 -1
        IndexToPoint( position , out xIndex , out yIndex );
    }

    public static Int32 GetMapPosition( Int32 xIndex , Int32 yIndex )
    {
        // Inverse of GetMapIndex. The first argument is the row and the second the column, and 1
        // is added back, so GetMapPosition(0, 0) returns 1.
        Int32 grid = PointToIndex( xIndex , yIndex );
        Int32 position = grid + 1;

        return position;
    }

    /// <summary>
    ///   <para>2열과 3열의 위치 차이 문제로 번역. SGShared.CODES.POSITION_CODES.POSITION_##</para>
    /// </summary>
    public void UpdateBattleIconPosition( Int64 CMDID , Int64 oldPosition , Int64 newPosition )
    {
        // Narrows both positions to Int32 and forwards to the overload below.
        this.UpdateBattleIconPosition( CMDID , ( Int32 ) oldPosition , ( Int32 ) newPosition );
    }

    /// <summary>
    ///   <para>2열과 3열의 위치 차이 문제로 번역. SGShared.CODES.POSITION_CODES.POSITION_##</para>
    /// </summary>
    public void UpdateBattleIconPosition( Int64 CMDID , Int32 oldPosition , Int32 newPosition )
    {
        // Move duration is scaled by the battle acceleration. The second time value passed to
        // MoveTo stays 0 for an ordinary on-field move.
        float timeAccWithScale = CSBattleObjectMgr.BattleIconMovingTime * CSBattleObjectMgr.Instance.BattleAccParameter;
        float time = 0.0f;

        // 부활일 경우
        if ( oldPosition == GlobalVar.CONST_DEAD_COMANDER_POSITION )
        {
            // 부활은 멀리 왔을 경우 빨리 나타나지만, 멀리간 경우 너무 느리므로 빠르게 보이게 수정
            time = 1.0f - timeAccWithScale;

            // 부활 아이콘을 전술준비 영역에서 나옴
            CSBattleObjectMgr.Instance.MakeRevivalBattleIcon( CMDID , oldPosition , newPosition );
        }
        // 지원장수이동
        else if ( oldPosition > 9 )
        {
            // 지원장수에서 배틀장수로 이동
            if ( newPosition <= 9 )
            {
                // A supportor entering the field (old position above 9, new position 9 or less)
                // uses 1.2 minus the scaled duration and triggers the intrude effect. A revival
                // uses 1.0 minus the duration and creates its revival icon first.
                time = 1.2f - timeAccWithScale;

                //부대특성 기습 효과
                CSBattleObjectMgr.Instance.SetSupporterIntrudeinbattle( CMDID , oldPosition , newPosition );
            }
            else
            {
                // A supportor moving between supportor positions changes nothing: no skill
                // clearing, no icon move, no map update and no target icon removal.
                return;
            }
        }

        // 스킬 이펙트 지우기
        if ( oldPosition != newPosition )
        {
            // Skill effects are cleared only when the position actually changes.
            CSBattleObjectMgr.Instance.ClearSkillList( CMDID );
        }

        // 좌표 계산
        Int32 oldRow, oldColumn;
        GetMapIndex( oldPosition , out oldRow , out oldColumn );

        Int32 newRow, newColumn;
        GetMapIndex( newPosition , out newRow , out newColumn );

        SGDirection direction = GetDirection_Commander( CMDID );
        // 장수가 없을 경우 크러시 방지
        CSBattleObject battleObject = GetBattleObject( CMDID );
        // The map cells change only when the battle object and its window both exist: the old cell
        // is reset and the new cell is marked with this commander on that side's map. The target
        // icon is removed afterwards in every case that reaches this point.
        if ( battleObject != null && battleObject.BattleWindow != null )
        {
            float x, y;
            CSBattleObjectMgr.Instance.GetBattleIconLocation( newPosition , direction , out x , out y );
            UIController.MoveTo( battleObject.BattleWindow , timeAccWithScale , time , x , y , UIController.EasingType.easeOutCubic );


            _dic_BattleMap[ direction ].SetMapInfoInit( oldRow , oldColumn );
            _dic_BattleMap[ direction ].SetMapInfoRed( newRow , newColumn , CMDID );
        }

        // 적 지점 아이콘 삭제
        CSBattleObjectMgr.Instance.DeleteBattleTargetIcon( CMDID );
    }

    /// <summary> 배틀에 등장하는 BattleObject 첫타겟 리스트 </summary>
    private void Clear_BattleObect_Origin( SGTarget target )
    {
        // The origin lists are cleared only through InitBattleData.
        _dic_BattleObect_Origin[ target ].Clear();
    }

    /// <summary> 배틀에 등장하는 BattleObject 첫타겟 리스트 </summary>
    private void Add_BattleObect_Origin( SGTarget target , Int64 cmdID )
    {
        // AddNewBattleObject appends each new object's ID here. An ID removed with
        // DeleteBattleObjectData and then added again is appended a second time.
        _dic_BattleObect_Origin[ target ].Add( cmdID );
    }

    /// <summary> 배틀에 등장하는 BattleObject 첫타겟 리스트 </summary>
    //타겟 리스트 주기
    public List<Int64> GetList_BattleObect_Origin( SGTarget target )
    {
        // Returns the live list rather than a copy.
        return _dic_BattleObect_Origin[ target ];
    }

    /// <summary> 지원장수 가져오기 </summary>
    private SGDirection GetSupportors( Int64 tartgetCmdID , out Int64 cmdID1 , out Int64 cmdID2 , out Int64 cmdID3 , out Int64 cmdID5 )
    {
        // The out values are preset to 0, then filled from the supportor record of the target
        // commander's side for POSITION01, 02, 03 and 05. The side is returned so the caller can
        // fetch that side's GWar buffs.
        cmdID1 = 0;
        cmdID2 = 0;
        cmdID3 = 0;
        cmdID5 = 0;

        SGDirection direction = GetDirection_Commander( tartgetCmdID );


        cmdID1 = _dic_battleSupportor[ direction ].GetCMD( ( Int64 ) LanvoTra.CODES.POSITION_CODES.POSITION01 );

        cmdID2 = _dic_battleSupportor[ direction ].GetCMD( ( Int64 ) LanvoTra.CODES.POSITION_CODES.POSITION02 );

        cmdID3 = _dic_battleSupportor[ direction ].GetCMD( ( Int64 ) LanvoTra.CODES.POSITION_CODES.POSITION03 );

        cmdID5 = _dic_battleSupportor[ direction ].GetCMD( ( Int64 ) LanvoTra.CODES.POSITION_CODES.POSITION05 );


        return direction;
    }

    /// <summary>
    ///   <para>배틀 첫 버프 정보 만들기. target은 아 적, HIMSELF는 나, ANOTHER_01은 적</para>
    /// </summary>
    public void Set_Buff_BattleObject( SGTarget target )
    {
        // Runs for each origin commander of this target that still has a battle object. Support
        // buffs from its side's supportors are added first, then that side's GWar buffs, then the
        // buff info is updated. Commanders whose object was deleted are skipped.
        for ( Int32 i = 0 , count = _dic_BattleObect_Origin[ target ].Count ; i < count ; i++ )
        {
            Int64 cmdID = _dic_BattleObect_Origin[ target ][ i ];

            CSBattleObject bo = GetBattleObject( cmdID );


            if ( bo != null )
            {
                // 지원장수 찾아서 저장
                Int64 cmdID1, cmdID2, cmdID3, cmdID5;
                SGDirection direction = GetSupportors( cmdID , out cmdID1 , out cmdID2 , out cmdID3 , out cmdID5 );

                // 지원장수 전투 버프 추가
                bo.Add_Buff_Support( cmdID1 , cmdID2 , cmdID3 , cmdID5 );

                // GWar버프를 전투 버프로 추가
                bo.Add_Buff_Player( CSBattleObjectMgr.Instance.GetList_GWarBuffID( direction ) );
            
                // 버프 정보 업데이트
                bo.Update_BattleBuffInfo( cmdID );
            }
        }
    }

    /// <summary>
    ///   <para>배틀 첫 버프 정보 만들기. target은 아 적, HIMSELF는 나, ANOTHER_01은 적</para>
    /// </summary>
    public void Set_Buff_BattleObject( SGTarget target , Int64 a_cmdUID )
    {
        for ( Int32 i = 0 , count = _dic_BattleObect_Origin[ target ].Count ; i < count ; i++ )
        {
            Int64 cmdID = _dic_BattleObect_Origin[ target ][ i ];
            // Takes the same steps as the other overload, but only for a_cmdUID and only if it
            // appears in the given target's origin list. The loop still runs to the end.
            if ( a_cmdUID == cmdID )
            {
                CSBattleObject bo = GetBattleObject( cmdID );

                if ( bo != null )
                {
                    // 지원장수 찾아서 저장
                    Int64 cmdID1, cmdID2, cmdID3, cmdID5;
                    SGDirection direction = GetSupportors( cmdID , out cmdID1 , out cmdID2 , out cmdID3 , out cmdID5 );

                    // 지원장수 전투 버프 추가
                    bo.Add_Buff_Support( cmdID1 , cmdID2 , cmdID3 , cmdID5 );

                    // GWar버프를 전투 버프로 추가
                    bo.Add_Buff_Player( CSBattleObjectMgr.Instance.GetList_GWarBuffID( direction ) );

                    // 버프 정보 업데이트
                    bo.Update_BattleBuffInfo( cmdID );
                }
            }
        }
    }

    /// <summary> 새로운 battleObject 를 만드는 함수 </summary>
    public CSBattleObject AddNewBattleObject( Int64 CMDID )
    {
        // An existing object is returned as is, so its ID is not added to an origin list a second
        // time.
        if ( m_BattleObjectTable.ContainsKey( CMDID ) )
        {
            return GetBattleObject( CMDID );
        }

        // Creation needs the battle manager's GameObject. Without it nothing is added, an error is
        // logged only when CSUtils.IsDebug is true, and null is returned.
        GameObject parentObject = CSBattleObjectMgr.Instance.GetBattleMgrGameObject();
        if ( parentObject != null )
        {
            // The type from GetTarget sets the object's BOType and also decides which origin list
            // receives the ID.
            SGTarget BOType = GetTarget( CMDID );
            CSBattleObject bo = new CSBattleObject( CMDID , BOType );

            Add_BattleObect_Origin( BOType , CMDID );
            m_BattleObjectTable.Add( CMDID , bo );
            return bo;
        }
        else if ( CSUtils.IsDebug() )
        {
            Debug.LogError( "AddNewBattleObject : gameobject error, " + CMDID.ToString() );
        }
        return null;
    }

    /// <summary> CMDID와 같은 BattleObject 반환 (없으면 return null) </summary>
    public CSBattleObject GetBattleObject( Int64 CMDID )
    {
        // Returns null for unknown IDs, which callers below rely on to skip missing objects.
        if ( m_BattleObjectTable.ContainsKey( CMDID ) )
        {
            return m_BattleObjectTable[ CMDID ];
        }
        return null;
    }

    /// <summary> 죽었을 경우 상태 기록 </summary>
    public void OnDead( Int64 cmd_id )
    {
        // Unknown IDs are ignored.
        CSBattleObject battleObj = GetBattleObject( cmd_id );
        if ( battleObj != null )
        {
            battleObj.IsDead = true;
        }
    }

    /// <summary>
    /// Sets or clears the withdraw flag; unknown IDs are ignored.
    /// </summary>
    public void OnWithDraw( Int64 cmd_id , Boolean flag )
    {
        CSBattleObject battleObj = GetBattleObject( cmd_id );
        if ( battleObj != null )
        {
            battleObj.IsWithDraw = flag;
        }
    }

    /// <summary> 배틀 시작시 사용할 수 없는 스킬 ID 저장 </summary>
    public List<Int64> InitTroopsBanSkillIDList()
    {
        _troopsBanSkillIDList.Clear();

        // Reads columns BS_1 through BS_15 of the BanSkill row named by the deck position's
        // TPOS_BATTLE_BANSKILL. With no ban row (ID 0 or less) the list stays empty.
        Int32 n10BanSkillmaxCount = 15;

        Int64 tpos_id;
        GetVarValue( ( Int64 ) GlobalVar.CSBattle.btl_deck_position , out tpos_id );
        Int64 banskill_id = CSVDataParser.Instance.GetCSVIntData( "TroopsPosition" , "TPOS_BATTLE_BANSKILL" , tpos_id );

        if ( banskill_id > 0 )
        {
            for ( Int32 Index = 0 , i = 1 ; Index < n10BanSkillmaxCount ; Index++ , i++ )
            {
                Int64 skillID = CSVDataParser.Instance.GetCSVIntData( "BanSkill" , "BS_" + i , banskill_id );

                if ( skillID > 0 )
                {
                    // For example, 123457 is stored as 12345, so any skill ID from 123450 to
                    // 123459 matches it in IsSkillUsableOnThisTroopPos.
                    _troopsBanSkillIDList.Add( skillID / 10 );          // 마지막 자리는 무시하고
                }
            }
        }

        // Returns the live field list rather than a copy.
        return _troopsBanSkillIDList;
    }

    /// <summary> 해당 스킬을 부대 특성으로 사용할 수 있는지 체크 </summary>
    public bool IsSkillUsableOnThisTroopPos( Int64 skillID )
    {
        Int64 isDebug = 0;
        // Any IsDebug value above 0, or an empty ban list (including before
        // InitTroopsBanSkillIDList has run), makes every skill usable. Otherwise a skill is banned
        // when its ID divided by 10 is in the list.
        GetVarValue( ( Int64 ) GlobalVar.CSBattle.IsDebug , out isDebug );

        // 디버그 모드가 아니면
        if ( isDebug <= 0 && _troopsBanSkillIDList.Count > 0 )
        {
            return !( _troopsBanSkillIDList.Contains( skillID / 10 ) ); // 현재 스킬
        }

        return true; // 사용할 수 있음
    }
    //------------------------------------------------------------

    /// <summary> 배틀 데이터 삭제 </summary>
    public void DeleteBattleObjectData( Int64 CMDID )
    {
        // Removes only the table entry. The origin lists and side maps keep the ID, but
        // GetBattleObject returns null for it afterwards.
        m_BattleObjectTable.Remove( CMDID );
    }

    /// <summary> 자신의 battleObject 리스트 반환 (자신 제외) </summary>
    public List<Int64> GetPlayerBOListExceptCMDID( Int64 ExceptCMDID )
    {
        // Keys of HIMSELF objects other than ExceptCMDID, in table enumeration order.
        List<Int64> BOList = new List<Int64>();
        var it = m_BattleObjectTable.GetEnumerator();
        while ( it.MoveNext() )
        {
            Int64 key = ( Int64 ) it.Current.Key;

            if ( key != ExceptCMDID && it.Current.Value.BOType == SGTarget.HIMSELF )
            {
                BOList.Add( key );
            }
        }
        return BOList;
    }

    /// <summary> 자신의 battleObject 리스트 반환 </summary>
    public List<Int64> GetPlayerBOList()
    {
        // Keys of all HIMSELF objects, in table enumeration order.
        List<Int64> BOList = new List<Int64>();
        var it = m_BattleObjectTable.GetEnumerator();
        while ( it.MoveNext() )
        {
            if ( it.Current.Value.BOType == SGTarget.HIMSELF )
            {
                BOList.Add( ( Int64 ) it.Current.Key );
            }
        }
        return BOList;
    }


}
