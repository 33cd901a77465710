/*
 * Holds the client-side state of one guild: its own keyed values, inherited from InventoryBase,
 * plus dictionaries of members, guild buildings and agit buildings. Server data comes in through
 * UpdateDataPair and the get-or-create methods, which fill these dictionaries. Most query methods
 * walk m_MemberH, keep entries whose UserAID field passes a state test, feed them to a fresh
 * StructSort, read the keys back in sorted order and then reset the sorter. A few queries also
 * write state: GetMemberList and GetMemberValueListByAscending set GuildMemberCount, and
 * GetCwarMemberList rebuilds the cached list that GetCwarMemberRank searches, so it must run
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using System;

namespace LanvoTra.PlayerData
{
    /// <summary>
    /// 길드
    /// </summary>
    public class Guild : InventoryBase
    {
        /// <summary>
        /// Keyed by member AID. The UserAID field stored in each member also acts as a state value:
        /// 1 marks a join applicant, and values above 1 mark a joined member.
        /// </summary>
        private Dictionary<long, GuildMember> m_MemberH = new Dictionary<long, GuildMember>();
        /// <summary>
        /// Keyed by building ID. Only IDs of 200 and above are reported by GetBuildingList.
        /// </summary>
        private Dictionary<long, GuildBuilding> m_BuildingH = new Dictionary<long, GuildBuilding>();
        /// <summary>
        /// Agit buildings, stored as plain InventoryBase entries. GetFlagwarPoint sums over these,
        /// and InitAllFlagwarPoint clears them.
        /// </summary>
        private Dictionary<long, InventoryBase> m_AgitBldgH = new Dictionary<long, InventoryBase>();

        // CWar용 랭킹 리스트
        private List<long> m_CwarMemberList = new List<long>();


        // 생성자
        public Guild() { }

        // 리셋
        public void Reset()
        {
        }



        // 업데이트 ( TCP 통신을 통한 길드 상세보기 정보, 내용만 업데이트)
        override public void UpdateDataPair(List<VarDataPair> DataList)
        {
            // The new-entry flag from Update is filled in but never read here.
            bool _isNew;
            for (int i = 0; i < DataList.Count; i++)
            {
                VarDataPair _VarData = DataList[i];
                // Every pair is stored first, so the banner refresh below sees values already
                // applied earlier in the same batch.
                Update(_VarData.Var, _VarData.Value, out _isNew);
                // 길드 기발 Re
                if (_VarData.Var == (long)Enums.PDItem.GuildFlagImgName1)
                {
                    // The value of the flag image pair is passed to the GUI as the banner image
                    // index, together with whatever FlagName holds at that moment.
                    long FlagImageIndex = _VarData.Value;
                    MelbeTra.GUIManager.Instance.Update_5540_PIC_CorpsBanner(FlagImageIndex, this.FlagName);
                }
            }
        }

        /// <summary>
        /// 길드원의 깃발전 기여 포인트의 합
        /// </summary>
        public long GetFlagwarPoint()
        {
            // Sums the FlagwarMemberContribute value of every agit building entry, not of the
            // member entries. With no agit buildings the result is 0.
            long _iVal = 0;
            IDictionaryEnumerator enumerator = m_AgitBldgH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                InventoryBase item = (InventoryBase)enumerator.Value;
                long _FlagPoint = 0;
                // Each entry's value is added as GetData returns it. For example, values 10, 0 and
                // 5 give 15.
                item.GetData((int)Enums.PDItem.FlagwarMemberContribute, out _FlagPoint);
                _iVal += _FlagPoint;
            }
            return _iVal;
        }




        /// <summary>
        /// 길드 멤버 리스트
        /// </summary>
        public List<long> GetMemberList()
        {
            // The sorter is local to this call and is reset before returning, so calls share no
            // sort state.
            StructSort _sort = new StructSort();
            long _MemberAID;

            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);
                // Skips applicants (value 1) and entries with no user value, so only joined
                // members are listed.
                if (_UserAID > 1)
                {
                    long _RegistTime = 0;
                    // The level is looked up by the stored UserAID value, not by the dictionary
                    // key. Registration time and level go in as extra sort values after the user
                    // value.
                    long _UserLv = CSUsersInfo.Instance.GetPlayerLevel(_UserAID);
                    I.GetData((long)Enums.PDGuild.RegtTime, out _RegistTime);
                    _sort.AddData(_MemberAID, _UserAID, _RegistTime, _UserLv);               // 신청등록시점
                }
            }

            // The order comes from StructSort's flag arguments. Changing them changes the member
            // order for every caller.
            _sort.Sort(true, false, false, false);

            // 데이터 전환
            List<long> _List = new List<long>();
            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData SortingData;
                _sort.GetData(i, out SortingData);

                _List.Add(SortingData.KeyValue);
            }

            // After this reset, GuildMemberCount is set to the number of listed joined members, so
            // the returned list length always equals GuildMemberCount.
            _sort.Reset();

            // 사이즈 적용
            this.GuildMemberCount = _List.Count;

            return _List;
        }




        /// <summary>
        /// 접속된 멤버 숫자
        /// </summary>
        public long GetOnlineMemberCount()
        {
            // Counts joined members whose connection status is exactly 1.
            long _iCount = 0;
            long _MemberAID;

            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);

                if (_UserAID > 1)
                {
                    PlayerInfoManager _PlayerInfoManager = CSPlayer.Instance.GetPlayerInfo(_MemberAID);
                    // A joined member whose player info is not loaded is not counted, even if that
                    // player is online.
                    if (_PlayerInfoManager != null)
                    {
                        long _State = 0;
                        _PlayerInfoManager.GetPlayerNormalData((long)Enums.PDOnlyState.UserConnectStatus, out _State);
                        // Only status 1 counts as online. Any other value, including 0, is treated
                        // as offline.
                        if (_State == 1) _iCount++;
                    }
                }
            }

            return _iCount;
        }

        /// <summary>
        /// 길드 CWar 신청자 선수단 리스트
        /// </summary>
        public List<long> GetCwarApplicantListList()
        {
            // Records whether the local player made the list, so that player can be moved to the
            // front afterwards.
            bool _bRlue = false;
            long _MyAID = CSPlayer.Instance.GetAID();
            StructSort _sort = new StructSort();
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;
                PlayerInfoManager _PlayerInfoManager = CSPlayer.Instance.GetPlayerInfo(_MemberAID);
                // The online test runs only when player info exists. Members without it fall
                // through to the membership and state checks.
                if (_PlayerInfoManager != null)
                {
                    long _State = 0;
                    _PlayerInfoManager.GetPlayerNormalData((long)Enums.PDOnlyState.UserConnectStatus, out _State);
                    // 접속상태 아니면 건너뜀
                    if (_State != 1)
                        continue;
                }

                // 소속여부 체크
                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);
                if (_UserAID > 1)
                {
                    // 참여 상태 체크
                    long _ParticipateState = 0;
                    I.GetData((long)Enums.PDGuild.CwarState, out _ParticipateState);
                    // CwarState values below 2 count as applicants. State 2 is the participant
                    // state that GetCWarParticipantList reads.
                    if (_ParticipateState < 2)
                    {
                        long _CombatPower = _PlayerInfoManager.GetPlayerData(Enums.ePlayerCalc_Data.User_ComBatPower, (long)Enums.PDPlayerCalc.CalcData);
                        // The combat power is the sort value for applicants.
                        _sort.AddData(_MemberAID, _CombatPower);

                        // 내 aid number 체크
                        if (_MyAID == _MemberAID)
                            _bRlue = true;
                    }
                }
            }
            // 전투력별 소팅
            _sort.Sort(false);

            List<long> _List = new List<long>();

            // 내 정보가 있다면 처음으로 배치
            if (_bRlue == true)
            {
                // The local player goes first. The loop below then skips that AID, so it is never
                // listed twice.
                _List.Add(_MyAID);
            }

            // The other entries keep their sorted order. For example, sorted [A, Me, B] becomes
            // [Me, A, B].
            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData SortingData;
                _sort.GetData(i, out SortingData);
                // 내 정보의 있다면 제꺼
                if (_bRlue == true && SortingData.KeyValue == _MyAID)
                    continue;
                _List.Add(SortingData.KeyValue);
            }
            _sort.Reset();

            return _List;
        }

        /// <summary>
        /// 길드 CWar 참가자 선수단 리스트
        /// </summary>
        public List<long> GetCWarParticipantList()
        {
            // Same front-placement scheme as the applicant list, but only for members in CwarState
            // 2 whose player info is loaded.
            bool _bRlue = false;
            long _MyAID = CSPlayer.Instance.GetAID();
            StructSort _sort = new StructSort();
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                // 소속여부 체크
                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);
                if (_UserAID > 1)
                {
                    // 참여 상태 체크
                    long _ParticipateState = 0;
                    I.GetData((long)Enums.PDGuild.CwarState, out _ParticipateState);
                    // Only the exact state 2 qualifies, so applicants (below 2) and any higher
                    // states are left out.
                    if (_ParticipateState == 2)
                    {
                        PlayerInfoManager _PlayerInfoManager = CSPlayer.Instance.GetPlayerInfo(_MemberAID);
                        if (_PlayerInfoManager != null)
                        {
                            long _Sequence = 0;
                            I.GetData((long)Enums.PDGuild.CwarSequence, out _Sequence);
                            long _CombatPower = _PlayerInfoManager.GetPlayerData(Enums.ePlayerCalc_Data.User_ComBatPower, (long)Enums.PDPlayerCalc.CalcData);
                            // The CWar sequence is given before combat power, so it is the first
                            // sort value and combat power is the second.
                            _sort.AddData(_MemberAID, _Sequence, _CombatPower);

                            // 내 aid number 체크
                            if (_MyAID == _MemberAID)
                                _bRlue = true;
                        }
                    }
                }
            }
            // 전투력별 소팅
            _sort.Sort(false);

            List<long> _List = new List<long>();

            // 내 정보가 있다면 처음으로 배치
            if (_bRlue == true)
            {
                // Same as the applicant list: the local player first, then everyone else in sorted
                // order.
                _List.Add(_MyAID);
            }

            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData SortingData;
                _sort.GetData(i, out SortingData);
                // 내 정보의 있다면 제꺼
                if (_bRlue == true && SortingData.KeyValue == _MyAID)
                    continue;
                _List.Add(SortingData.KeyValue);
            }
            _sort.Reset();

            return _List;
        }

        /// <summary>
        /// 내가 속한 길드의 모든 선수의 결과정보(Online/off line)
        /// </summary>
        public List<long> GetMyGWarResultInfoList()
        {
            long _WarState;
            // While the guild war WarState is 1, no result list is built and null is returned.
            // Callers must handle null.
            GlobalInfo.Instance.GetData((long)Enums.PDGWar.WarState, out _WarState);
            if (_WarState == 1)
                return null;

            StructSort _sort = new StructSort();
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                // 소속여부 체크
                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);
                // Only joined members with a positive GWarParticipation value take part in the
                // results.
                if (_UserAID > 1)
                {
                    // 참여 상태 체크
                    long _ParticipateState = 0;
                    I.GetData((long)Enums.PDGuild.GWarParticipation, out _ParticipateState);
                    if (_ParticipateState > 0)
                    {
                        long _Point = 0;
                        long _ResultRank = 0;
                        long _Class = 0;
                        I.GetData((long)Enums.PDGuild.GWarPoint, out _Point);
                        I.GetData((long)Enums.PDGuild.GwarResultRank, out _ResultRank);
                        I.GetData((long)Enums.PDGuild.GwarClass, out _Class);
                        // Point, result rank and class are the sort values, in that order.
                        _sort.AddData(_MemberAID, _Point, _ResultRank, _Class);
                    }
                }
            }

            // GetGWarRank uses the same filter and sort arguments, so a member's position here
            // matches the rank it reports.
            _sort.Sort(false, false, true);
            List<long> _List = new List<long>();
            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData SortingData;
                _sort.GetData(i, out SortingData);
                _List.Add(SortingData.KeyValue);
            }

            _sort.Reset();
            return _List;
        }

        /// <summary>
        /// 길드원의 길드 전쟁 순위
        /// </summary>
        public long GetGWarRank(long uaerAID)
        {
            // Stays -1 if the AID is not among the sorted participants. Unlike
            // GetMyGWarResultInfoList, there is no WarState check here.
            long _Rank = -1;

            StructSort _sort = new StructSort();
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                // 소속여부 체크
                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);
                if (_UserAID > 1)
                {
                    // 참여 상태 체크
                    long _ParticipateState = 0;
                    I.GetData((long)Enums.PDGuild.GWarParticipation, out _ParticipateState);
                    if (_ParticipateState > 0)
                    {
                        long _Point = 0;
                        long _ResultRank = 0;
                        long _Class = 0;
                        I.GetData((long)Enums.PDGuild.GWarPoint, out _Point);
                        I.GetData((long)Enums.PDGuild.GwarResultRank, out _ResultRank);
                        I.GetData((long)Enums.PDGuild.GwarClass, out _Class);
                        _sort.AddData(_MemberAID, _Point, _ResultRank, _Class);
                    }
                }
            }

            // Must match the filter and Sort arguments in GetMyGWarResultInfoList, or the ranks
            // will disagree with that list.
            _sort.Sort(false, false, true);

            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData SortingData;
                _sort.GetData(i, out SortingData);
                if (SortingData.KeyValue == uaerAID)
                {
                    // The rank is 1-based. The third sorted entry gives rank 3.
                    _Rank = i + 1;
                }
            }

            _sort.Reset();
            return _Rank;
        }

        /// <summary>
        /// 기여도, 명성도, 생존적응 Key값을 기준으로 Value 값들을 오름차순 ID 정렬
        /// </summary>
        public List<long> GetMemberValueListByAscending(long enumKey)
        {
            // enumKey selects which member value to sort by. Members whose value is 0 or below are
            // counted but not listed.
            StructSort _sort = new StructSort();
            int _JoinedCount = 0;
            long _MemberAID;

            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);
                if (_UserAID > 1)
                {
                    // Every joined member is counted, whether or not the value check below passes.
                    _JoinedCount++;
                    long _dataVar = 0;
                    I.GetData(enumKey, out _dataVar);
                    // Zero and negative values are left out of the list.
                    if (_dataVar > 0)
                    {
                        _sort.AddData(_MemberAID, _dataVar);
                    }
                }
            }

            _sort.Sort(false);

            // 데이터 전환
            List<long> _List = new List<long>();
            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData SortingData;
                _sort.GetData(i, out SortingData);

                _List.Add(SortingData.KeyValue);
            }

            // GuildMemberCount is then set to the joined count, not the list length. For example,
            // with 5 joined members and 2 of them at value 0, the list has 3 entries and the count
            // is 5.
            _sort.Reset();
            // 사이즈 적용
            this.GuildMemberCount = _JoinedCount;

            return _List;
        }

        /// <summary>
        /// 길드원 입장이 최종진행된 다이전 층수를 검색 후 길드 버프 ID
        /// </summary>
        public long GetGuildDungeonBuffIDInMember(long dunFloor, out long buffFloor)
        {
            // Picks a buff ID from how many members have reached floors above dunFloor, and
            // returns through buffFloor one of the top three sorted floors.
            StructSort _sort = new StructSort();
            long _maxFloor = 0;
            long _secondFloor = 0;
            long _thirdFloor = 0;
            // 입장할수 있는 던전 초과숫자
            int _findCount = 0;
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                GuildMember item = (GuildMember)enumerator.Value;
                long _FloorValue;
                item.GetData((int)Enums.PDGuild.DgeonMaxFloor, out _FloorValue);
                // Every member entry is added, applicants included, with the floor used as both
                // key and sort value.
                _sort.AddData(_FloorValue, _FloorValue);
                if (_FloorValue > dunFloor)
                {
                    // The count stops at 3. The continue is the loop's last step, so it skips
                    // nothing.
                    if (_findCount < 3)
                        _findCount++;
                    else
                        continue;
                }
            }
            // Only the first three entries of this order are read below.
            _sort.Sort(false, false, false);

            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData InfoData;
                _sort.GetData(i, out InfoData);
                // With fewer than three entries, the unfilled floors stay 0.
                if (i == 0)
                {
                    _maxFloor = InfoData.KeyValue;
                }
                else if (i == 1)
                {
                    _secondFloor = InfoData.KeyValue;
                }
                else if (i == 2)
                {
                    _thirdFloor = InfoData.KeyValue;
                }
                else
                {
                    break;
                }
            }
            _sort.Reset();

            // Example: dunFloor 5 with member floors 8, 7 and 3 gives a count of 2. The method
            // then returns 12, with buffFloor set to the second sorted floor. A count of 0 returns
            // 0 with buffFloor 0.
            switch (_findCount)
            {
                case 1:
                    buffFloor = _maxFloor;
                    return 11;
                case 2:
                    buffFloor = _secondFloor;
                    return 12;
                case 3:
                    buffFloor = _thirdFloor;
                    return 13;
                default:
                    buffFloor = 0;
                    return 0;
            }
        }

        /// <summary>
        /// 던전진행 상위랭킹 길드원, All List
        /// </summary>
        public List<long> GetGuildDungeonInTopMemberList()
        {
            // Every member entry is included, with no membership check, and the floor is the sort
            // value.
            StructSort _sort = new StructSort();
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAid = (long)enumerator.Key;
                GuildMember item = (GuildMember)enumerator.Value;
                long _FloorValue;
                item.GetData((int)Enums.PDGuild.DgeonMaxFloor, out _FloorValue);
                // The AID is the key, and the floor is the only sort value.
                _sort.AddData(_MemberAid, _FloorValue);
            }
            _sort.Sort(false, false, false);

            List<long> _retList = new List<long>();
            for (int i = 0; i < _sort.GetSize(); i++)
            {
                // Only the first three sorted members are output.
                if (i > 2) break;

                LongSortingData InfoData;
                _sort.GetData(i, out InfoData);
                _retList.Add(InfoData.KeyValue);
                // Each member adds two longs in a row, its KeyValue and then Key1, so the list
                // holds at most 6 values.
                _retList.Add(InfoData.Key1);
            }

            _sort.Reset();

            return _retList;
        }

        /// <summary>
        /// 길드원 aid를 CworenComponent의 정보만을 이용해 정렬 (아레나순위 기준)
        /// </summary>
        public List<long> CwarMemberList { get { return m_CwarMemberList; } }
        /// <summary>
        /// Rebuilds the shared m_CwarMemberList in place and returns that same instance. Anyone
        /// holding the list from the property sees it change on the next call.
        /// </summary>
        public List<long> GetCwarMemberList()
        {
            // The list is cleared first, so members who no longer qualify drop out.
            m_CwarMemberList.Clear();
            StructSort _sort = new StructSort();
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                // 소속여부 체크
                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);
                if (_UserAID > 1)
                {
                    CSCWarUserInfo _CWarInfo = CSCWarManager.Instance.FindCWarUserInfo(_MemberAID);
                    if (_CWarInfo != null)
                    {
                        long _Rank = 0;
                        _CWarInfo.GetData((long)Enums.PDCWar.ArenaRank, out _Rank);

                        if (_Rank > 0)
                        {
                            // Only joined members with CWar info and an ArenaRank above 0 are
                            // listed. The AID is repeated as a third value after the rank.
                            _sort.AddData(_MemberAID, _Rank, _MemberAID);
                        }
                    }
                }
            }

            // These arguments set the ranking order that GetCwarMemberRank reports.
            _sort.Sort(false, true);

            // 데이터 전환
            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData SortingData;
                _sort.GetData(i, out SortingData);

                m_CwarMemberList.Add(SortingData.KeyValue);
            }

            _sort.Reset();
            // The returned list is the cached field itself, not a copy.
            return m_CwarMemberList;
        }

        /// <summary>
        /// 유저의 랭킹 값 리턴 (만약 없으면 -1)
        /// </summary>
        public long GetCwarMemberRank(long MemberAID)
        {
            // Reads the cached list only. It returns -1 until GetCwarMemberList has filled it, or
            // when the AID is not in the list.
            int _Rank = -1;
            if (m_CwarMemberList.Contains(MemberAID))
            {
                // The rank is 1-based. An AID at index 0 gets rank 1.
                _Rank = m_CwarMemberList.IndexOf(MemberAID) + 1;
            }

            return _Rank;
        }

        // (3 - 6) 길드 가입신청자 리스트
        public List<long> GetApplicantList()
        {
            // Applicants are entries whose UserAID field equals exactly 1. Their order follows the
            // dictionary's enumeration order.
            List<long> _List = new List<long>();
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                // 가입 대기 상태 체크  Staut가 1이면 신청자
                long _ParticipateState = 0;
                // The UserAID field is read as a join state: 1 means a pending applicant.
                I.GetData((long)Enums.PDGuild.UserAID, out _ParticipateState);
                if (_ParticipateState == 1)
                {
                    _List.Add(_MemberAID);
                }
            }

            return _List;
        }

        // (3 - 6) 길드 가입신청자 숫자
        public bool GetApplicantCount(long myAID, out int count)
        {
            // Counts applicants through count, and returns whether myAID's own state value passes
            // GuildManager's IsGuildVisMaster check.
            count = 0;
            // 해당 유저가 권한여부
            bool _Bool = false;
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;

                // 가입 대기 상태 체크  Staut가 1이면 신청자
                long _ParticipateState = 0;
                // The same field holds both the applicant marker and the value passed to the
                // authority check.
                I.GetData((long)Enums.PDGuild.UserAID, out _ParticipateState);
                if (_ParticipateState == 1)
                {
                    count++;
                }
                // 해당 유저가 류저 권한 범위라면
                if (_MemberAID == myAID)
                {
                    // If myAID is not in m_MemberH, the result stays false even when count is
                    // above 0.
                    if (GuildManager.Instance.IsGuildVisMaster(_ParticipateState))
                        _Bool = true;
                }
            }
            return _Bool;
        }


        /// <summary>
        /// 길드 멤버 검색
        /// </summary>
        public GuildMember FindGuildMember(long memberAID)
        {
            // Returns null when the AID is absent. It never creates an entry.
            if (m_MemberH.ContainsKey(memberAID) == true)
            {
                return m_MemberH[memberAID];
            }
            return null;
        }

        /// <summary>
        /// 길드 멤버 삭제
        /// </summary>
        public bool DeleteMember(long AID)
        {
            if (m_MemberH.ContainsKey(AID) == true)
            {
                // Removes only the member entry. Cached lists such as m_CwarMemberList keep the
                // AID until they are rebuilt.
                m_MemberH.Remove(AID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 길드원 얻기
        /// </summary>
        public GuildMember GetNewGuildMember(long memberAID, out bool IsNew)
        {
            // Get-or-create: an existing entry is returned with IsNew false, otherwise an empty
            // member is stored and returned with IsNew true, so the caller knows to fill it.
            if (m_MemberH.ContainsKey(memberAID) == true)
            {
                IsNew = false;
                return m_MemberH[memberAID];
            }
            else
            {
                GuildMember I = new GuildMember();
                m_MemberH.Add(memberAID, I);
                IsNew = true;
                return I;
            }
        }

        /// <summary>
        /// 터가 활성화되는 Building ID 인지 체크
        /// </summary>
        bool IsenableBuilding(long BuildingID)
        {
            // Building IDs below 200 count as not enabled. For example, 150 is rejected and 201 is
            // accepted.
            if (BuildingID < 200)
            {
                return false;
            }

            return true;
        }



        /// <summary>
        /// 길드 빌딩 리스트
        /// </summary>
        public List<long> GetBuildingList()
        {
            List<long> _List = new List<long>();
            long _BuildingID;
            IDictionaryEnumerator enumerator = m_BuildingH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                _BuildingID = (long)enumerator.Key;
                // Both zero and negative IDs and IDs below 200 are left out.
                if (_BuildingID > 0 && IsenableBuilding(_BuildingID))
                {
                    _List.Add(_BuildingID);
                }
            }

            // Sorted ascending by ID. For example, keys 305, 150 and 201 give [201, 305].
            _List.Sort();
            return _List;
        }

        /// <summary>
        /// 길드 건물 멤버 삭제
        /// </summary>
        public bool DeleteBuilding(long BuildingID)
        {
            if (m_BuildingH.ContainsKey(BuildingID) == true)
            {
                m_BuildingH.Remove(BuildingID);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 길드 건물 검색
        /// </summary>
        public GuildBuilding FindBuilding(long buildingID)
        {
            if (m_BuildingH.ContainsKey(buildingID) == true)
            {
                return m_BuildingH[buildingID];
            }
            return null;
        }

        /// <summary>
        /// 길드 건물 얻기
        /// </summary>
        public GuildBuilding GetNewBuilding(long buildingID, out bool IsNew)
        {
            // Same get-or-create contract as GetNewGuildMember, for guild buildings.
            if (m_BuildingH.ContainsKey(buildingID) == true)
            {
                IsNew = false;
                return m_BuildingH[buildingID];
            }
            else
            {
                GuildBuilding building = new GuildBuilding();
                m_BuildingH.Add(buildingID, building);
                IsNew = true;
                return building;
            }
        }

        /// <summary>
        /// 길드 마을건물 얻기
        /// </summary>
        public InventoryBase GetNewAgitBldg(long id, out bool isNew)
        {
            // Get-or-create for agit buildings. New entries are plain InventoryBase objects, which
            // GetFlagwarPoint and InitAllFlagwarPoint later walk.
            if (m_AgitBldgH.ContainsKey(id) == true)
            {
                isNew = false;
                return m_AgitBldgH[id];
            }
            else
            {
                InventoryBase building = new InventoryBase();
                m_AgitBldgH.Add(id, building);
                isNew = true;
                return building;
            }
        }

        /// <summary>
        /// 길드 마을건물  검색
        /// </summary>
        public InventoryBase FindAgitBldg(long buildingID)
        {
            if (m_AgitBldgH.ContainsKey(buildingID) == true)
            {
                return m_AgitBldgH[buildingID];
            }
            return null;
        }

        // 길드원수
        public int GuildMemberCount { get; set; }

        ///<summary>길드 깃발 이름</summary>
        public string FlagName { get; set; }

        ///<summary>길드 이름</summary>
        public string GuildName { get; set; }

        ///<summary>길드 길드 중에 들어가는 문구(적절성필터를 적용하세요)</summary>
        public string GuildNotice { get; set; }

        ///<summary>길드 중에 들어가는 문구(적절성필터를 적용하세요)</summary>
        public string GuildIntro { get; set; }

        ///<summary>길드 ID 얻기</summary>
        public long GetGuildID()
        {
            // The value is whatever GetData returns for the guild ID key. The three getters below
            // follow the same pattern for their own keys.
            long _iVal = 0;
            GetData((long)Enums.PDItem.GuildID, out _iVal);
            return _iVal;
        }

        ///<summary>길드 누적점수</summary>
        public long GetGuildACCScore()
        {
            long _iVal = 0;
            GetData((long)Enums.PDItem.GuildAccumScore, out _iVal);
            return _iVal;
        }

        ///<summary>길드 Cwar순위</summary>
        public long GetGuildCwarOrder()
        {
            long _iVal = 0;
            GetData((long)Enums.PDItem.CWarGuildOrder, out _iVal);
            return _iVal;
        }

        ///<summary>길드 Cwar순위 점수</summary>
        public long GetGuildCwarPsum()
        {
            long _iVal = 0;
            GetData((long)Enums.PDItem.CWarGuildPoint, out _iVal);
            return _iVal;
        }

        /// <summary>
        /// True only when the level is below 20 and the accumulated guild experience reaches the
        /// table value for the current level.
        /// </summary>
        public bool IsCanLevelUp()
        {
            // 1. 현재 레벨으로, 다음레벨 데이터 얻기
            long _Level = 0;
            GetData((int)Enums.PDItem.GuildLevel, out _Level);
            // A level of 20 or above always returns false.
            if (_Level < 20) // 최대레벨 20
            {
                // 2. 다음단계로 레벨업하기에 충분한 경험치였는지 판단
                long _Exp = 0;
                GetData((int)Enums.PDItem.GuildAccumGExp, out _Exp);
                // The GuildExp table row is chosen by the current level. For example, level 3 with
                // 5000 experience and a table value of 4000 returns true.
                long MaxGuildExp = CSVDataParser.Instance.GetCSVIntData("GuildExp", "GLDEXP_EXP", _Level);
                if (_Exp >= MaxGuildExp)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>길드 기부 순위</summary>
        public long GetInMemberContributieRank(long usrAID)
        {
            // Returns the 1-based contribution rank of usrAID among joined members, or 0 if that
            // AID is not ranked. That is 0, unlike the -1 used by the other rank methods.
            long _retNumber = 0;
            StructSort _sort = new StructSort();
            IDictionaryEnumerator enumerator = m_MemberH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                long _MemberAID = (long)enumerator.Key;
                GuildMember I = (GuildMember)enumerator.Value;
                long _Contribute;
                long _UserAID = 0;
                I.GetData((long)Enums.PDGuild.UserAID, out _UserAID);
                if (_UserAID > 1)
                {
                    I.GetData((long)Enums.PDGuild.AccumCont, out _Contribute);
                    long _UserLv = CSUsersInfo.Instance.GetPlayerLevel(_UserAID);
                    // Accumulated contribution is the first sort value, then the stored UserAID
                    // value and that user's level.
                    _sort.AddData(_MemberAID, _Contribute, _UserAID, _UserLv);
                }
            }
            // Uses the same Sort arguments as GetCwarMemberList.
            _sort.Sort(false, true);
            for (int i = 0; i < _sort.GetSize(); i++)
            {
                LongSortingData SortingData;
                _sort.GetData(i, out SortingData);
                if (SortingData.KeyValue == usrAID)
                {
                    // For example, usrAID at sorted index 1 gets rank 2.
                    _retNumber = i + 1;
                }
            }

            _sort.Reset();
            return _retNumber;
        }

        /// <summary>
        /// 길드 전쟁 포인트 Refresh
        /// </summary>
        public void InitAllFlagwarPoint()
        {
            // Sets every agit building's flag war contribution to 0, so GetFlagwarPoint returns 0
            // afterwards.
            IDictionaryEnumerator enumerator = m_AgitBldgH.GetEnumerator();
            while (enumerator.MoveNext())
            {
                bool _bNew = false;
                InventoryBase item = (InventoryBase)enumerator.Value;
                item.UpdateVar((int)Enums.PDItem.FlagwarMemberContribute, 0, out _bNew);
            }

            // Also sets every member's GuildFlagPoint to 0, applicants included.
            IDictionaryEnumerator enumerator1 = m_MemberH.GetEnumerator();
            while (enumerator1.MoveNext())
            {
                bool _bNew = false;
                GuildMember item = (GuildMember)enumerator1.Value;
                item.UpdateVar((int)Enums.PDGuild.GuildFlagPoint, 0, out _bNew);
            }
        }

    }



    /// <summary>
    /// 길드건물
    /// </summary>
    public class GuildBuilding : InventoryBase
    {
        // 생성자
        public GuildBuilding() { }

        /// <summary>
        /// Overrides Update only to pass every value straight to InventoryBase.Update, so guild
        /// buildings store values exactly as any inventory entry does.
        /// </summary>
        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

    }
}
