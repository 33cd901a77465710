/*
 * Decides, one Check call at a time, when the client should join city war, free war, the guild
 * hell gate or a multi-dungeon by itself. Each class implements IContentsInfo and counts down a
 * delay set in its constructor; InitDelayCounter exposes that starting value. The delay is
 * measured in Check calls, not in time, and a WAITING special state puts the counter back to its
 * full value. Check returns CANCEL only when the content can no longer apply (HellGate and
 * MultiDungeon); every other path, including the one that sends a join request, returns FAIL. The
 * classes look at one another's reservations through Reservation.Instance.
 */
using LanvoTra;
using RENNOTIA.Reservation.ContentsEvent;
using UnityEngine;
using UnityEngine.UI;
using RENNOTIA;

namespace RENNOTIA
{
    namespace Reservation
    {
        public class CWar : IContentsInfo
        {
            int m_initDelayCounter;
            int m_delayCounter;
            public CWar (int delay)
            {
                m_delayCounter = m_initDelayCounter = delay;
            }

            public int InitDelayCounter {
                get { 
                    return m_initDelayCounter;              
                }
            }

            public ContentsEnumResult Check ()
            {
                // Every guard below returns FAIL without touching the counter, so the countdown
                // only moves once all of them pass.
                if (CSPlayer.Instance.PlayingSecCount < 5) {
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }

                if ( !MelbeTra.GUIManager.Instance.IsCWaring() )
                {
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }

                if ( !MelbeTra.GUIManager.Instance.IsCWarFreewarAutoOption() )
                {
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }

                if (MelbeTra.GUIManager.Instance.IsCWarJoining()) {
					return ContentsEvent.ContentsEnumResult.FAIL;
				}

				if (CSPlayer.Instance.IsWaitingPVP()) {
					return ContentsEvent.ContentsEnumResult.FAIL;
				}

                // A reserved multi-dungeon blocks city war, but a reserved hell gate is cancelled
                // so that city war can go ahead.
                if (Reservation.Instance.IsReserved(ContentsEnum.MULTI_DUNGEON))
                {
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }
                if (Reservation.Instance.IsReserved(ContentsEnum.GUILD_HellGate))
                {
                    Reservation.Instance.cancel(ContentsEnum.GUILD_HellGate);
                }

				if (CSPlayer.Instance.GetCurSpecialState () == SPECIALSTATE.WAITING) {
					m_delayCounter = m_initDelayCounter;
					return ContentsEvent.ContentsEnumResult.FAIL;
				}

                // Auto battle and jewel-dungeon or guild-agit states are left on every passing
                // call, before the counter reaches zero.
                CancelAllEtc();

                // With a delay of 3, calls one and two bring the counter to 2 and 1, and the third
                // sends the join request. The counter is not reset afterwards, so each later
                // passing call sends the request again.
                m_delayCounter--;
                if (m_delayCounter <= 0) {

                    MelbeTra.GUIManager.Instance.Request_Join_Cwar();
                }

                return ContentsEvent.ContentsEnumResult.FAIL;
            }

            /// <summary>
            /// Closes the auto-battle simulation window, and requests cancellation only when that
            /// close reports true. It then leaves a skip dungeon or the guild agit, according to
            /// the current special state.
            /// </summary>
            void CancelAllEtc() {
                if (MelbeTra.GUIManager.Instance.Close5284_WIN_AutoBattleSimulation()) {
                    MelbeTra.GUIManager.Instance.RequestCancelAutoBattle();
                }

				SPECIALSTATE state = CSPlayer.Instance.GetCurSpecialState ();
				if (state == SPECIALSTATE.SKIP_DUNGEON) {
					LanvoTra.PlayerData.DungeonManager.Instance.RequestLeaveJewelDun(1);
				}
				if (state == SPECIALSTATE.MYAGIT) {
					MelbeTra.GUIManager.Instance.RequestLeaveGuildAgit(BGMapState.BGMapS_MYCity);
				}
            }
        }
    
        public class FreeWar : IContentsInfo
        {
            int m_initDelayCounter;
            int m_delayCounter;
            public FreeWar (int delay)
            {
                m_delayCounter = m_initDelayCounter = delay;
            }

            public int InitDelayCounter {
                get { 
                    return m_initDelayCounter;              
                }
            }
            public ContentsEnumResult Check ()
            {
                if ( !CSPlayer.Instance.IsFreewarIng() )
                {
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }

                if ( !MelbeTra.GUIManager.Instance.IsCWarFreewarAutoOption() )
                {
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }

                if (MelbeTra.GUIManager.Instance.IsCWarJoining()) {
					return ContentsEvent.ContentsEnumResult.FAIL;
				}

				if (CSPlayer.Instance.IsWaitingPVP()) {
					return ContentsEvent.ContentsEnumResult.FAIL;
				}

                if (Reservation.Instance.IsReserved(ContentsEnum.MULTI_DUNGEON))
                {
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }
                // Unlike CWar, free war gives way to a reserved hell gate instead of cancelling
                // it.
                if (Reservation.Instance.IsReserved(ContentsEnum.GUILD_HellGate))
                {
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }
                if (CSPlayer.Instance.GetCurSpecialState () == SPECIALSTATE.WAITING) {
					m_delayCounter = m_initDelayCounter;
					return ContentsEvent.ContentsEnumResult.FAIL;
				}

                CancelAllEtc();

                m_delayCounter--;
                if (m_delayCounter <= 0) {
                    MelbeTra.GUIManager.Instance.RequestJoinFreeWar(1);
                }

                return ContentsEvent.ContentsEnumResult.FAIL;
            }


            void CancelAllEtc() {

                if (MelbeTra.GUIManager.Instance.Close5284_WIN_AutoBattleSimulation()) {
                    MelbeTra.GUIManager.Instance.RequestCancelAutoBattle();
                }

				SPECIALSTATE state = CSPlayer.Instance.GetCurSpecialState ();
				if (state == SPECIALSTATE.SKIP_DUNGEON) {
					LanvoTra.PlayerData.DungeonManager.Instance.RequestLeaveJewelDun(1);
				}

				if (state == SPECIALSTATE.MYAGIT) {
					MelbeTra.GUIManager.Instance.RequestLeaveGuildAgit(BGMapState.BGMapS_MYCity);
				}

			}
        
        }

        public class HellGate : IContentsInfo
        {
            int m_initDelayCounter;
            int m_delayCounter;
            public HellGate (int delay)
            {
                m_delayCounter = m_initDelayCounter = delay;
            }

            public int InitDelayCounter {
                get { 
                    return m_initDelayCounter;              
                }
            }

            public ContentsEnumResult Check ()
            {
                SPECIALSTATE state = CSPlayer.Instance.GetCurSpecialState();
                if (state == SPECIALSTATE.WAITING)
                {
                    m_delayCounter = m_initDelayCounter;
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }

                // Leaving the guild agit ends the reservation with CANCEL rather than pausing it.
                if (CSPlayer.Instance.GetCurSpecialState() != SPECIALSTATE.MYAGIT)
                {
                    Debug.Log("HellGate auto canceled. out of GuildAgit" + m_delayCounter);
                    return ContentsEvent.ContentsEnumResult.CANCEL;
                }

                m_delayCounter--;

                if (m_delayCounter <= 0)
                {
                    // Sends the first configured troop position whose unit ID is positive and then
                    // stops. If no position holds a unit, nothing is sent this call.
                    foreach (long location in CSPlayer.Instance.m_hellGateTroopPos)
                    {
                        long troopID = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(location, (long)UNIT.UNI_ID);
                        if (troopID <= 0)
                        {
                            continue;
                        }
                        MelbeTra.GUIManager.Instance.GoToWarOnScenario(3002, location);
                        break;
                    }
                }

                return ContentsEvent.ContentsEnumResult.FAIL;
            }

        }

        public class MultiDungeon : IContentsInfo
        {
            int m_initDelayCounter;
            int m_delayCounter;
            long m_dungeonID;
            public MultiDungeon (int delay)
            {
                m_delayCounter = m_initDelayCounter = delay;
            }

            public int InitDelayCounter {
                get { 
                    return m_initDelayCounter;              
                }
            }

            /// <summary>
            /// Write-only. It must be set before the countdown ends, since the channel request uses
            /// whatever value it holds at that point.
            /// </summary>
            public long DungeonID {
                set { 
                    m_dungeonID = value;
                }
            }

            public ContentsEnumResult Check ()
            {
                Debug.Log ("Multidungeon auto check " + m_delayCounter + " dungeonID: " + m_dungeonID);
            
                long myDead = CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (0, (long)PLAYER.PLY_MULTI_DUNGEON_PROGRESS);
                long LeftCount = CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (0, (long)PLAYER.PLY_DUNGEON_LEFT_COUNT);

                // No progress value or no remaining entries ends the reservation for good.
                if (myDead <= 0 || LeftCount <= 0) {
                    return ContentsEvent.ContentsEnumResult.CANCEL;
                }

                // While already in a dungeon state the countdown starts over, so a new attempt
                // waits a full delay after leaving.
                if (CSPlayer.Instance.IsDungeionSpecialState ()) {
                    m_delayCounter = m_initDelayCounter;
                    return ContentsEvent.ContentsEnumResult.FAIL;
                }

                if (CSPlayer.Instance.GetCurSpecialState () == SPECIALSTATE.WAITING) {
					m_delayCounter = m_initDelayCounter;
					return ContentsEvent.ContentsEnumResult.FAIL;
				}



                m_delayCounter--;
                Debug.Log ("m_delayCounter " + m_delayCounter);

                if (m_delayCounter <= 0) {
                    // Uses the saved room name, falling back to the player's own name when none is
                    // saved.
                    string roomName = PlayerPrefsInfo.Instance.GetDungeonName ();

                    if (string.IsNullOrEmpty (roomName)) {
                        roomName = CSUsersInfo.Instance.GetPlayerName (CSPlayer.Instance.GetAID ());
                    }
                
                    // 방을 생성하면서 바로 던전을 시작한다.
                    CSGameConnector.Instance.RequestMakeChannel_Dun (roomName, m_dungeonID, 0);

                    long aid = CSPlayer.Instance.GetAID ();
					CSGameConnector.Instance.SendCommandOne ((PacketCommandID)SGSharedPacketType.PKTTYPE_ACTIVE_ENTERDUNGEON, VarOwnerType.CommandOwnerType, aid);

                    Debug.Log ("StartDungeon AID:" + aid + "  roomName:" + roomName);

                    // Resetting after each attempt means a later try waits another full delay
                    // rather than firing on every call.
                    m_delayCounter = m_initDelayCounter;
                }

                return ContentsEvent.ContentsEnumResult.FAIL;
            }

        }
    }
}
