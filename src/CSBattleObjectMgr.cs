/*
 * Drives the client side of a turn-based battle screen as a singleton Unity component, reached
 * through Instance, which finds an existing one or creates one. Battle vars and battle objects
 * live in the CSBattleData held in m_Battledata; most queries here delegate to it, and Reset wipes
 * it when the battle ends. Server results arrive through OnResultAttackPar9, pass OnResultAttack
 * and reach PlayUseSkill3, which places commander sprites and queues SkillUSE_TMSG timer messages.
 * Hovering a battle icon runs MakeSkillList, which filters skills through the target, range,
 * weather and terrain checks. LeftCommanderID and RightCommanderID record which commander's sprite
 * fills each side of the screen, and MakeSprites keeps one commander from holding both sides at
 * once.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;
using LanvoTra.PlayerData;
using MelbeTra;

public class CSBattleObjectMgr : MonoBehaviour
{
	/// <summary>
	/// Turn counter: PlayUseSkill3 adds one per skill result it plays and copies the new value into
	/// every timer message it builds as "CURBATTLETURN".
	/// </summary>
	private long _curbattleTurn = 0;
	
	public long CurbattleTurn
	{
		get 
		{
			return _curbattleTurn;
		}
		set
		{
			_curbattleTurn = value;
		}
	}
	
	/// <summary>
	/// Cached by the Instance accessor; it stays null until the first access.
	/// </summary>
	private static CSBattleObjectMgr _instance;

	/// <summary>
	/// Owns the battle object table, the action list, the battle vars and the battle map. Reset
	/// calls InitBattleData on it only after every battle object has been deleted through it.
	/// </summary>
	public CSBattleData m_Battledata = new CSBattleData();
	
	private bool _isBattleStarted = false;
	
	public bool IsBattleStarted
	{
		get {
			return _isBattleStarted;
		}
		set {
			_isBattleStarted = value;
		}
	}

	/// <summary>
	/// Seconds left to choose a target and skill. OnSelectTargetAndSkillPar2 sets it to 8, 15 or
	/// 30, and OnResultAttack sets it back to 0 once a result arrives.
	/// </summary>
	private long _leftTimeOfSelectTargetAndSkill = 0;
	
	public long LeftTimeOfSelectTargetAndSkill
	{
		get {
			return _leftTimeOfSelectTargetAndSkill;
		}
		set {
			_leftTimeOfSelectTargetAndSkill = value;
		}
	}

	/// <summary>
	/// PlayUseSkill3 sets this from player data 23155 of the popped target id when var 15011 is
	/// present, and to 0 otherwise.
	/// </summary>
	public long CurGuardState{ get; set;} // 방어구 상황

	/// <summary>
	/// Holds the last result type accepted by OnResultAttack; REATTACK and STOP results never reach
	/// the assignment.
	/// </summary>
	public long CurSkillSuccessType{ get; set; }

	/// <summary>
	/// While true, MouseOnLeftIcon and MouseOnRightIcon ignore every hover, whatever the turn
	/// state.
	/// </summary>
	private bool _forceOffDetectMouseOnBattle = false;
	
	public bool ForceOffDetectMouseOnBattle
	{
		get {
			return _forceOffDetectMouseOnBattle;
		}
		set {
			_forceOffDetectMouseOnBattle = value;
		}
	}

	/// <summary>
	/// Starts true, which blocks hover handling. SelectTargetAndSkill sets it to false when the
	/// attacker is one of the player's own commanders.
	/// </summary>
	private bool _isSpriteActing = true;
	
	public bool IsSpriteActing
	{
		get {
			return _isSpriteActing;
		}
		set {
			_isSpriteActing = value;
		}
	}

	/// <summary>
	/// Set by SelectTargetAndSkill for every attacker that has a battle window. MakeSkillList and
	/// RequestChangeEntrust read it, and Reset sets it back to 0.
	/// </summary>
	private long _curAttackerID = 0;
	
	public long CurAttackerID
	{
		get {
			return _curAttackerID;
		}
		set {
			_curAttackerID = value;
		}
	}

	/// <summary>
	/// Set to the hovered commander by the mouse handlers; PlayUseSkill3 and Reset set it back to
	/// 0.
	/// </summary>
	private long _curEnemyID = 0;
	
	public long CurEnemyID
	{
		get {
			return _curEnemyID;
		}
		set {
			_curEnemyID = value;
		}
	}


	private long _curSkillID = 0;
	
	public long CurSkillID
	{
		get {
			return _curSkillID;
		}
		set {
			_curSkillID = value;
		}
	}
	
	/// <summary>
	/// True only between SelectTargetAndSkill for an own commander and the next OnResultAttack or
	/// Reset. Hover handling needs it to be true.
	/// </summary>
	private bool _playerAttackTurn = false;
	
	public bool PlayerAttackTurn
	{
		get {
			return _playerAttackTurn;
		}
		set {
			_playerAttackTurn = value;
		}
	}
	
	private bool _isManToManRevenge = false;
	
	public bool IsManToManRevenge
	{
		get {
			return _isManToManRevenge;
		}
		set {
			_isManToManRevenge = value;
		}
	}

	public bool _isDocWuWinForTutorial = false;

	public bool IsDocWuWinForTutorial
	{
		get{ 
			return _isDocWuWinForTutorial;
		}
		set{ 
			_isDocWuWinForTutorial = value;
		}
	}

	private long _raidBossLevel = 0;

	public long RaidBoossLevel
	{
		get {
			return _raidBossLevel;
		}
		set {
			_raidBossLevel = value;
		}
	}

	/// <summary>
	/// MouseOnLeftIcon records the teammate being hovered here when the player is on the left and
	/// the hovered icon is not the attacker.
	/// </summary>
	private long _myTeamCmdIDByMouserOver = 0;

	public long MyTeamCmdIDByMouserOver
	{
		get {
			return _myTeamCmdIDByMouserOver;
		}
		set {
			_myTeamCmdIDByMouserOver = value;
		}
	}

	/// <summary>
	/// BattleAccParameter takes one of these values and multiplies the scheduled delays. For
	/// example, a 2 s CheckDead delay becomes 1.5 s at x2 and 1.2 s at x3.
	/// </summary>
	public static readonly float BattleSpeedx1 = 1f;
	public static readonly float BattleSpeedx2 = 0.75f;
	public static readonly float BattleSpeedx3 = 0.6f;

	public static readonly float AttackEffectLifeTime = 1f;
	public static readonly float BattleObjectEnterTime = 0.5f;
	public static readonly float BattleDialogViewTime = 1f;
	/// <summary>
	/// Subtracted, after speed scaling, from 0.8 s in the supporter and revival effects, and used
	/// as the slide time of the turn-order icons.
	/// </summary>
	public static readonly float BattleIconMovingTime = 0.6f;
	public static readonly float BattleIconDeleteDelayTime = 2f;
	public static readonly float BattleNextAttackInterval = 3.5f;
	public static readonly float DialogViewTime = 1f;

	/// <summary>
	/// Matches USESKILL_RESULT_TYPE.CASTING (10). It is the state type that SetStateLabelVisible
	/// maps to the casting group; the armor state types are 3 to 6.
	/// </summary>
	public static readonly long STATE_CASTING_NUMBER = 10;
	// Battle vars with the AID whose guild-war buffs show on the left (A) and right (D) side; the code shows no number.
	public static readonly long GWarEffectRefreshA = 23011, GWarEffectRefreshD = 23012;
	
	/// <summary>
	/// Starts at normal speed, so every delay keeps its base length until something sets a faster
	/// value.
	/// </summary>
	private float _battleAccParameter = BattleSpeedx1;
	
	public float BattleAccParameter
	{
		get {
			return _battleAccParameter;
		}
		set {
			_battleAccParameter = value;
		}
	}

	private enum BattleStyle
	{
		BattleStyle_PVE, BattleStyle_PVP
	}

	/// <summary>
	/// PlayUseSkill3 picks UpDown when var 15011 supplies a separate target and Side otherwise.
	/// CASTING results always send Side.
	/// </summary>
	public enum EnterBattleObjectType
	{
		Side, UpDown, Default
	}

	/// <summary>
	/// ChangeBattleIconBG maps each NORMAL and ACTIVE value to one of the four icon textures;
	/// DEFAULT matches none of them and leaves the background unchanged.
	/// </summary>
	public enum InBattleUIBG
	{
		NORMAL_LEFT, NORMAL_RIGHT, ACTIVE_LEFT, ACTIVE_RIGHT, DEFAULT
	}

	/// <summary>
	/// Result codes as received from the server. OnResultAttack drops REATTACK and STOP. CASTING
	/// skips the 0.2 s delay in OnResultAttackPar9, and in PlayUseSkill3 it requests the next
	/// attack instead of moving sprites.
	/// </summary>
	public enum USESKILL_RESULT_TYPE
	{
		AVOID = 0,
		SUCCEED = 1,
		CRITICAL = 2,
		REATTACK = 6,
		STOP = 7,
		DefenceBox = 8,
		CASTING = 10,
	}

	/// <summary>
	/// Maps a commander template id (from GetCMDTID) to the unique ids of the enemy commanders that
	/// share it. SetConvertCMDName rebuilds it.
	/// </summary>
	private Dictionary<long, List<long>> m_DicSaveCMDNameUID;
	/// <summary>
	/// Maps an enemy unique id to the name shown for it; the name carries a 1-based suffix when
	/// more than one enemy shares the template.
	/// </summary>
	private Dictionary<long, string> m_DicConvertCMDName;

	/// <summary>
	/// Loaded by LoadBattleUIImage and applied by ChangeBattleIconBG. While a texture is still
	/// null, Change_GRP_BattleGroupInfoBG leaves the group background alone.
	/// </summary>
	private Texture2D Cmd_Icon_Img;
	private Texture2D Enemy_Icon_Img;
	private Texture2D Active_Icon_Img;
	private Texture2D Target_Icon_Img;

	#region BattleSprite
	private long _cur_form_id = 0;
	
	public long CurForm_ID
	{
		get {
			return _cur_form_id;
		}
		set {
			_cur_form_id = value;
		}
	}
	private long _cur_ge_commander_id = 0;
	
	public long Cur_Ge_Commander_ID
	{
		get {
			return _cur_ge_commander_id;
		}
		set {
			_cur_ge_commander_id = value;
		}
	}
	
	/// <summary>
	/// Id of the commander whose sprite currently fills each side of the screen, with 0 meaning
	/// empty. Reset and the mouse handlers clear them through the ResetXxxCommanderSprite calls.
	/// </summary>
	public long LeftCommanderID{ get; set;}
	
	public long RightCommanderID{ get; set;}
	
	/// <summary>
	/// The side's id is cleared before the sprite of the passed id is deleted, so callers pass the
	/// old LeftCommanderID itself to empty that side.
	/// </summary>
	public void ResetLeftCommanderSprite(long cmd_id)
	{
		LeftCommanderID = 0;
		ResetSprite (cmd_id);
	}
	
	public void ResetRightCommanderSprite(long cmd_id)
	{
		RightCommanderID = 0;
		ResetSprite (cmd_id);
	}
	
	/// <summary>
	/// Ids of zero or below are skipped, so resetting a side that is already empty does nothing.
	/// </summary>
	public void ResetSprite(long cmd_id)
	{	
		if(cmd_id > 0)
		{
			BattleViewForDesign.Instance.OnDeleteSpriteObject (cmd_id);
		}
	}
	
	/// <summary>
	/// Shows a teammate of the acting commander on the opposite side of the screen while its team
	/// stays the same. A left-team commander goes to RightMyTeam (right side, left team) and a
	/// right-team one goes to LeftOtherTeam.
	/// </summary>
	public void MakeMyTeamSprites(long cmd_id, float delayTime, EnterBattleObjectType enterType)
	{	
		if(IsLeftCommander(cmd_id))
		{
			MakeSprites (cmd_id, delayTime, enterType, PositionType.RightMyTeam);
		}
		else
		{
			MakeSprites (cmd_id, delayTime, enterType, PositionType.LeftOtherTeam);
		}
	}
	
	/// <summary>
	/// Places the commander on its own team's side of the screen.
	/// </summary>
	public void MakeOtherSprites(long cmd_id, float delayTime, EnterBattleObjectType enterType)
	{
		if(IsLeftCommander(cmd_id))
		{
			MakeSprites (cmd_id, delayTime, enterType, PositionType.Left);
		}
		else
		{
			MakeSprites (cmd_id, delayTime, enterType, PositionType.Right);
		}
	}
	
	/// <summary>
	/// Each value sets two things. The screen side is left for Left and LeftOtherTeam and right for
	/// Right and RightMyTeam; the team is left for Left and RightMyTeam and right for the other
	/// two.
	/// </summary>
	public enum PositionType
	{
		Left, Right, LeftOtherTeam, RightMyTeam
	}
	
	/// <summary>
	/// True for Left and LeftOtherTeam, the two positions drawn on the left of the screen.
	/// </summary>
	public bool IsLeftPosition(PositionType positionType)
	{
		if(positionType == PositionType.Right || positionType == PositionType.RightMyTeam)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// True for Left and RightMyTeam, the two positions whose team is the left team.
	/// </summary>
	public bool IsLeftTeamPosition(PositionType positionType)
	{
		if(positionType == PositionType.Right || positionType == PositionType.LeftOtherTeam)
		{
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Uses the same split as IsLeftPosition; MakeSprites decides which side record to update from
	/// this result.
	/// </summary>
	public SGDirection GetDirection(PositionType positionType)
	{
		if(positionType == PositionType.Right || positionType == PositionType.RightMyTeam)
		{
			return SGDirection.RIGHT;
		}
		return SGDirection.LEFT;
	}
	
	/// <summary>
	/// Puts a commander's sprite on one side of the screen and keeps the two side records
	/// consistent. An id of 0 only logs in debug builds. The sprite enter and the buff refresh run
	/// even when the commander already holds that side.
	/// </summary>
	void MakeSprites(long cmd_id, float delayTime, EnterBattleObjectType enterType, PositionType Position)
	{
		if(cmd_id == 0)
		{
			if (CSUtils.IsDebug ()) {
				Debug.Log ("MakeEnemySprite par == 0");
			}
			return;
		}
		
		SGDirection direction = GetDirection (Position);
		
		// A different commander on the target side is removed first; if the same commander was on
		// the other side, that side is emptied. For example, with Left=5 and Right=7, placing 7 on
		// the left deletes sprite 5, sets Left=7, then deletes sprite 7 and sets Right=0, and the
		// enter call below draws 7 again on the left.
		if (direction == SGDirection.LEFT) {
						if (LeftCommanderID != cmd_id) {
								ResetLeftCommanderSprite (LeftCommanderID);
						}
						LeftCommanderID = cmd_id;
						if (RightCommanderID == cmd_id) {
								ResetRightCommanderSprite (RightCommanderID);
						}
				} else {
					if (RightCommanderID != cmd_id) {
						ResetRightCommanderSprite (RightCommanderID);
				}
						RightCommanderID = cmd_id;
					if((LeftCommanderID == cmd_id)) {
							ResetLeftCommanderSprite(LeftCommanderID);
						if(CSUtils.IsDebug())
						{
							Debug.Log ("a LeftCommanderID " + LeftCommanderID);
						}
				}
		}
		
		// The new sprite enters first, then the buff icons and disposition of that side are
		// redrawn for it; ShowBuffInfoUI hides the side's old buff icons before drawing.
		BattleViewForDesign.Instance.OnViewSpriteEnter (cmd_id, Position, enterType);
			ShowBuffInfoUI (0f, direction, cmd_id);
	}
	
	/// <summary>
	/// Casts the raw option to CSBattleObject.SPShowTimeOption; an id without a battle object is
	/// ignored.
	/// </summary>
	public void SetSwitchSPExp(long cmdid, long timeOption)
	{		
		CSBattleObject bo = GetBattleObject (cmdid);
		if (bo != null) {
			bo.SPTimeOption = (CSBattleObject.SPShowTimeOption)(int)timeOption;
		}
	}
	
	/// <summary>
	/// Plays one skill result from the server. CASTING only updates the cost display and asks for
	/// the next attack. Other results place the target sprite and queue a SKILLUSE_MoveFirst or
	/// SKILLUSE_MoveSecond message. Both paths then reset the target markers and show the skill
	/// name.
	/// </summary>
	void PlayUseSkill3(long cmd_id, long TargetID, long SkillID, long SuccessType, long IsRequestNextSkill, long IsSecondSkill, long Amount)
	{ 
		CurbattleTurn++;
		
		// Keeps the target id as received. TargetID may be replaced further down, while this copy
		// picks the sprite side and receives the target marker at the end.
		long MyTeamCenterCMD = TargetID;
		long ActualTargetId = TargetID;
		EnterBattleObjectType EnterType = EnterBattleObjectType.Side;
		// When CSBattleData reports var 15011, its value is the real target: the entry becomes
		// UpDown and the guard state comes from that commander's player data 23155. Otherwise the
		// guard state is 0.
		if(PopVarValue(15011, out ActualTargetId))
		{
			EnterType = EnterBattleObjectType.UpDown;
			Instance.CurGuardState = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData (ActualTargetId, 23155); 
		}
		else
		{
			Instance.CurGuardState = 0;
		}
		
		// The ASK_TARGET column of the skill decides whether the target sprite is treated as a
		// teammate or as an opponent.
		long targetType = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_TARGET", SkillID);
		
		// Casting makes no sprites. The cost display is updated with false and the next attack is
		// requested with Side entry, whatever var 15011 gave.
		if(SuccessType == (long)USESKILL_RESULT_TYPE.CASTING)
		{
			MelbeTra.GUIManager.Instance.Update_InBattle_GRP_CmdBact (cmd_id, SkillID, false);
			SkillUSE_TMSG a_rTMSG = new SkillUSE_TMSG();
			a_rTMSG.SetParameter(TMSG.TMSG_ID.SKILLUSE_RequestNextAttack, CSPlayer.Hash(
				"AttackerID", cmd_id, 
				"TargetID", TargetID, 
				"SkillID", SkillID, 
				"enterType", EnterBattleObjectType.Side,
				"IsRequestNextSkill", IsRequestNextSkill, 
				"SuccessType", SuccessType, 
				"CURBATTLETURN", CurbattleTurn, 
				"IsSecondSkill", IsSecondSkill));
			// The delay is 0 times the speed factor, so it is zero at every speed and the message
			// goes out through SGTimer without a wait.
			SGTimer.LaunchTimer( 0.00f * CSBattleObjectMgr.Instance.BattleAccParameter, a_rTMSG);
		}
		else
		{		
			// For skills aimed at the caster's own team, the target is shown as a teammate on the
			// opposite side; a self-target or a zero id creates no sprite. For other skills the
			// target's team picks the side.
			if(m_Battledata.IsMyTeamTargetType(targetType))
			{
				if(cmd_id != TargetID)
				{
					if(TargetID != 0)
					{
					MakeMyTeamSprites(TargetID, 0f, EnterType);
					}		
				}
			}
			else if(IsLeftCommander(MyTeamCenterCMD))
			{
				MakeSprites(TargetID, 0f, EnterType, PositionType.Left);
			}
			else
			{
				MakeSprites(TargetID, 0f, EnterType, PositionType.Right);
			}
			
			// Sprites were already made with the id as received; from here on, an UpDown entry
			// sends the popped real target as TargetID in the messages.
			if(EnterType == EnterBattleObjectType.UpDown)
			{
				TargetID = ActualTargetId;
			}
			
			// A second skill moves with SKILLUSE_MoveSecond and leaves the cost display untouched.
			// A first skill updates the display, passing true only when IsRequestNextSkill is
			// exactly 1, and then moves with SKILLUSE_MoveFirst.
			if(IsSecondSkill != 0)
			{
				SkillUSE_TMSG a_rTMSG = new SkillUSE_TMSG();
				a_rTMSG.SetParameter(TMSG.TMSG_ID.SKILLUSE_MoveSecond, CSPlayer.Hash(
					"AttackerID", cmd_id, 
					"TargetID", TargetID, 
					"RealTargetID", ActualTargetId, 
					"SkillID", SkillID, 
					"enterType", EnterType,
					"IsRequestNextSkill", IsRequestNextSkill, 
					"SuccessType", SuccessType, 
					"Amount", Amount, 
					"CURBATTLETURN", CurbattleTurn, 
					"IsSecondSkill", IsSecondSkill));
				SGTimer.LaunchTimer( 0.00f * CSBattleObjectMgr.Instance.BattleAccParameter, a_rTMSG);
			}
			else {
				
				if(IsRequestNextSkill == 1)
				{
					MelbeTra.GUIManager.Instance.Update_InBattle_GRP_CmdBact (cmd_id, SkillID, true);
				}
				else
				{
					MelbeTra.GUIManager.Instance.Update_InBattle_GRP_CmdBact (cmd_id, SkillID, false);
				}
				
				SkillUSE_TMSG a_rTMSG = new SkillUSE_TMSG();
				a_rTMSG.SetParameter(TMSG.TMSG_ID.SKILLUSE_MoveFirst, CSPlayer.Hash(
					"AttackerID", cmd_id, 
					"TargetID", TargetID, 
					"RealTargetID", ActualTargetId, 
					"SkillID", SkillID, 
					"enterType", EnterType,
					"IsRequestNextSkill", IsRequestNextSkill, 
					"SuccessType", SuccessType, 
					"Amount", Amount, 
					"CURBATTLETURN", CurbattleTurn, 
					"IsSecondSkill", IsSecondSkill));
				SGTimer.LaunchTimer( 0.00f * CSBattleObjectMgr.Instance.BattleAccParameter, a_rTMSG);
			}
		}
		
		// After any result the hovered enemy is forgotten, all target markers are cleared and only
		// the original target is marked again; the skill name is shown without animation.
		CurEnemyID = 0;
		DeleteAllBattleTargetIcon ();
		SetBattleTargetIcon (MyTeamCenterCMD);
		ShowSkillNameUI(cmd_id, SkillID, false);
		
		// When another skill is requested, the next DrawTopObject is flagged as a new turn
		// (turn-change sound and camera), and the attacker's BactPreViewCount restarts at 0.
		CSBattleObject bo = GetBattleObject (cmd_id);
		if(bo != null && IsRequestNextSkill != 0)
		{
			IsNewTurn = true;
			bo.BactPreViewCount = 0;
		}
	}
	
	/// <summary>
	/// Reserves ResvDeleteBattleObject after delayTime times the speed factor for every side that
	/// has to leave: a dead attacker, a dead target, the attacker when SkillID is 2, or a target
	/// with IsWithDraw set. For example, a delay of 2 at x2 fires after 1.5 s.
	/// </summary>
	public void CheckDead(long cmd_id, long TargetID, long SkillID, float delayTime)
	{
		float calDelayTime = delayTime*BattleAccParameter;

		CSBattleObject bo = GetBattleObject (cmd_id);
		if(bo != null && bo.IsDead)
		{
			SGTimer.ReserveFunctions (calDelayTime, "ResvDeleteBattleObject", CSPlayer.Hash ("CMDID", cmd_id));
		}
		
		CSBattleObject bo2 = GetBattleObject (TargetID);
		if(bo2 != null && bo2.IsDead)
		{
			SGTimer.ReserveFunctions (calDelayTime, "ResvDeleteBattleObject", CSPlayer.Hash ("CMDID", TargetID));
		}
		
		// The withdraw check on the target runs only when SkillID is not 2; for skill 2 the
		// attacker is reserved instead.
		if(SkillID == 2)
		{
			SGTimer.ReserveFunctions (calDelayTime, "ResvDeleteBattleObject", CSPlayer.Hash ("CMDID", cmd_id));
		}
		else if(bo2 != null && bo2.IsWithDraw)
		{
			SGTimer.ReserveFunctions (calDelayTime, "ResvDeleteBattleObject", CSPlayer.Hash ("CMDID", TargetID));
		}
	}

	#endregion

	#region GUI management
		/// <summary>
		/// Refreshes the board for the commander at the head of m_ActionList, the one to act next,
		/// and does nothing when the list is empty. A pending new turn first plays the turn-change
		/// sound and moves the camera toward the head's side, then the flag is cleared.
		/// </summary>
		public void DrawTopObject(long SkillID, long TargetID, long successType)
		{
			if(m_Battledata.m_ActionList.Count > 0)
			{
			long TopCMDID = m_Battledata.m_ActionList[0];
				if(IsNewTurn)
				{
					string battle_sound = "CompulsorySound/BattleSound/SE_BattleTurnChange";
					CSSoundController.Instance.AddAudioSource (Camera.main.gameObject, battle_sound, false);

						if(IsLeftCommander (TopCMDID))
						{
							BattleViewForDesign.Instance.ProcessBattleCameraOnNewTurn (true, TopCMDID);
						}
						else
						{
							BattleViewForDesign.Instance.ProcessBattleCameraOnNewTurn (false, TopCMDID);
						}

						IsNewTurn = false;
				}

				// Every icon goes back to the normal background and only the head's icon is
				// highlighted, then the head's sprite is placed on its own side. A skill name is
				// shown only for a nonzero SkillID that is not a casting result.
				if(IsLeftCommander (TopCMDID))
			{
				SetAllBGNormal();
				ChangeBattleIconBG (TopCMDID, InBattleUIBG.ACTIVE_LEFT);
				MakeSprites(TopCMDID, 0, EnterBattleObjectType.Side, PositionType.Left);
				// MakeSprites has just stored a nonzero TopCMDID as LeftCommanderID, so this
				// comparison is true unless TopCMDID is 0. The animated branch below can only run
				// in that case.
				if(LeftCommanderID == TopCMDID)
				{
				if(SkillID != 0 && successType != (long)USESKILL_RESULT_TYPE.CASTING)
				{
							ShowSkillNameUI(TopCMDID, SkillID, false);
				}
				}
				else
				{
				if(SkillID != 0 && successType != (long)USESKILL_RESULT_TYPE.CASTING)
				{
					ShowSkillNameUI(TopCMDID, SkillID, true);
					}
				}
			}
			else
			{
				SetAllBGNormal();
				ChangeBattleIconBG (TopCMDID, InBattleUIBG.ACTIVE_RIGHT);
				MakeSprites(TopCMDID, 0, EnterBattleObjectType.Side, PositionType.Right);
				// Mirror of the left branch: after MakeSprites stores a nonzero TopCMDID as
				// RightCommanderID, the non-animated call is the one taken.
				if(RightCommanderID == TopCMDID)
				{
					if(SkillID != 0 && successType != (long)USESKILL_RESULT_TYPE.CASTING)
					{
						ShowSkillNameUI(TopCMDID, SkillID, false);
						}
					}
				else
				{
						if(SkillID != 0 && successType != (long)USESKILL_RESULT_TYPE.CASTING)
						{
					ShowSkillNameUI(TopCMDID, SkillID, true);
					}
				}
			}
		}
	}

	/// <summary>
	/// Head of the action list as of the last MakeActionListUI2 call. UpdateBattleTurnCmdName drops
	/// that commander's row in from above instead of sliding it.
	/// </summary>
	private long LastTopCMDID = 0;

		/// <summary>
		/// One skill-name window is shared: it is found by path or added once, then its label gets
		/// the ASK_NAME text from GetKoreanName. With IsAnimation the window slides in along its
		/// current Y with easeInOutCirc. DeleteSkillNameUI removes it.
		/// </summary>
		public void ShowSkillNameUI(long cmd_id, long SkillID, bool IsAnimation = false)
	{	
		string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5563_WIN_ActSkill");
			
			string skillName = CSVDataParser.Instance.GetKoreanName ("Skill_Active", "ASK_NAME", SkillID);
			long enterEffectTime = 0;
			
			BitWindow GUIObj = MelbeTra.GUIManager.Instance.FindGUIWindow (guiPath);
			if(GUIObj == null)
			{
				GUIObj = MelbeTra.GUIManager.Instance.AddGUIObject (guiPath, 0, 0);
			}
			
			if (IsAnimation) {
				UIController.MoveFrom (GUIObj, 0.5f, 0f, enterEffectTime, GUIObj.Location.Y, UIController.EasingType.easeInOutCirc);
				
			}
			
			BitLabel skillNameLabel = GUIObj.GetControlByType<BitLabel>();
			if(skillNameLabel != null)
			{
				skillNameLabel.SetText(skillName);
			}
	}
		
		/// <summary>
		/// Removes the shared skill-name window after delayTime; Reset calls this with zero delay.
		/// </summary>
		public void DeleteSkillNameUI(long cmd_id, float delayTime)
		{	
		string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5563_WIN_ActSkill");

			MelbeTra.GUIManager.Instance.DeleteGUIObjectWithDelay(guiPath, delayTime);
	}
	#endregion

	#region UI
	/// <summary>
	/// The first access looks for a component already in the scene; only when none exists does it
	/// create a GameObject, add the component and call Init. An instance found in the scene does
	/// not pass through Init here.
	/// </summary>
	public static CSBattleObjectMgr Instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(CSBattleObjectMgr)) as CSBattleObjectMgr;
				
				if(_instance == null)
				{
					GameObject obj = new GameObject("CSBattleObjectMgr");
					_instance = obj.AddComponent(typeof(CSBattleObjectMgr)) as CSBattleObjectMgr;
					_instance.Init();
				}
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Creates the empty LEFT and RIGHT lists. The buff methods index both dictionaries by
	/// direction, so these two keys must exist before any of them runs.
	/// </summary>
	private void Init()
	{
		_dic_BuffGUI.Add(SGDirection.LEFT, new List<string>());
		_dic_BuffGUI.Add(SGDirection.RIGHT, new List<string>());

		_dic_GWarBuffID.Add(SGDirection.LEFT, new List<long>());
		_dic_GWarBuffID.Add(SGDirection.RIGHT, new List<long>());
	}

	#region Buff Effect in Battle Scene

	/// <summary>
	/// GUI keys of the buff icon windows made for each side. The keys are reused by
	/// AddBBuffUIPostion, hidden by SetActiveAllBuffInfoUI and deleted by DeleteBuffUI.
	/// </summary>
	private Dictionary<SGDirection, List<string>> _dic_BuffGUI = new Dictionary< SGDirection, List<string>>(); 
	/// <summary>
	/// Buff ids per side, filled through Add_GWarBuffID and emptied through Clear_GWarBuffID.
	/// Nothing else in this class reads them.
	/// </summary>
	private Dictionary<SGDirection, List<long>> _dic_GWarBuffID = new Dictionary< SGDirection, List<long>>(); 

	public List<long> GetList_GWarBuffID(SGDirection direction)
	{
		return _dic_GWarBuffID [direction];
	}

	public void Clear_GWarBuffID(SGDirection direction)
	{	
		_dic_GWarBuffID [direction].Clear ();
	}

	public void Add_GWarBuffID(SGDirection direction, long buffID)
	{
		_dic_GWarBuffID [direction].Add (buffID);
	}

	/// <summary>
	/// Hides every existing buff icon of the side before drawing the new commander's buffs, so
	/// icons from the previous commander do not stay visible.
	/// </summary>
	public void ShowBuffInfoUI(float delayTime, SGDirection direction, long cmd_id)
	{

		SetActiveAllBuffInfoUI (direction, false);
		ShowBuff (0f, cmd_id, direction);
	}

	/// <summary>
	/// Writes the commander's disposition buff id into the label of the side's disposition window.
	/// Nothing happens when the window is not open or the commander has no battle object.
	/// </summary>
	void ShowBufDisposition(SGDirection direction, long cmd_id)
	{
		string guiPath = null;	
		string keyName = null;
		if (direction == SGDirection.LEFT) {
			guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5488_WIN_Left_Disposition");
			keyName = "5488_LBL_Disposition";
		} else {
			guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5489_WIN_Right_Disposition");
			keyName = "5489_LBL_Disposition";
		}
		
		BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow (guiPath);
		if (window != null) {
			BitLabel bufDispositionLabel = window.GetControlByType<BitLabel>(keyName);

			CSBattleObject cso = Instance.GetBattleObject(cmd_id);
			if(cso != null)
			{
			long id_Buff_DisPosition = cso.GetID_Buff_DisPosition();

				MelbeTra.GUIManager.Instance.UpdateContentsControl(bufDispositionLabel, null, 0, id_Buff_DisPosition);
			}
		}
	}

	/// <summary>
	/// Buff icons are drawn only while CSBuffBasicManager allows the battle buff view; the
	/// disposition label is refreshed in every case.
	/// </summary>
	void ShowBuff(float delayTime, long cmd_id, SGDirection direction)
	{
		if (CSBuffBasicManager.Instance.IsBattleBuffView) {
			UpdateBuffImg (direction, cmd_id);
		}

		ShowBufDisposition (direction, cmd_id);
	}

	/// <summary>
	/// Shows one buff icon in slot index, keyed guiPath + index (index 3 gives guiPath + "3"), and
	/// advances index. A key still registered with a live object is reactivated and its contents
	/// updated. Otherwise a new window is built from the prefab and positioned in a grid.
	/// </summary>
	private void AddBBuffUIPostion(string guiPath, long keyName, long keyValue, SGDirection direction, ref int index)
	{
		string guiPathName = guiPath+index;
		if(SetActiveBuffInofUI (guiPathName, direction)) {
			MelbeTra.GUIManager.Instance.UpdateContents (guiPathName, keyName, keyValue);
		}
		else
		{
			// The two early returns below skip the index++ at the end, so the next buff reuses
			// this slot.
			GameObject battleBuffObj = ResourceMgr.Instance.GetLoadBattleBuffObj(guiPath);
			GameObject tooltipObj = GameObject.Instantiate(battleBuffObj) as GameObject;
			
			if(tooltipObj == null)
			{
				return;
			}
			
			BitWindow window = MelbeTra.GUIManager.Instance.AddGUIObject (guiPathName, tooltipObj, keyName, keyValue);
			if(window == null)
			{
				return;
			}
			
			// Slots fill rows of 8 on mobile or 10 elsewhere, with column = index % cellPerLine.
			// Left icons step rightward and right icons step leftward by width plus a scaled gap.
			// For example, on mobile index 9 is column 1 of the second row.
			int cellPerLine = GlobalConfig.Instance.IsMobile () ? 8 : 10;
			long xLength = (long)MainScreenController.GetXLength (2);
			float posx = 0;
			int line = index%cellPerLine;
			if(direction == SGDirection.LEFT)
			{
				posx = window.Position.x + window.Position.width*line + line*xLength;
			}
			else
			{
				posx = window.Position.x - window.Position.width*line - line*xLength;
			}
			
			_dic_BuffGUI[direction].Add(guiPathName);
			window.ForceSetXPosition(posx);
			
			// Any slot past the first row gets the same lower Y, so a third row would overlap the
			// second.
			if(index >= cellPerLine)
			{
				window.ForceSetYPosition (MainScreenController.GetYLength (window.Style.margin.bottom));
			}
		}
		
		index++;
	}

	/// <summary>
	/// Rebuilds the side's buff icons for one commander. The buff types are sorted and each type
	/// except _SPECIAL gets an icon whose key is the type. Each special buff id, sorted, then gets
	/// an icon with key 11 and the id as value. For example, types [A, _SPECIAL, B] and special ids
	/// [40, 12] fill slots A, B, 12, 40.
	/// </summary>
	public void UpdateBuffImg(SGDirection direction, long btl_cmd_id)
	{
		CSBattleObject bo = Instance.GetBattleObject (btl_cmd_id);
		
		if (bo == null) {
			return;
		}

		List<BTLBuff.BBuffinfoType> bufflist = bo.GetList_BattleBuffInfoType ( btl_cmd_id);
		if (bufflist == null) {
			return;
		}

		bufflist.Sort ();
		long buffCount = bufflist.Count;
		if (buffCount > 0) {
			string guiPath = null;
			if (direction == SGDirection.LEFT) {
				guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5480_WIN_Left_Buff");
			} else {
				guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5482_WIN_Right_Buff");
			}

			// index is shared across both loops, so the special icons continue after the typed
			// ones instead of starting again at slot 0.
			int index = 0;
			for (int i = 0; i < buffCount; i++) {
				if (bufflist[i] != BTLBuff.BBuffinfoType._SPECIAL) {
					AddBBuffUIPostion (guiPath, (int)bufflist[i], btl_cmd_id, direction, ref index);
				}
			}

			List<long> specialBuffList = bo.GetList_BuffInfo (BTLBuff.BBuffinfoType._SPECIAL);
			if (specialBuffList != null) {
				specialBuffList.Sort ();
				for (int i = 0; i < specialBuffList.Count; i++) {
					AddBBuffUIPostion (guiPath, 11, specialBuffList[i], direction, ref index);
				}
			}
		}
	}

	/// <summary>
	/// Deletes every registered window of the side, then empties the list, so the next
	/// AddBBuffUIPostion builds fresh windows.
	/// </summary>
	public void DeleteBuffUI(SGDirection direction)
	{

		int size = _dic_BuffGUI [direction].Count;
		for (int i = 0; i < size; i++) {
						MelbeTra.GUIManager.Instance.DeleteGUIObject (_dic_BuffGUI [direction] [i], 0);
				}
		_dic_BuffGUI [direction].Clear ();
	}
	
	/// <summary>
	/// Shows or hides all registered icons of a side. Hiding first removes their child tooltips.
	/// Keys whose window is gone are skipped but stay in the list until SetActiveBuffInofUI drops
	/// them.
	/// </summary>
	private void SetActiveAllBuffInfoUI(SGDirection direction, bool flag)
	{
		GameObject outGameObj = null;
		BitWindow window;
		int size = _dic_BuffGUI [direction].Count;
		for (int i = 0; i < size; i++) {
			 
			MelbeTra.GUIManager.Instance.FindGUIWindow(_dic_BuffGUI[direction][i], out window, out outGameObj);
			if(outGameObj != null && window != null)
			{
				if(!flag)
				{
					window.DeleteChildTooltip();
				}
				outGameObj.SetActive(flag);
			}
		}
		
		outGameObj = null;
	}
	
	/// <summary>
	/// Returns true only when the key is registered and its object still exists, and activates that
	/// object. A registered key whose object is gone is removed, and false makes the caller build a
	/// new window.
	/// </summary>
	private bool SetActiveBuffInofUI(string guiName, SGDirection direction)
	{
		
		if (_dic_BuffGUI [direction].Contains(guiName)) {
		GameObject go = MelbeTra.GUIManager.Instance.FindGUIObject(guiName);
		
		if(go != null)
		{
			go.SetActive(true);
			return true;
		}
		else
		{
				_dic_BuffGUI [direction].Remove (guiName);
		}
		}
		return false;
	}
	
	#endregion

	#region Battle Scene Design accessor
		public GameObject GetBattleMgrGameObject()
	{
		return this.gameObject;
	}
	#endregion 
	#endregion

	#region PlayerManager

	/// <summary>
	/// Callers in this class mostly ignore the returned flag and use whatever value comes out.
	/// </summary>
	public bool GetVarValue(long var, out long value)
	{
		return m_Battledata.GetVarValue(var, out value);
	}
	
	public bool PopVarValue(long var, out long value)
	{
		return m_Battledata.PopVarValue(var, out value);
	}
	
	public void UpdateDataPair(List<VarDataPair> DataList)
	{
		m_Battledata.UpdateDataPair(DataList);
	}
	
	#endregion	
	
	#region BattleData
	public CSBattleObject GetBattleObject(long CMDID)
	{
		return m_Battledata.GetBattleObject(CMDID);
	}
	
	public bool IsLeftCommander(long CMDID)
	{
		return m_Battledata.IsLeftCommander(CMDID);
	}
	
	public bool IsMyCMD(long CMDID)
	{
		return m_Battledata.IsMyCMD(CMDID);
	}

	/// <summary>
	/// Adds var 23157 over every left-side battle object and skips null entries. For example, left
	/// values 3 and 5 give 8.
	/// </summary>
	public long GetTotalCurBackOfLeftCMDs()
	{
		long totalCurBack = 0;
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			CSBattleObject bobject = (CSBattleObject)enumerator.Value;
			if (bobject != null) {
				long cmdID = bobject.GetID_Cmd ();
				if (IsLeftCommander (cmdID)) {
					long curBack = 0;
					bobject.GetVarValue (23157, out curBack);
					totalCurBack += curBack;
				}
			}
		}
		return totalCurBack;
	}

	/// <summary>
	/// Adds only the positive 23157 values across both sides, so values 4, -2 and 6 give 10.
	/// MakeActionListUI2 uses this total to cap the number of turn rows.
	/// </summary>
	private long GetTotalCurBackOfCMDs()
	{
		long totalCurBack = 0;
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long curBack = 0;
			((CSBattleObject)enumerator.Value).GetVarValue (23157, out curBack);
			if (curBack > 0) {
				totalCurBack += curBack;
			}
		}
		return totalCurBack;
	}
	
	/// <summary>
	/// Starts true and is set true by PlayUseSkill3 when a next skill is requested, and by Reset.
	/// DrawTopObject reads it once and clears it after the turn-change sound and camera move.
	/// </summary>
	bool IsNewTurn
	{
		get
		{
			return _isNewTurn;
		}
		set
		{
			_isNewTurn = value;
		}
	}

	public bool _isNewTurn = true;
	#endregion

	#region Battle Script management
	
	/// <summary>
	/// Tears down the whole battle presentation and state. The steps are ordered: sprites are
	/// removed with the current side ids before those ids are zeroed, and each side's battle
	/// objects are listed and deleted before InitBattleData wipes the data they come from.
	/// </summary>
	public void Reset()
	{
		if (CSUtils.IsDebug ()) {
			Debug.Log ("CSBattleObject Reset ");
		}
		
		string leftPortraitPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattlePortrait_Cmd");
		string rightPortraitPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattlePortrait_Enemy");
		MelbeTra.GUIManager.Instance.DeleteGUIObject (leftPortraitPath, 0);
		MelbeTra.GUIManager.Instance.DeleteGUIObject (rightPortraitPath, 0);

		// These calls run while LeftCommanderID and RightCommanderID still hold the shown
		// commanders, so the right sprites are deleted; the ids are set to 0 further down.
		ResetLeftCommanderSprite(LeftCommanderID);
		ResetRightCommanderSprite(RightCommanderID);
		
		Cur_ASPE = -1;
		CurAttackerID = 0;
		CurEnemyID = 0;
		CurSkillID = 0;	
		
		// OnDeleteBattleObject removes each object's icon and turn-info window and then its data,
		// for both the player's side and the enemy side.
		List<long> boListOfMe = m_Battledata.GetList_BattleObect_Origin(SGTarget.HIMSELF);
		for(int i =0; i< boListOfMe.Count; i++)
		{
			OnDeleteBattleObject (boListOfMe[i]);
		}		
		
		List<long> boListOfEnemy = m_Battledata.GetList_BattleObect_Origin(SGTarget.ANOTHER_01);
		for(int i =0; i< boListOfEnemy.Count; i++)
		{
			OnDeleteBattleObject (boListOfEnemy[i]);
		}
		
		string bg = BattleViewForDesign.Instance.GetWeatherPath();
		DeleteEffect(bg, 0);
		
		LeftCommanderID = 0;
		RightCommanderID = 0;
		CurForm_ID = 0;
		Cur_Ge_Commander_ID = 0;
		PlayerAttackTurn = false;
		
		CSCharacterObjectInfoManager.Instance.ClearBattleCmdSprites();
		CSParticleEffectMgr.Instance.RemoveAllParticle();
		IsNewTurn = true;
		RaidBoossLevel = 0;		
		// Runs after every per-object deletion, because those deletions look up positions and
		// types in this data.
		m_Battledata.InitBattleData();
		
		MelbeTra.GUIManager.Instance.DeleteAllGwarBuff ();
		DeleteBuffUI (SGDirection.LEFT);
		DeleteBuffUI(SGDirection.RIGHT);
		DeleteSkillNameUI (0, 0);
		
		IsManToManRevenge = false;

		// The name maps stay null until the first GetConvertCMDName call, hence these checks.
		if(m_DicSaveCMDNameUID != null)
		{
		m_DicSaveCMDNameUID.Clear();
		}
		
		if(m_DicConvertCMDName != null)
		{
		m_DicConvertCMDName.Clear();
		}
			
		BattleViewForDesign.Instance.ClearAllEffects ();

		// Stops coroutines such as UpdateArrowValue, cancels every running LeanTween tween
		// including the floating text effects, and asks Unity to free assets that are no longer
		// referenced.
		StopAllCoroutines();
		LeanTween.resetAll();
		Resources.UnloadUnusedAssets(); 
		if (CSUtils.IsDebug ()) {
			Debug.Log ("BattleReset LeanTweens:" + LeanTween.tweensRunning + " SceneObjects:" + FindObjectsOfType<GameObject> ().Length);
		}
	}
	
	private void DeleteEffect(string EffectPath, float time)
	{
		BattleViewForDesign.Instance.DeleteEffect (EffectPath, time);
	}
	
	private void ShowEffect(string EffectPath, int xPos, int yPos, int zPos)
	{
		CSCharacterObjectInfoManager.Instance.ShowEffect (EffectPath, xPos, yPos, zPos);
	}
	
	/// <summary>
	/// Var 23013 equal to 1 redraws the weather effect at a fixed spot (644, 560, 3), deleting the
	/// old one first so only one stays; 0 removes it; any other value leaves it as it is.
	/// </summary>
	public void ShowRainEffect()
	{
		string bg = BattleViewForDesign.Instance.GetWeatherPath();
		
		long weatherValue;
		GetVarValue (23013, out weatherValue);
		if (weatherValue == 1) {
			DeleteEffect (bg, 0);
			ShowEffect (bg, 644, 560, 3);
		} else if (weatherValue == 0) {
			DeleteEffect (bg, 0);
		}
	}
	
	/// <summary>
	/// Runs the dead-effect setup once, then loads the full sprite set of every battle object whose
	/// 23153 id is positive, telling the view which side it belongs to.
	/// </summary>
	public void AllLoadBattleSprites()
	{
		CSParticleEffectMgr.Instance.BattleDeadEffect ();
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long num;
			((CSBattleObject)enumerator.Value).GetVarValue(23153, out num);
			if (num > 0) {
				BattleViewForDesign.Instance.LoadBattleSrpiteAll (num, IsLeftCommander (num));
			}
		}
	}
	
	/// <summary>
	/// True only when var 23002 reads exactly 1.
	/// </summary>
	public bool IsPVP()
	{
		long isPVP;
		GetVarValue (23002, out isPVP);
		if (isPVP == 1) {
						return true;
				}
		return false;
	}

	/// <summary>
	/// True only when var 23006 equals Nation.AutoState.AUTO.
	/// </summary>
	public bool IsAutoPVP()
	{
		long isAutoState;
		GetVarValue (23006, out isAutoState);
		if (isAutoState == (long)LanvoTra.PlayerData.Nation.AutoState.AUTO) {
			return true;
			}
		
		return false;
	}

	/// <summary>
	/// Casts var 23018 straight to BattleDetailType; a value with no matching member stays as an
	/// unnamed enum value.
	/// </summary>
	public BattleDetailType GetBattleDetailType()
	{
		long detailType;
		GetVarValue (23018, out detailType);
		return (BattleDetailType)detailType;
	}

	public bool IsBattleDetailType_FreeWar()
	{
		if (GetBattleDetailType () == BattleDetailType.FREE_INV) {
			return true;		
		}
		
		return false;
	}

	public void OnEndBattle(long winner)
	{
		BattleViewForDesign.Instance.OnEndBattle (winner);

		CSSceneController.Instance.ClearArrowBtns ();
	}

	/// <summary>
	/// Starts a selection turn. An attacker with no battle object or no window is ignored.
	/// Otherwise the target markers are cleared and the attacker recorded. Only the player's own
	/// commanders open input: PlayerAttackTurn becomes true, IsSpriteActing false, and the hover
	/// state is re-checked.
	/// </summary>
	public void SelectTargetAndSkill(long attackerID)
	{
		CSBattleObject attacker = GetBattleObject (attackerID);
		if (attacker == null || attacker.BattleWindow == null) {
			if (CSUtils.IsDebug ()) {
				Debug.Log ("SelectTargetAndSkill attacker ��ã��." + attackerID);
			}
			return;
		}

		DeleteAllBattleTargetIcon ();
		CurAttackerID = attackerID;
		if (IsMyCMD (attackerID)) {
			PlayerAttackTurn = true;
			IsSpriteActing = false;
			MelbeTra.GUIManager.Instance.CheckWindowMouseOverOnBattle ();
		}
	}
	#endregion

	#region Battle Effect

	/// <summary>
	/// Miss text at the camera's x, y 20, z -1. It grows to 1.2 in 0.3 s, then shrinks to 0.6 over
	/// 0.5 s after a further 0.3 s, and starts rising 30 units at 0.6 s. Destroy at 1.5 s ends it
	/// while that 1.5 s rise is still running.
	/// </summary>
	public void ShowDodgeEffect(long TargetID)
	{
		Vector3 cameraPos = CSCameraManager.Instance.GetMainCameraPosition ();
		float posY = 20f;
		Vector3 position = new Vector3 (cameraPos.x, posY, -1f);
		string path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/MissMsg");
		GameObject effect = MakeImgTextEffect (path, position);
		float lifeTime = 1.5f;
		LeanTween.scale (effect, new Vector3 (1.2f, 1.2f, effect.transform.localScale.z), 0.3f).setOnComplete (() => {
			LeanTween.scale (effect, new Vector3 (0.6f, 0.6f, effect.transform.localScale.z), 0.5f).setDelay (0.3f).setEase (LeanTweenType.easeOutExpo);
		});
		LeanTween.moveY (effect, posY + 30f, lifeTime).setDelay (0.6f).setEase (LeanTweenType.easeOutExpo);
		Destroy (effect, lifeTime);
	}

	/// <summary>
	/// Same motion as the miss text, but the start height drops 3 units per point of Amount: Amount
	/// 2 starts at y 14, Amount 0 at y 20.
	/// </summary>
	public void ShowDefenceBoxEffect(long TargetID, long Amount)
	{
		Vector3 cameraPos = CSCameraManager.Instance.GetMainCameraPosition ();
		float posY = 20f - Amount * 3f;
		Vector3 position = new Vector3 (cameraPos.x, posY, -1f);
		string path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/DefenceBoxMsg");
		GameObject effect = MakeImgTextEffect (path, position);
		float lifeTime = 1.5f;
		LeanTween.scale (effect, new Vector3 (1.2f, 1.2f, effect.transform.localScale.z), 0.3f).setOnComplete (() => {
			LeanTween.scale (effect, new Vector3 (0.6f, 0.6f, effect.transform.localScale.z), 0.5f).setDelay (0.3f).setEase (LeanTweenType.easeOutExpo);
		});
		LeanTween.moveY (effect, posY + 30f, lifeTime).setDelay (0.6f).setEase (LeanTweenType.easeOutExpo);
		Destroy (effect, lifeTime);
	}

	/// <summary>
	/// Same motion as the miss text, with a null check on the created object.
	/// </summary>
	public void ShowCriticalEffect(long TargetID)
	{
		Vector3 cameraPos = CSCameraManager.Instance.GetMainCameraPosition ();
		float posY = 20f;
		Vector3 position = new Vector3 (cameraPos.x, posY, -1f);
		string path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/CriticalMsg");
		GameObject effect = MakeImgTextEffect (path, position);
		if (effect != null) {
			float lifeTime = 1.5f;
			LeanTween.scale (effect, new Vector3 (1.2f, 1.2f, effect.transform.localScale.z), 0.3f).setOnComplete (() => {
				LeanTween.scale (effect, new Vector3 (0.6f, 0.6f, effect.transform.localScale.z), 0.5f).setDelay (0.3f).setEase (LeanTweenType.easeOutExpo);
			});
			LeanTween.moveY (effect, posY + 30f, lifeTime).setDelay (0.6f).setEase (LeanTweenType.easeOutExpo);
			Destroy (effect, lifeTime);
		}
	}

	/// <summary>
	/// A nonzero isLeft puts the text at x -1048 and 0 puts it at x -958, both at y 10. It then
	/// moves to z 200 over 0.6 s and is destroyed at 1.5 s.
	/// </summary>
	public void ShowDefenceEffect(long isLeft)
	{
		float posY = 10f;
		float posX = -1048f;
		if (isLeft == 0) {
			posX = -958f;
		}
		Vector3 position = new Vector3 (posX, posY, 0f);
		string path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/DefenceMsg");
		GameObject effect = MakeImgTextEffect (path, position);
		if (effect != null) {
			float lifeTime = 1.5f;
			LeanTween.moveZ (effect, 200f, 0.6f).setEase (LeanTweenType.easeOutQuart);
			Destroy (effect, lifeTime);
		}
	}

	/// <summary>
	/// Shows the block text at y 49. When the skill's ASK_REQ_DBUFF is 1, the second block message
	/// from the overload below is also shown at y 28, starting 0.2 s later.
	/// </summary>
	public void ShowBlockedSkillEffect(long skillID)
	{
		float posY = 49f;
		float posX = -1000f;
		Vector3 position = new Vector3 (posX, posY, 0f);
		string path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/BlockMsg");
		GameObject effect = MakeImgTextEffect (path, position);
		if (effect != null) {
			float lifeTime = 1.5f;
			LeanTween.moveZ (effect, 200f, 0.6f).setEase (LeanTweenType.easeInExpo);
			Destroy (effect, lifeTime);
		}

		long reqDebuff = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_REQ_DBUFF", skillID);
		if (reqDebuff == 1) {
			ShowBlockedSkillEffect ();
		}
	}

	public void ShowBlockedSkillEffect()
	{
		float posY = 28f;
		float posX = -1000f;
		Vector3 position = new Vector3 (posX, posY, 0f);
		string path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/BlockMsg_02");
		GameObject effect = MakeImgTextEffect (path, position);
		if (effect != null) {
			float lifeTime = 1.5f;
			LeanTween.moveZ (effect, 200f, 0.6f).setDelay (0.2f).setEase (LeanTweenType.easeInExpo);
			Destroy (effect, lifeTime);
		}
	}

	/// <summary>
	/// The move time shrinks as the speed factor drops: 0.8 - 0.6 × factor gives 0.2 s at x1, 0.35
	/// s at x2 and 0.44 s at x3. The text is blue for the left side and red for the right.
	/// </summary>
	public void ShowJoinSupportorEffect(SGDirection direction)
	{
		float posY = 64f;
		float posX = -1000f;
		Vector3 position = new Vector3 (posX, posY, 0f);
		string path = null;
		if (direction == SGDirection.LEFT) {
			path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/SupportorBlueMsg");
		} else {
			path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/SupportorRedMsg");
		}
		GameObject effect = MakeImgTextEffect (path, position);
		if (effect != null) {
			float lifeTime = 1.2f;
			float moveTime = 0.8f - BattleIconMovingTime * Instance.BattleAccParameter;
			LeanTween.moveZ (effect, 200f, moveTime).setEase (LeanTweenType.easeInExpo);
			Destroy (effect, lifeTime);
		}
	}

	/// <summary>
	/// Same timing as the supporter text: 0.2 s of movement at x1, and the object is gone after 1.2
	/// s.
	/// </summary>
	public void ShowRevivalEffect(SGDirection direction)
	{
		float posY = 64f;
		float posX = -1000f;
		Vector3 position = new Vector3 (posX, posY, 0f);
		string path = null;
		if (direction == SGDirection.LEFT) {
			path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/RevivalBlueMsg");
		} else {
			path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/RevivalRedMsg");
		}
		GameObject effect = MakeImgTextEffect (path, position);
		if (effect != null) {
			float lifeTime = 1.2f;
			float moveTime = 0.8f - BattleIconMovingTime * Instance.BattleAccParameter;
			LeanTween.moveZ (effect, 200f, moveTime).setEase (LeanTweenType.easeInExpo);
			Destroy (effect, lifeTime);
		}
	}

	/// <summary>
	/// The particle goes to x -1001.1 for a left-team target and x -998.8 otherwise; the text goes
	/// to x -1024 or -975 at y 1 and moves to z 140.
	/// </summary>
	public void ShowRevivalSkillEffect(long tartgetID)
	{
		bool isLeft = false;
		if (Instance.IsLeftCommander (tartgetID)) {
			isLeft = true;
			CSParticleEffectMgr.Instance.CreateEffect ("Effect/ShurikenMagic/Effects/sacredGround", new Vector3 (-1001.1f, 0.2f, 18f));
		} else {
			CSParticleEffectMgr.Instance.CreateEffect ("Effect/ShurikenMagic/Effects/sacredGround", new Vector3 (-998.8f, 0.2f, 18f));
		}

		float posY = 1f;
		float posX = -1024f;
		if (!isLeft) {
			posX = -975f;
		}
		Vector3 position = new Vector3 (posX, posY, 0f);
		string path = UIPathInfo.Instance.GetGUIPath ("Img/CompulsoryImg/BattleFx/RevivalMsg");
		GameObject effect = MakeImgTextEffect (path, position);
		float lifeTime = 1.5f;
		LeanTween.moveZ (effect, 140f, 0.6f).setEase (LeanTweenType.easeOutQuart);
		Destroy (effect, lifeTime);
	}

	/// <summary>
	/// Shows a number as one image per digit. Amounts of 1,000,000 or more show nothing, and 0
	/// shows a single "0". The first loop counts digits, one plus each power of ten not above the
	/// amount: 4072 passes 10, 100 and 1000, giving 4.
	/// </summary>
	public void ShowArithmeticEffect(long TargetID, long amount, bool IsDamage)
	{
		Vector3 cameraPos = CSCameraManager.Instance.GetMainCameraPosition ();
		bool isLeft = false;
		if (IsLeftCommander (TargetID)) {
			isLeft = true;
		}

		if (amount >= 1000000) {
			return;
		}

		long digitCount = 1;
		for (long limit = 10; amount >= limit; limit *= 10) {
			digitCount++;
		}

		// Digits are peeled from the ones place while order counts down. For 4072, order 4 gets 2,
		// order 3 gets 7, order 2 gets 0 and order 1 gets 4. Because x grows with order, the ones
		// digit sits rightmost and the number reads left to right.
		long rest = amount;
		for (long order = digitCount; order >= 1; order--) {
			MakeOneAriEffect (cameraPos, order, rest % 10, IsDamage, isLeft);
			rest /= 10;
		}
	}

	/// <summary>
	/// x = camera x + sign×60 + 15×order + offset. A right-side target gets camera x + 60 +
	/// 15×order; a left one gets camera x - 110 + 15×order. The digit grows to 1.5 and settles back
	/// to 1, rises 30 units from 0.6 s, and is destroyed at 1.5 s.
	/// </summary>
	private void MakeOneAriEffect(Vector3 vPos, long order, long number, bool IsDamage, bool IsLeft)
	{
		float posY = 20f;
		long sign = 1;
		long offset = 0;
		if (IsLeft) {
			sign = -1;
			offset = -50;
		}

		string path = null;
		if (IsDamage) {
			path = "Img/CompulsoryImg/BattleFx/RedNumber_" + number.ToString ();
		} else {
			path = "Img/CompulsoryImg/BattleFx/GreenNumber_" + number.ToString ();
		}

		Vector3 position = new Vector3 (vPos.x + sign * 60 + order * 15 + offset, posY, vPos.z);
		GameObject effect = MakeImgTextEffect (path, position);
		float lifeTime = 1.5f;
		if (effect != null) {
			LeanTween.scale (effect, new Vector3 (1.5f, 1.5f, effect.transform.localScale.z), 0.3f).setEase (LeanTweenType.easeOutExpo).setOnComplete (() => {
				LeanTween.scale (effect, new Vector3 (1f, 1f, effect.transform.localScale.z), 0.5f).setEase (LeanTweenType.easeOutExpo);
			});
			LeanTween.moveY (effect, posY + 30f, lifeTime).setDelay (0.6f).setEase (LeanTweenType.easeOutExpo);
			Destroy (effect, lifeTime);
		}
	}

	/// <summary>
	/// Returns null when the camera manager has no image object to give. Otherwise the image is
	/// sized from the texture at the current X and Y scale factors and placed at the given
	/// position.
	/// </summary>
	public GameObject MakeImgTextEffect(string path, Vector3 position)
	{
		GameObject imageObj = CSCameraManager.Instance.Load_CS3dImageObject ();
		if (imageObj == null) {
			return null;
		}

		CS3DImage image = (CS3DImage)imageObj.GetComponent (typeof(CS3DImage));
		Texture2D texture = ImgFactory.LoadImage (path);
		image.Init (path, position, texture.width, texture.height, MainScreenController.CurScaleFactorX, MainScreenController.CurScaleFactorY, 1f);
		return imageObj;
	}
	#endregion

	#region Skill

	/// <summary>
	/// Type 1 (self) is always in range, and types 6 and 7 always pass; other types outside 2–5
	/// fail. For 2–5, each position adds 3 when pos % 3 is 1, 2 when it is 2 and 1 when it is 0,
	/// and one is subtracted from the sum. Attacker 4 (adds 3) and target 2 (adds 2) give 4, so the
	/// skill is usable when ASK_MIN_DIST ≤ 4 ≤ ASK_MAX_DIST. Distances run from 1 to 5.
	/// </summary>
	private bool IsInSkillRange(CSBattleObject Attacker, CSBattleObject tobject, long SkillID, long targetType)
	{
		if (targetType == 1) {
			return true;
		}

		long attackerPos;
		Attacker.GetVarValue (23152, out attackerPos);
		long targetPos;
		tobject.GetVarValue (23152, out targetPos);

		long minDist = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_MIN_DIST", SkillID);
		long maxDist = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_MAX_DIST", SkillID);

		if (targetType >= 2 && targetType <= 5) {
			long distance = 0;
			if (attackerPos % 3 == 1) {
				distance += 3;
			} else if (attackerPos % 3 == 2) {
				distance += 2;
			} else {
				distance++;
			}

			if (targetPos % 3 == 1) {
				distance += 3;
			} else if (targetPos % 3 == 2) {
				distance += 2;
			} else {
				distance++;
			}

			distance--;
			return distance >= minDist && distance <= maxDist;
		}

		return targetType == 6 || targetType == 7;
	}

	/// <summary>
	/// Type 1 accepts only the attacker itself. Types 2–5 need opposite teams, 6–7 the same team
	/// including the attacker, 8–9 the same team without the attacker. Any other type accepts no
	/// target.
	/// </summary>
	private bool IsRightTarget(CSBattleObject Attacker, CSBattleObject tobject, long targetType)
	{
		if (targetType == 1) {
			return Attacker == tobject;
		}

		if (targetType >= 2 && targetType <= 5) {
			return IsLeftCommander (Attacker.GetID_Cmd ()) != IsLeftCommander (tobject.GetID_Cmd ());
		}

		if (targetType == 6 || targetType == 7) {
			return IsLeftCommander (Attacker.GetID_Cmd ()) == IsLeftCommander (tobject.GetID_Cmd ());
		}

		if (targetType == 8 || targetType == 9) {
			if (Attacker.GetID_Cmd () == tobject.GetID_Cmd ()) {
				return false;
			}
			return IsLeftCommander (Attacker.GetID_Cmd ()) == IsLeftCommander (tobject.GetID_Cmd ());
		}

		return false;
	}

	/// <summary>
	/// Weather and terrain gate for a skill. ASK_REQ_RAIN 0 blocks the skill while var 23013 is 1,
	/// unless the attacker's 22120 value falls in one of the listed ranges; each range covers the
	/// x1–x9 ids of a block of ten. ASK_REQ_RAIN 2 needs the weather to be nonzero.
	/// </summary>
	private bool IsSkillUsableETC(Commander attCommander, CSBattleObject Attacker, CSBattleObject tobject, long SkillID)
	{
		string skillNameKey = CSVDataParser.Instance.GetCSVData ("Skill_Active", "ASK_NAME", SkillID);
		string skillName = StringManager.Instance.GetStringData (skillNameKey, "STR_STRING_KR");

		long weather;
		GetVarValue (23013, out weather);
		long reqRain = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_REQ_RAIN", SkillID);
		if (reqRain == 0) {
			if (weather == 1) {
				if (attCommander != null) {
					long cmdTypeID = 0;
					attCommander.GetData (22120, out cmdTypeID);
					if ((cmdTypeID >= 1891 && cmdTypeID <= 1899) ||
					    (cmdTypeID >= 1881 && cmdTypeID <= 1889) ||
					    (cmdTypeID >= 3021 && cmdTypeID <= 3029) ||
					    (cmdTypeID >= 3031 && cmdTypeID <= 3039) ||
					    (cmdTypeID >= 1011 && cmdTypeID <= 1019) ||
					    (cmdTypeID >= 701 && cmdTypeID <= 709) ||
					    (cmdTypeID >= 2641 && cmdTypeID <= 2649) ||
					    (cmdTypeID >= 3381 && cmdTypeID <= 3389)) {
						// This early true also skips the terrain check below for those commander
						// types.
						return true;
					}
				}
				return false;
			}
		} else if (reqRain == 2 && weather == 0) {
			return false;
		}

		// The base id in var 23007 gives a BASE_TYPE. Types 1–5 and 10 each choose a requirement
		// column, and a 0 in that column blocks the skill; for example, base type 3 reads
		// ASK_REQ_MOUNT. Other base types put no terrain limit on the skill.
		long baseID;
		GetVarValue (23007, out baseID);
		long baseType = CSVDataParser.Instance.GetCSVIntData ("Base", "BASE_TYPE", baseID);

		string reqColumn = null;
		switch (baseType) {
		case 1:
			reqColumn = "ASK_REQ_LAND";
			break;
		case 2:
			reqColumn = "ASK_REQ_FOREST";
			break;
		case 3:
			reqColumn = "ASK_REQ_MOUNT";
			break;
		case 4:
			reqColumn = "ASK_REQ_SWAMP";
			break;
		case 5:
			reqColumn = "ASK_REQ_RIVER";
			break;
		case 10:
			reqColumn = "ASK_REQ_FORTRESS";
			break;
		}

		if (reqColumn != null && CSVDataParser.Instance.GetCSVIntData ("Skill_Active", reqColumn, SkillID) == 0) {
			if (baseType == 10 && CSUtils.IsDebug ()) {
				Debug.Log (skillName + " ��ä���� ��� ����. ");
			}
			return false;
		}

		return true;
	}

	/// <summary>
	/// Empties the temporary skill list of every battle object except the target, and hides the
	/// target marker on icons of the target's own team.
	/// </summary>
	public void ClearSkillListExcept(long TargetID)
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long cmdID = (long)enumerator.Key;
			if (cmdID != TargetID) {
				CSBattleObject bobject = (CSBattleObject)enumerator.Value;
				bobject.m_TempSkillList.Clear ();
				if (IsLeftCommander (cmdID) == IsLeftCommander (TargetID)) {
					SetTargetIconVisible (bobject.BattleWindow, cmdID, false);
				}
			}
		}
	}

	/// <summary>
	/// Empties one object's temporary skill list and hides its skill UI; an unknown id is ignored.
	/// </summary>
	public void ClearSkillList(long cmd_id)
	{
		CSBattleObject bobject = m_Battledata.GetBattleObject (cmd_id);
		if (bobject != null) {
			bobject.m_TempSkillList.Clear ();
			DeleteSkillList (cmd_id);
		}
	}

	/// <summary>
	/// Empties every temporary skill list and hides all skill UI. The mouse handlers call this
	/// before building a new list, because MakeSkillList only adds to the list.
	/// </summary>
	public void ClearSkillList()
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long cmdID = (long)enumerator.Key;
			CSBattleObject bobject = (CSBattleObject)enumerator.Value;
			bobject.m_TempSkillList.Clear ();
			DeleteSkillList (cmdID);
		}
	}

	/// <summary>
	/// On mobile each side has one shared action window, which is deleted outright. Elsewhere the
	/// action group inside the commander's own icon is hidden.
	/// </summary>
	private void DeleteSkillList(long targetID)
	{
		if (GlobalConfig.Instance.IsMobile ()) {
			if (m_Battledata.IsLeftCommander (targetID)) {
				string leftPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/692_WIN_BattleGroupAct");
				MelbeTra.GUIManager.Instance.DeleteGUIObject (leftPath, 0);
			} else {
				string rightPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/693_WIN_BattleGroupAct");
				MelbeTra.GUIManager.Instance.DeleteGUIObject (rightPath, 0);
			}
			return;
		}

		BitWindow window = GetBattleFieldIcon (targetID);
		if (window != null) {
			if (m_Battledata.IsLeftCommander (targetID)) {
				window.SetVisibleControl<BitGroup> ("692_GRP_BattleGroupAct", false);
			} else {
				window.SetVisibleControl<BitGroup> ("693_GRP_BattleGroupAct", false);
			}
		}
	}

	public void ClearSkillTooltipOnBattleField()
	{
		string tooltipName = "TLT_TBattle_SkillDetail";
		string guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/TooltipUI/" + tooltipName);
		GameObject tooltipObj = MelbeTra.GUIManager.Instance.FindGUIObject (guiPath);
		if (tooltipObj != null) {
			MelbeTra.GUIManager.Instance.DeleteGUIObject (guiPath, 0);
		}
	}

	/// <summary>
	/// Builds the skills the current attacker can use on the hovered target. Only in the BATTLE
	/// state is the target's m_TempSkillList filled; outside it, the list is shown as it already
	/// stands. Both objects must exist for anything to be added.
	/// </summary>
	public void MakeSkillList(long targetID, BitWindow window)
	{
		CSBattleObject attacker = GetBattleObject (CurAttackerID);
		CSBattleObject target = GetBattleObject (targetID);

		if (CSPlayer.Instance.GetCurSpecialState () == LanvoTra.SPECIALSTATE.BATTLE) {
			Commander commander = CSPlayer.Instance.GetCommander (CurAttackerID);
			if (attacker == null || target == null) {
				return;
			}

			long curBack = 0;
			attacker.GetVarValue (23157, out curBack);

			if (commander != null) {
				long level = 0;
				commander.GetData (22105, out level);

				// Slot n reads its skill id from data 22121 + n and unlocks when the level in
				// 22105 reaches GROW_CMD_REQ_LV of growth row 103, 104, 105, 101 or 102 in that
				// order. For example, slot 0 checks row 103.
				long[] growthKeys = { 103, 104, 105, 101, 102 };
				for (int slot = 0; slot < 5; slot++) {
					long skillID = 0;
					commander.GetData (22121 + slot, out skillID);
					long reqLevel = CSVDataParser.Instance.GetCSVIntData ("Growth_Commander", "GROW_CMD_REQ_LV", growthKeys[slot]);
					if (level < reqLevel) {
						continue;
					}

					if (skillID != 0) {
						long targetType = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_TARGET", skillID);
						if (!IsRightTarget (attacker, target, targetType)) {
							continue;
						}

						// A skill is kept only when its ASK_USE_BACT cost does not exceed the
						// attacker's 23157 value. With curBack 4, a cost of 5 is dropped and a
						// cost of 4 stays.
						long useBact = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_USE_BACT", skillID);
						if (useBact > curBack) {
							continue;
						}

						target.m_TempSkillList.Add (skillID);
					}
				}
			}
		}

		if (GlobalConfig.Instance.IsMobile ()) {
			UpdateSmartSkillList (target.m_TempSkillList, targetID, CurAttackerID, window);
		} else {
			UpdateSkillList (target.m_TempSkillList, targetID, CurAttackerID, window);
		}
	}

	/// <summary>
	/// Desktop skill buttons inside the hovered icon. The 693 names apply when the window is the
	/// enemy icon. Hovering the attacker itself fills the four basic action buttons with 1, 2, 971
	/// and 981; any other target hides that group.
	/// </summary>
	private void UpdateSkillList(List<long> skillList, long TargetID, long AttackerID, BitWindow targetWindow)
	{
		if (targetWindow == null) {
			return;
		}

		CSBattleObject attacker = GetBattleObject (AttackerID);
		CSBattleObject target = GetBattleObject (TargetID);

		string actGroupName = "692_GRP_BattleGroupAct";
		string basicActName = "692_GRP_BasicAct";
		string actButtonPrefix = "692_BTN_Act_";
		string skillButtonPrefix = "692_BTN_Skill_";
		if (targetWindow.name == UIPathInfo.Instance.GetGUIPath ("WIN_TBattleGroup_InBattleEnemy")) {
			actGroupName = "693_GRP_BattleGroupAct";
			basicActName = "693_GRP_BasicAct";
			actButtonPrefix = "693_BTN_Act_";
			skillButtonPrefix = "693_BTN_Skill_";
		}

		targetWindow.SetVisibleControl<BitGroup> (actGroupName, true);
		if (AttackerID != TargetID) {
			targetWindow.SetVisibleControl<BitGroup> (basicActName, false);
		} else {
			MelbeTra.GUIManager.Instance.UpdateContentsControl<BitButton> (targetWindow, actButtonPrefix + "1", null, AttackerID, 1);
			MelbeTra.GUIManager.Instance.UpdateContentsControl<BitButton> (targetWindow, actButtonPrefix + "2", null, AttackerID, 2);
			MelbeTra.GUIManager.Instance.UpdateContentsControl<BitButton> (targetWindow, actButtonPrefix + "3", null, AttackerID, 971);
			MelbeTra.GUIManager.Instance.UpdateContentsControl<BitButton> (targetWindow, actButtonPrefix + "4", null, AttackerID, 981);
		}

		for (int i = 0; i < 5; i++) {
			string buttonName = skillButtonPrefix + (i + 1).ToString ();
			BitControl skillButton = targetWindow.GetControlByType<BitButton> (buttonName);
			if (i < skillList.Count) {
				skillButton.Visible = true;
				long skillID = skillList[i];
				long targetType = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_TARGET", skillID);
				MelbeTra.GUIManager.Instance.UpdateContentsControl<BitButton> (targetWindow, buttonName, null, AttackerID, skillID);
				// The first failing check sets the disable reason in VarKeyName. Reason 1 is out
				// of range (checked only for skills not aimed at the own team), reason 2 is
				// weather or terrain, and reason 3 is the troop position. A skill that passes all
				// three stays enabled.
				if (!m_Battledata.IsMyTeamTargetType (targetType) && !IsInSkillRange (attacker, target, skillID, targetType)) {
					skillButton.Enabled = false;
					skillButton.VarKeyName = 1;
				} else {
					Commander commander = CSPlayer.Instance.GetCommander (AttackerID);
					if (!IsSkillUsableETC (commander, attacker, target, skillID)) {
						skillButton.Enabled = false;
						skillButton.VarKeyName = 2;
					} else if (!m_Battledata.IsSkillUsableOnThisTroopPos (skillID)) {
						skillButton.Enabled = false;
						skillButton.VarKeyName = 3;
					} else {
						skillButton.Enabled = true;
					}
				}
			} else {
				skillButton.Visible = false;
			}
		}
	}

	/// <summary>
	/// Mobile version of the skill list. It works in a per-side action window added without an
	/// update instead of the icon window, and enables or disables whole groups, while the disable
	/// reason is still written to each group's button.
	/// </summary>
	private void UpdateSmartSkillList(List<long> skillList, long TargetID, long AttackerID, BitWindow targetWindow)
	{
		CSBattleObject attacker = GetBattleObject (AttackerID);
		CSBattleObject target = GetBattleObject (TargetID);
		BitWindow actWindow = null;

		string actGroupName = "692_GRP_BattleGroupAct";
		string basicActName = "692_GRP_BasicAct";
		string actGroupPrefix = "692_GRP_Act_";
		string skillGroupPrefix = "692_GRP_Skill_";
		string skillButtonPrefix = "692_BTN_Skill_";
		bool isLeft = true;
		if (targetWindow.name == UIPathInfo.Instance.GetGUIPath ("WIN_TBattleGroup_InBattleEnemy")) {
			isLeft = false;
			actGroupName = "693_GRP_BattleGroupAct";
			basicActName = "693_GRP_BasicAct";
			actGroupPrefix = "693_GRP_Act_";
			skillGroupPrefix = "693_GRP_Skill_";
			skillButtonPrefix = "693_BTN_Skill_";
		}

		if (isLeft) {
			string leftPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/692_WIN_BattleGroupAct");
			actWindow = MelbeTra.GUIManager.Instance.AddGUIObjectWithoutUpdate (leftPath);
		} else {
			string rightPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/693_WIN_BattleGroupAct");
			actWindow = MelbeTra.GUIManager.Instance.AddGUIObjectWithoutUpdate (rightPath);
		}

		actWindow.SetVisibleControl<BitGroup> (actGroupName, true);
		if (AttackerID != TargetID) {
			actWindow.SetVisibleControl<BitGroup> (basicActName, false);
		} else {
			MelbeTra.GUIManager.Instance.UpdateContentsGroup (actWindow, actGroupPrefix + "1", AttackerID, 1);
			MelbeTra.GUIManager.Instance.UpdateContentsGroup (actWindow, actGroupPrefix + "2", AttackerID, 2);
			MelbeTra.GUIManager.Instance.UpdateContentsGroup (actWindow, actGroupPrefix + "3", AttackerID, 971);
			MelbeTra.GUIManager.Instance.UpdateContentsGroup (actWindow, actGroupPrefix + "4", AttackerID, 981);
		}

		for (int i = 0; i < 5; i++) {
			string groupName = skillGroupPrefix + (i + 1).ToString ();
			string buttonName = skillButtonPrefix + (i + 1).ToString ();
			BitGroup skillGroup = actWindow.GetControlByType<BitGroup> (groupName);
			BitButton skillButton = actWindow.GetControlByType<BitButton> (buttonName);
			if (i < skillList.Count) {
				skillGroup.Visible = true;
				long skillID = skillList[i];
				long targetType = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_TARGET", skillID);
				MelbeTra.GUIManager.Instance.UpdateContentsGroup (skillGroup, AttackerID, skillID);
				if (!m_Battledata.IsMyTeamTargetType (targetType) && !IsInSkillRange (attacker, target, skillID, targetType)) {
					skillGroup.Enabled = false;
					skillButton.VarKeyName = 1;
				} else {
					Commander commander = CSPlayer.Instance.GetCommander (AttackerID);
					if (!IsSkillUsableETC (commander, attacker, target, skillID)) {
						skillGroup.Enabled = false;
						skillButton.VarKeyName = 2;
					} else if (!m_Battledata.IsSkillUsableOnThisTroopPos (skillID)) {
						skillGroup.Enabled = false;
						skillButton.VarKeyName = 3;
					} else {
						skillGroup.Enabled = true;
					}
				}
			} else {
				skillGroup.Visible = false;
			}
		}
	}

	/// <summary>
	/// Marks every extra battle object a splash skill would also hit. Other objects' skill lists
	/// are cleared first, and the target itself is left to the caller's marker. Types 3, 4, 5, 7
	/// and 9 each pick their own list; any other type marks nothing extra.
	/// </summary>
	public void OnSplashSkill(long AttackerID, long TargetID, long SkillID)
	{
		long targetType = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_TARGET", SkillID);
		CSBattleObject target = GetBattleObject (TargetID);
		if (target == null) {
			return;
		}

		long targetPos;
		target.GetVarValue (23152, out targetPos);
		long maxDist = CSVDataParser.Instance.GetCSVIntData ("Skill_Active", "ASK_MAX_DIST", SkillID);

		CSBattleObject attacker = GetBattleObject (AttackerID);
		if (attacker == null) {
			return;
		}

		long attackerPos;
		attacker.GetVarValue (23152, out attackerPos);
		long attackerColumn = CSBattleMap.GetColumnLineNumber (attackerPos);

		ClearSkillListExcept (TargetID);

		List<long> splashList;
		// Row splash reaches maxDist - (attackerColumn - 1) cells, so maxDist 4 from column 2
		// gives 3. Skills whose tens group (SkillID / 10 × 10, e.g. 573 gives 570) is 570 or 580
		// always use 3.
		if (targetType == 3) {
			long rowRange = maxDist - (attackerColumn - 1);
			long skillGroup = SkillID / 10 * 10;
			if (skillGroup == 570 || skillGroup == 580) {
				splashList = m_Battledata.GetSameRowBOList (targetPos, target.BOType, 3);
			} else {
				splashList = m_Battledata.GetSameRowBOList (targetPos, target.BOType, rowRange);
			}
			AddSkillListOnSplash (splashList, TargetID, SkillID);
		} else if (targetType == 4) {
			splashList = m_Battledata.GetSameColumnBOList (targetPos, target.BOType);
			AddSkillListOnSplash (splashList, TargetID, SkillID);
		} else if (targetType == 5) {
			// Type 5 uses the same reach formula, applied to the other side's objects; type 7
			// takes all player objects and type 9 all of them except the attacker.
			long range = maxDist - (attackerColumn - 1);
			splashList = m_Battledata.GetOtherBOList (range);
			AddSkillListOnSplash (splashList, TargetID, SkillID);
		} else if (targetType == 7) {
			splashList = m_Battledata.GetPlayerBOList ();
			AddSkillListOnSplash (splashList, TargetID, SkillID);
		} else if (targetType == 9) {
			splashList = m_Battledata.GetPlayerBOListExceptCMDID (AttackerID);
			AddSkillListOnSplash (splashList, TargetID, SkillID);
		}
	}

	/// <summary>
	/// A null list does nothing; the primary target is skipped because it already carries its
	/// marker.
	/// </summary>
	private void AddSkillListOnSplash(List<long> splashList, long TargetID, long SkillID)
	{
		if (splashList == null) {
			return;
		}

		for (int i = 0; i < splashList.Count; i++) {
			if (splashList[i] == TargetID) {
				continue;
			}
			SetBattleTargetIcon (splashList[i]);
		}
	}
	#endregion

	#region Battle Field Controller
	
	/// <summary>
	/// Builds one field icon per battle object. Positions above 9 are skipped and get no grid icon.
	/// Each icon is placed from the grid table. Right-side commanders are also written into the
	/// right battle map cell. The state icons, target marker and action group start hidden.
	/// </summary>
	void MakeBattleFieldObject()
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			CSBattleObject bobject = enumerator.Value as CSBattleObject;
			long btl_cmd_id;
			
			bobject.GetVarValue (23153, out btl_cmd_id);
			
			long index;
			bobject.GetVarValue(23152, out index);
			if(index > 9)
				continue;
			
			string prefabpath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd");
			string KeyStr = "692_GRP_BattleGroupInfo";
			string ActStr = "692_GRP_BattleGroupAct";
			if (!IsLeftCommander (btl_cmd_id)) {
				prefabpath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy");
				KeyStr = "693_GRP_BattleGroupInfo";
				ActStr = "693_GRP_BattleGroupAct";
			}
			
			bobject.BattleWindow = MakeBattleIcon (btl_cmd_id, prefabpath, bobject);
			
			float X, Y;
			SGDirection direction = m_Battledata.GetDirection_Commander(btl_cmd_id);
			GetBattleIconLocation((int)index, direction, out X, out Y); 
			if(direction == SGDirection.RIGHT)
			{
				int bxrow, bycolumn;
				CSBattleData.GetMapIndex((int)index, out bxrow, out bycolumn);
				m_Battledata._dic_BattleMap[SGDirection.RIGHT].SetMapInfoRed(bxrow, bycolumn, btl_cmd_id);
			}
			bobject.BattleWindow.Set_Location (X, Y);
			
			MelbeTra.GUIManager.Instance.UpdateContentsGroup(bobject.BattleWindow, KeyStr, 23153, btl_cmd_id);
			
			DeleteBattleStateIcon(bobject.BattleWindow, btl_cmd_id);
			SetTargetIconVisible(bobject.BattleWindow, btl_cmd_id, false) ;
			bobject.BattleWindow.SetVisibleControl<BitGroup>(ActStr, false);
		}
		
		// Both support windows are refreshed after the icons; PreProcessSpriteOnBattleStart builds
		// the supporter data before this call.
		MelbeTra.GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5173_WIN_LeftSupport"), 0, 0);	
		MelbeTra.GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5174_WIN_RightSupport"), 0, 0);
	}

	/// <summary>
	/// Rebuilds the icon of a revived commander. Its buffs are re-applied for its side and the
	/// revival text is shown. The new icon goes to a fixed spot (scaled 307 on the left, 676 on the
	/// right, y 180), not to a grid cell. A fresh turn-info window is also created.
	/// </summary>
	public void MakeRevivalBattleIcon(long cmdID, int oldPosition, int position)
	{
		CSBattleObject bobject = GetBattleObject (cmdID);
		if(bobject == null)
		{
			return;
		}

		long btl_cmd_id;		
		bobject.GetVarValue (23153, out btl_cmd_id);
		SGDirection direction = m_Battledata.GetDirection_Commander (btl_cmd_id);

		if (IsLeftCommander (btl_cmd_id)) {
			m_Battledata.Set_Buff_BattleObject (SGTarget.HIMSELF, btl_cmd_id);
		} else {
			m_Battledata.Set_Buff_BattleObject (SGTarget.ANOTHER_01, btl_cmd_id);
		}
		
		Instance.ShowRevivalEffect (direction);
				
		string prefabpath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd");
		string KeyStr = "692_GRP_BattleGroupInfo";
		string ActStr = "692_GRP_BattleGroupAct";
		if (direction == SGDirection.RIGHT) {
			prefabpath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy");
			KeyStr = "693_GRP_BattleGroupInfo";
			ActStr = "693_GRP_BattleGroupAct";
		}
		
		bobject.BattleWindow = MakeBattleIcon (btl_cmd_id, prefabpath, bobject);
		

		float X = direction == SGDirection.LEFT ? MainScreenController.GetXLength(307f) : MainScreenController.GetXLength(676f);
		float Y = MainScreenController.GetYLength(180f);
		bobject.BattleWindow.Set_Location (X, Y);
		
		MelbeTra.GUIManager.Instance.UpdateContentsGroup(bobject.BattleWindow, KeyStr, 23153, btl_cmd_id);

		DeleteBattleStateIcon(bobject.BattleWindow, btl_cmd_id);
		
		// The guard value from commander data 22141 is clamped to at least 0 before it animates,
		// and the armor state from 23155 is shown. All of this is skipped when no Commander record
		// exists.
		long cur_grd_val = 0;
		Commander fin_cmd_info = CSPlayer.Instance.GetCommander(btl_cmd_id);
		if(fin_cmd_info != null)
		{
			cur_grd_val = fin_cmd_info.GetVarValue(22141);
			if (cur_grd_val < 0) {
				cur_grd_val = 0;
					}

			long id_cmd_armor;
			bobject.GetVarValue(23155, out id_cmd_armor);
			SetStateLabelVisible(bobject.BattleWindow, btl_cmd_id, id_cmd_armor, true);
			bobject.UpdateCurGrdVal(0f, 1f, (int)cur_grd_val);
		}
		
		bobject.BattleWindow.SetVisibleControl<BitGroup>(ActStr, false);
		
		MakeTurnInfoOfBattleObject_Sub(btl_cmd_id, bobject);
	}

	/// <summary>
	/// Brings a supporter into the fight. It is removed from its side's supporter view at
	/// oldPosition, the support table is redrawn, and its icon is built at a fixed spot (scaled 407
	/// left, 576 right, y 180).
	/// </summary>
	public void SetSupporterIntrudeinbattle(long cmdID, int oldPosition, int position) 
	{
		CSBattleObject bobject = GetBattleObject (cmdID);
		if(bobject == null)
		{
			return;
		}
		
		long btl_cmd_id;		
		bobject.GetVarValue (23153, out btl_cmd_id);
		SGDirection direction = m_Battledata.GetDirection_Commander (btl_cmd_id);
		
		Instance.ShowJoinSupportorEffect (direction);

		string prefabpath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd");
		string KeyStr = "692_GRP_BattleGroupInfo";
		string ActStr = "692_GRP_BattleGroupAct";
		if (direction == SGDirection.RIGHT) {
			prefabpath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy");
			KeyStr = "693_GRP_BattleGroupInfo";
			ActStr = "693_GRP_BattleGroupAct";
		}
		
		m_Battledata.Get_Supportor (direction).RemoveViewSupportorCMD(cmdID, oldPosition);
		Update_BattleUI_TXT_Support (direction);

		bobject.BattleWindow = MakeBattleIcon (btl_cmd_id, prefabpath, bobject);
		
		
		float X = direction == SGDirection.LEFT ? MainScreenController.GetXLength(407f) : MainScreenController.GetXLength(576f);
		float Y = MainScreenController.GetYLength(180f);
		bobject.BattleWindow.Set_Location (X, Y);
		
		MelbeTra.GUIManager.Instance.UpdateContentsGroup(bobject.BattleWindow, KeyStr, 23153, btl_cmd_id);
		
		DeleteBattleStateIcon(bobject.BattleWindow, btl_cmd_id);
		SetTargetIconVisible(bobject.BattleWindow, btl_cmd_id, false) ;
		
		bobject.BattleWindow.SetVisibleControl<BitGroup>(ActStr, false);
	}

	/// <summary>
	/// Refills the support table from the side's supporter view list; an id of 0 marks an empty
	/// slot with skill set to false. Slot i gets index 10 + i, and on the right side 10 and 12
	/// swap, as do 13 and 15. For example, i = 0 on the right gives 12 and i = 3 gives 15.
	/// </summary>
	public void Update_BattleUI_TXT_Support(BitTextureTable table, SGDirection direction)
	{
		List<long> list = m_Battledata.Get_Supportor(direction).GetViewSupportorList (direction);

		if (list != null) {
						table.InitDataWithoutDelete ();
						table.IntKeyVarName = (int)direction;
			for(int i = 0; i < list.Count; i++)
			{
				long cmdID = list[i];
				bool skill = true;
				if(cmdID == 0)
				{
					skill = false;
				}
				long index = i+10;

				if(direction == SGDirection.RIGHT)
				{
					if(index == 10)
					{
						index = 12;
					}
					else if(index == 12)
					{
						index = 10;
					}
					else if(index == 13)
					{
						index = 15;
					}
					else if(index == 15)
					{
						index = 13;
					}
				}
				table.AddData(i, null, cmdID, index, 0, 0, SortingDataType.SDT_Normal, skill);
			}
			
			table.ReMakeTable ();
		}
	}
	
	/// <summary>
	/// Finds the side's support window and table and does nothing when either is missing.
	/// </summary>
	public void Update_BattleUI_TXT_Support(SGDirection direction)
	{
		string guiPath = null;	
		string keyName = null;

		if (direction == SGDirection.LEFT) {
			guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5173_WIN_LeftSupport");
			keyName = "5173_TXT_Support";
		} else {
			guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/5174_WIN_RightSupport");
			keyName = "5174_TXT_Support";
		}

		BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow (guiPath);

		if(window != null)
		{
			BitTextureTable table = window.GetControlByType<BitTextureTable> (keyName);
			if(table != null)
			{
				Update_BattleUI_TXT_Support(table, direction);
			}
		}
	}

	/// <summary>
	/// Shows or hides one state group on an icon, using the 692 names for left-team commanders and
	/// 693 for the other team. State types 3–6 map to shield, spear, tactic and ruse groups with a
	/// value box; 10 maps to the casting group without one. Hiding an armor group also writes 0
	/// into its value box.
	/// </summary>
	public void SetStateLabelVisible(BitWindow window, long cmd_id, long stateType, bool flag)
	{
		if(window == null)
		{
			return;
		}

		bool isLeft = false;
		if (Instance.IsLeftCommander (cmd_id)) {
			isLeft = true;
		}
		string groupName = string.Empty;
		string valueKey = string.Empty;

		int index = isLeft == true ? 692: 693;

		if(stateType == 3)
		{
			groupName = string.Format("{0}_GRP_BattleStat_ShieldDefense", index);
			valueKey = string.Format("{0}_NBOX_ShieldVal", index);
		}
		else if(stateType == 4)
		{
			groupName = string.Format("{0}_GRP_BattleStat_SpearDefense", index);
			valueKey = string.Format("{0}_NBOX_SpearVal", index);
		}
		else if(stateType == 5)
		{
			groupName = string.Format("{0}_GRP_BattleStat_TacticDefense", index);
			valueKey = string.Format("{0}_NBOX_TacticVal", index);
		}
		else if(stateType == 6)
		{
			groupName = string.Format("{0}_GRP_BattleStat_RuseDefense", index);
			valueKey = string.Format("{0}_NBOX_RuseVal", index);
		}
		else if(stateType == STATE_CASTING_NUMBER)
		{
			groupName = string.Format("{0}_GRP_BattleStat_Casting", index);
		}

		BitGroup group = window.GetControlByType<BitGroup> (groupName);
		if (group != null) {
			if (!flag) {
				BitLabel label = window.GetControlByType<BitLabel> (valueKey);
				if(label != null)
				{
					long value = 0;
					label.SetText(value.ToString ());
				}
			}
			group.Visible = flag;
			// Showing the casting group also fills it with key 1300 for this commander, and the
			// skill-book label is always set to the opposite of the casting group.
			if(flag && stateType == STATE_CASTING_NUMBER)
			{
				MelbeTra.GUIManager.Instance.UpdateContentsGroup (window, groupName, 1300, cmd_id);
			}
			if(stateType == STATE_CASTING_NUMBER)
			{
				groupName = string.Format("{0}_LBL_BattleStatSkillBook", index);
				window.SetHidableControl<BitLabel>(groupName, !flag);
			}
		}
	}

	/// <summary>
	/// Toggles the mobile selection label, using 692 for left-team commanders and 693 otherwise.
	/// </summary>
	public void SetTargetIconVisibleOnSmartPhone(BitWindow window, long cmd_id, bool flag)
	{
		if(window == null)
		{
			return;
		}
		
		bool isLeft = false;
		if (Instance.IsLeftCommander (cmd_id)) {
			isLeft = true;
		}
		
		string targetKey = "692_LBL_BattleSelect"; 
		
		if (!isLeft) {
			targetKey = "693_LBL_BattleSelect";
		}
		
		BitLabel controlGo = window.GetControlByType<BitLabel> (targetKey);
		if (controlGo != null) {
			controlGo.Visible = flag;
		}
	}
	
	/// <summary>
	/// On mobile the selection label is toggled as well; on every platform the target label is then
	/// set.
	/// </summary>
	public void SetTargetIconVisible(BitWindow window, long cmd_id, bool flag)
	{
		if(window == null)
		{
			return;
		}

		if (GlobalConfig.Instance.IsMobile ()) {
			SetTargetIconVisibleOnSmartPhone(window, cmd_id, flag);
		}

		bool isLeft = false;
		if (Instance.IsLeftCommander (cmd_id)) {
			isLeft = true;
		}

		string targetKey = "692_LBL_BattleTarget"; 

		if (!isLeft) {
			targetKey = "693_LBL_BattleTarget";
		}
	
		BitLabel controlGo = window.GetControlByType<BitLabel> (targetKey);
		if (controlGo != null) {
			controlGo.Visible = flag;
		}
	}

	/// <summary>
	/// Loads the prefab under "Prefabs/", registers an instance under the path with the commander
	/// id appended, and stores the id in Param. Returns null with a debug log when the prefab is
	/// missing.
	/// </summary>
	BitWindow MakeBattleTurnInfoIcon(long bl_cmd_id, string prefabpath, CSBattleObject bobject)
	{
		GameObject tooltipObj = ResourceMgr.Instance.Load ("Prefabs/" + prefabpath, typeof(GameObject)) as GameObject;
		if (tooltipObj == null) {
			if (CSUtils.IsDebug()) {
				Debug.Log("AllocPrefab is null ");
			}
			return null;
		}

		GameObject IconGO = GameObject.Instantiate (tooltipObj) as GameObject;
		string key = prefabpath + bl_cmd_id.ToString();
		BitWindow window = MelbeTra.GUIManager.Instance.AddGUIObject (key, IconGO, 0, 0);
			
		window.Param.Set(bl_cmd_id);
		
		return window;
	}

	/// <summary>
	/// Same as the turn-info loader, but registered without an update. The path-plus-id key matches
	/// GetBattleFieldIcon and DeleteBattleObjectIcon.
	/// </summary>
	BitWindow MakeBattleIcon(long bl_cmd_id, string prefabpath, CSBattleObject bobject)
	{
		GameObject tooltipObj = ResourceMgr.Instance.Load ("Prefabs/" + prefabpath, typeof(GameObject)) as GameObject;
		if (tooltipObj == null) {
			if (CSUtils.IsDebug()) {
				Debug.Log("AllocPrefab is null ");
			}
			return null;
		}
		
		GameObject IconGO = GameObject.Instantiate (tooltipObj) as GameObject;
		string key = prefabpath + bl_cmd_id.ToString();
		BitWindow window = MelbeTra.GUIManager.Instance.AddGUIObjectWithoutUpdate (key, IconGO);
		
		window.Param.Set(bl_cmd_id);
		
		return window;
	}

	/// <summary>
	/// Battle start runs in order: turn-info windows, supporter data, field icons (these also
	/// refresh the support windows, so the data must exist first), skill-book expiry notices,
	/// sprites, background, then the view's start.
	/// </summary>
	public void PreProcessSpriteOnBattleStart()
	{
		MakeTurnInfoOfBattleObject ();
		m_Battledata.MakeSupportorData ();
		MakeBattleFieldObject ();
		CheckSP2_LeftDays ();
		AllLoadBattleSprites ();	
		MakeBattleBackGround (true);
		BattleViewForDesign.Instance.OnBattleStart ();
	}

	private void MakeTurnInfoOfBattleObject()
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long btl_cmd_id;
			CSBattleObject bobject = (CSBattleObject)enumerator.Value;
			bobject.GetVarValue (23153, out btl_cmd_id);
			MakeTurnInfoOfBattleObject_Sub (btl_cmd_id, bobject);
		}
	}

	/// <summary>
	/// The player's own commanders get the Cmd turn-info prefab and the others the Enemy one. The
	/// window is renamed to its base name plus the id and keyed to var 22102 with that id.
	/// </summary>
	public void MakeTurnInfoOfBattleObject_Sub(long btl_cmd_id, CSBattleObject battleObject)
	{
		string windowName = null;
		string prefabpath;
		if (IsMyCMD (btl_cmd_id)) {
			prefabpath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoCmd");
			windowName = "WIN_TBattleTurnInfoCmd";
		} else {
			prefabpath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoEnemy");
			windowName = "WIN_TBattleTurnInfoEnemy";
		}

		BitWindow window = MakeBattleTurnInfoIcon (btl_cmd_id, prefabpath, battleObject);
		window.name = windowName + btl_cmd_id.ToString ();
		window.VarKeyName = 22102;
		window.VarkeyValue = btl_cmd_id;
	}

	/// <summary>
	/// For each of the player's own commanders in the battle, a notice with the id and remaining
	/// days goes out when GetTimeLeftOfSP2 is true and 5 or fewer days remain.
	/// </summary>
	private void CheckSP2_LeftDays()
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			CSBattleObject bobject = (CSBattleObject)enumerator.Value;
			long cmdID;
			bobject.GetVarValue (23153, out cmdID);
			if (CSPlayer.Instance.IsMyCommander (cmdID)) {
				Commander commander = CSPlayer.Instance.GetCommander (cmdID);
				if (commander != null) {
					int leftDays = commander.GetDaysOfSP2 ();
					if (commander.GetTimeLeftOfSP2 () && leftDays <= 5) {
						if (CSUtils.IsDebug ()) {
							Debug.Log ("장수 비급 남은 기간 장수:" + MelbeTra.GUIManager.Instance.GetCommanderName (commander.GetOriginCMDID ()) + " 남은일 :" + leftDays);
						}
						MsgSystem.Instance.OnMsg ("USERLOG_CMD_SP2_LEFTDAYS", new object[] { cmdID, leftDays });
					}
				}
			}
		}
	}

	/// <summary>
	/// The entrust toggle turns on for any positive value; nothing happens when the turn-info
	/// window is not open.
	/// </summary>
	public void UpdateEntrustUI(long fin_pc_option_entrust)
	{
		string guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfo");
		BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow (guiPath);
		if (window == null) {
			return;
		}

		bool isEntrust = fin_pc_option_entrust > 0;
		window.SetToggleValue ("WIN_TGL_Entrust", isEntrust);
	}

	/// <summary>
	/// Hides a commander's turn-info row without deleting it; a missing window only logs in debug
	/// builds.
	/// </summary>
	private void SleepBattleTurnCmdName(long btl_cmd_id)
	{
		string guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoCmd" + btl_cmd_id.ToString ());
		if (!IsMyCMD (btl_cmd_id)) {
			guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoEnemy" + btl_cmd_id.ToString ());
		}

		GameObject guiObj = MelbeTra.GUIManager.Instance.FindGUIObject (guiPath);
		if (guiObj == null) {
			if (CSUtils.IsDebug ()) {
				Debug.Log ("CriticalError UpdateBattleTurnCmdName  " + guiPath);
			}
			return;
		}

		BitWindow window = MelbeTra.GUIManager.Instance.GetWindow (guiObj);
		if (window != null) {
			window.Visible = false;
		}
	}

	/// <summary>
	/// Draws one row of the turn order. An id of 0 returns at once, so MakeActionListUI2's padding
	/// calls change nothing. Row y is 472 + 34 × index on desktop and 460 + 32 × index on mobile,
	/// so index 2 on desktop gives 540. x is a fixed 512 or 516.
	/// </summary>
	private void UpdateBattleTurnCmdName(int index, long cmd_id)
	{
		if (cmd_id == 0) {
			return;
		}

		bool isLeft = false;
		if (IsLeftCommander (cmd_id)) {
			isLeft = true;
		}

		string guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoCmd" + cmd_id.ToString ());
		if (!IsMyCMD (cmd_id)) {
			guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoEnemy" + cmd_id.ToString ());
		}

		string labelName = "Name_Label_1";
		string gaugeName = "Name_GAU_1";
		BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow (guiPath);
		if (window == null) {
			if (CSUtils.IsDebug ()) {
				Debug.Log ("CriticalError UpdateBattleTurnCmdName  " + guiPath);
			}
			return;
		}

		BitLabel nameLabel = window.GetControlByType<BitLabel> (labelName);
		BitGauge turnGauge = window.GetControlByType<BitGauge> (gaugeName);
		window.Visible = true;

		int posY = GetBattleTunrInfoIconYLocation (index);
		int posX = GetBattleTunrInfoIconXLocation (isLeft);
		if (GlobalConfig.Instance.IsMobile ()) {
			posY = GetBattleTunrInfoIconYLocationForSmartPhone (index);
			posX = GetBattleTunrInfoIconXLocationForSmartPhone (isLeft);
		}

		// The previous head of the action list is first moved to y 800 and slides in after 0.2 s;
		// other rows slide straight from where they are.
		float delay = 0f;
		if (LastTopCMDID == cmd_id) {
			window.ForceSetYPosition (800f);
			delay = 0.2f;
		}
		UIController.MoveTo (window, BattleIconMovingTime, delay, MainScreenController.GetXLength (posX), MainScreenController.GetYLength (posY), UIController.EasingType.easeOutCubic);

		// The gauge runs from 0 to 1000 and animates over 0.8 s from the 33156 value to the 23156
		// value. When the old value is larger, it starts from 0 instead: old 900 and new 100
		// animate from 0 to 100.
		CSBattleObject bobject = GetBattleObject (cmd_id);
		if (bobject != null) {
			turnGauge.Max_Value = 1000f;
			turnGauge.Min_Value = 0f;
			long turnValue;
			bobject.GetVarValue (23156, out turnValue);
			long oldTurnValue;
			bobject.GetVarValue (33156, out oldTurnValue);
			if (oldTurnValue > turnValue) {
				oldTurnValue = 0;
			}
			turnGauge.CurrentValue = oldTurnValue;
			turnGauge.UpdateCurValueWithAni (0f, 0.8f, turnValue);
		}

		// Outside PVP, enemy names come from GetConvertCMDName with its duplicate suffixes;
		// otherwise the name is the Commander table's CMD_STRING looked up in the string table.
		if (!IsPVP () && !IsMyCMD (cmd_id)) {
			nameLabel.Text = GetConvertCMDName (cmd_id);
		} else {
			string nameKey = CSVDataParser.Instance.GetCSVData ("Commander", "CMD_STRING", cmd_id);
			if (nameKey != null) {
				nameLabel.Text = StringManager.Instance.GetStringData (nameKey, "STR_STRING_KR");
			}
		}

		if (IsMyCMD (cmd_id)) {
			turnGauge.TextLabel.Style.normal.textColor = window.Style.active.textColor;
			nameLabel.Style.normal.textColor = window.Style.active.textColor;
		} else {
			turnGauge.TextLabel.Style.normal.textColor = window.Style.focused.textColor;
			nameLabel.Style.normal.textColor = window.Style.focused.textColor;
		}
	}

	/// <summary>
	/// Negative counts show as 0, and the give-up button is hidden in PVP.
	/// </summary>
	private void UpdateBattleNumber(long FIN_BTL_CUR_LEN)
	{
		string guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/5487_WIN_BattleNumber");
		BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow (guiPath);
		if (window != null) {
			BitLabel numberLabel = window.GetControlByType<BitLabel> ("5487_LBL_Number");
			if (FIN_BTL_CUR_LEN < 0) {
				FIN_BTL_CUR_LEN = 0;
			}
			numberLabel.Text = StringManager.Instance.GetString_KR (3900565) + " " + FIN_BTL_CUR_LEN.ToString ();

			BitButton giveUpButton = window.GetControlByType<BitButton> ("5487_BTN_GiveUp");
			if (giveUpButton != null && Instance.IsPVP ()) {
				giveUpButton.Visible = false;
			}
		}
	}

	/// <summary>
	/// Rebuilds the turn-order column. The number of rows is the smallest of BattleTurnInfoCMDSize,
	/// var 23010, the positive 23157 total and the action list length. For example, sizes 6, 10, 4
	/// and 5 give 4 rows.
	/// </summary>
	public void MakeActionListUI2()
	{
		long curLen = 0;
		GetVarValue (23010, out curLen);
		UpdateBattleNumber (curLen);

		long totalCurBack = GetTotalCurBackOfCMDs ();
		int index = 0;
		for (; index < CSPlayer.Instance.BattleTurnInfoCMDSize && index < curLen && index < totalCurBack; index++) {
			if (index >= m_Battledata.m_ActionList.Count) {
				break;
			}
			UpdateBattleTurnCmdName (index, m_Battledata.m_ActionList[index]);
		}

		for (int i = index; i < CSPlayer.Instance.BattleTurnInfoCMDSize; i++) {
			UpdateBattleTurnCmdName (i, 0);
		}

		// LastTopCMDID is updated only after the rows are drawn, so the drop-in above compares
		// each row with the previous head.
		if (m_Battledata.m_ActionList.Count > 0) {
			LastTopCMDID = m_Battledata.m_ActionList[0];
		}

		// Commanders missing from the action list have their rows hidden.
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			CSBattleObject bobject = (CSBattleObject)enumerator.Value;
			long btl_cmd_id;
			bobject.GetVarValue (23153, out btl_cmd_id);
			if (!m_Battledata.m_ActionList.Contains (btl_cmd_id)) {
				SleepBattleTurnCmdName (btl_cmd_id);
			}
		}
	}

	/// <summary>
	/// Sets the state icons of one commander after cancelling any queued delete of them. Casting
	/// shows only the casting group and leaves the armor groups untouched. Any other type hides
	/// casting, shows armor 3–6 with a fresh guard value, and hides the other armor types. A type
	/// outside 3–6 leaves every armor group hidden.
	/// </summary>
	public void SetBattleStateIcon(BitWindow window, long cmd_id, long type)
	{
		CSPlayer.Instance.m_CMDQueue.DeleteCommandS (CMDQUEUE.CMDID_TYPE.CMDID_DELETE_BATTLE_STATEICON, cmd_id);
		if (type == STATE_CASTING_NUMBER) {
			SetStateLabelVisible (window, cmd_id, STATE_CASTING_NUMBER, true);
			return;
		}

		SetStateLabelVisible (window, cmd_id, STATE_CASTING_NUMBER, false);
		if (type >= 3 && type <= 6) {
			SetStateLabelVisible (window, cmd_id, type, true);
			UpdateCurGrdVal (cmd_id, 0f);
		}

		for (long armorType = 3; armorType <= 6; armorType++) {
			if (type != armorType) {
				SetStateLabelVisible (window, cmd_id, armorType, false);
			}
		}
	}

	/// <summary>
	/// Reads the guard value from commander data 22141, clamps it to at least 0 and animates the
	/// icon over 1.25 s; objects with no Commander record are left unchanged.
	/// </summary>
	public void UpdateCurGrdVal(long cmd_id, float delayTime)
	{
		CSBattleObject bobject = GetBattleObject (cmd_id);
		if (bobject != null) {
			long cur_grd_val = 0;
			Commander commander = CSPlayer.Instance.GetCommander (cmd_id);
			if (commander != null) {
				cur_grd_val = commander.GetVarValue (22141);
				if (cur_grd_val < 0) {
					cur_grd_val = 0;
				}
				bobject.UpdateCurGrdVal (delayTime, 1.25f, (int)cur_grd_val);
			}
		} else if (CSUtils.IsDebug ()) {
			Debug.Log (" BattleObject  못 찾음 " + cmd_id.ToString ());
		}
	}

	public void DeleteBattleStateIcon(long cmd_id)
	{
		CSBattleObject bobject = GetBattleObject (cmd_id);
		if (bobject != null) {
			DeleteBattleStateIcon (bobject.BattleWindow, cmd_id);
		}
	}

	/// <summary>
	/// Hides the four armor groups and the casting group; a null window only logs in debug builds.
	/// </summary>
	public void DeleteBattleStateIcon(BitWindow window, long cmd_id)
	{
		if (window == null) {
			if (CSUtils.IsDebug ()) {
				Debug.Log ("IconGO == null");
			}
			return;
		}

		for (long armorType = 3; armorType <= 6; armorType++) {
			SetStateLabelVisible (window, cmd_id, armorType, false);
		}
		SetStateLabelVisible (window, cmd_id, STATE_CASTING_NUMBER, false);
	}

	public void SetBattleTargetIcon(long cmd_id)
	{
		BitWindow window = GetBattleFieldIcon (cmd_id);
		if (window != null) {
			SetTargetIconVisible (window, cmd_id, true);
		}
	}

	public void DeleteAllBattleTargetIcon()
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			DeleteBattleTargetIcon ((long)enumerator.Key);
		}
	}

	public void DeleteBattleTargetIcon(long cmd_id)
	{
		BitWindow window = GetBattleFieldIcon (cmd_id);
		if (window != null) {
			SetTargetIconVisible (window, cmd_id, false);
		}
	}

	/// <summary>
	/// Rebuilds the key that MakeBattleIcon used (prefab path plus id), choosing the prefab by the
	/// commander's team.
	/// </summary>
	private BitWindow GetBattleFieldIcon(long btl_cmd_id)
	{
		string guiPath;
		if (IsLeftCommander (btl_cmd_id)) {
			guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd") + btl_cmd_id.ToString ();
		} else {
			guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy") + btl_cmd_id.ToString ();
		}
		return MelbeTra.GUIManager.Instance.FindGUIWindow (guiPath);
	}

	/// <summary>
	/// Gives every icon its team's normal background, so DrawTopObject can then highlight only the
	/// acting commander.
	/// </summary>
	private void SetAllBGNormal()
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long cmdID = (long)enumerator.Key;
			if (IsLeftCommander (cmdID)) {
				ChangeBattleIconBG (cmdID, InBattleUIBG.NORMAL_LEFT);
			} else {
				ChangeBattleIconBG (cmdID, InBattleUIBG.NORMAL_RIGHT);
			}
		}
	}

	/// <summary>
	/// Compares texture names to skip redundant assignments, then writes the same texture to every
	/// style state.
	/// </summary>
	private void Change_GRP_BattleGroupInfoBG(BitGroup group, Texture2D texture)
	{
		if (group != null && texture != null && group.Style.normal.background.name != texture.name) {
			group.Style.normal.background = texture;
			group.Style.hover.background = texture;
			group.Style.active.background = texture;
			group.Style.focused.background = texture;
			group.Style.onNormal.background = texture;
		}
	}

	/// <summary>
	/// The group name follows the requested background's side, not the commander's team.
	/// </summary>
	public void ChangeBattleIconBG(long btl_cmd_id, InBattleUIBG inBattleUIBG)
	{
		BitWindow window = GetBattleFieldIcon (btl_cmd_id);
		if (window == null) {
			return;
		}

		string groupName = "692_GRP_BattleGroupInfo";
		if (inBattleUIBG == InBattleUIBG.NORMAL_RIGHT || inBattleUIBG == InBattleUIBG.ACTIVE_RIGHT) {
			groupName = "693_GRP_BattleGroupInfo";
		}

		BitGroup group = window.GetControlByType<BitGroup> (groupName);
		if (group == null) {
			return;
		}

		if (inBattleUIBG == InBattleUIBG.NORMAL_LEFT) {
			Change_GRP_BattleGroupInfoBG (group, Cmd_Icon_Img);
		} else if (inBattleUIBG == InBattleUIBG.NORMAL_RIGHT) {
			Change_GRP_BattleGroupInfoBG (group, Enemy_Icon_Img);
		} else if (inBattleUIBG == InBattleUIBG.ACTIVE_LEFT) {
			Change_GRP_BattleGroupInfoBG (group, Active_Icon_Img);
		} else if (inBattleUIBG == InBattleUIBG.ACTIVE_RIGHT) {
			Change_GRP_BattleGroupInfoBG (group, Target_Icon_Img);
		}
	}

	/// <summary>
	/// Returns the first commander in table order whose side and grid position both match, or 0
	/// when none does; positions above 9 are skipped.
	/// </summary>
	public long GetCmdIDByIndex(SGDirection direction, long index)
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			CSBattleObject bobject = (CSBattleObject)enumerator.Value;
			long btl_cmd_id;
			bobject.GetVarValue (23153, out btl_cmd_id);
			long position;
			bobject.GetVarValue (23152, out position);
			if (position > 9) {
				continue;
			}
			if (m_Battledata.GetDirection_Commander (btl_cmd_id) == direction && position == index) {
				return btl_cmd_id;
			}
		}
		return 0;
	}

	/// <summary>
	/// Hover handler for left icons. It does nothing when var 23003 is 2, or unless it is the
	/// player's attack turn with mouse detection on and no sprite acting. Skill lists and markers
	/// are cleared before the hovered commander is shown and its skill list is built.
	/// </summary>
	public void MouseOnLeftIcon(BitWindow window)
	{
		long battleID = 0;
		Instance.GetVarValue (23003, out battleID);
		if (battleID == 2) {
			return;
		}

		if (!ForceOffDetectMouseOnBattle && PlayerAttackTurn && !IsSpriteActing) {
			ClearSkillList ();
			DeleteAllBattleTargetIcon ();

			long cmdID;
			window.Param.GetValue (out cmdID);
			// When the player is on the left, hovering the attacker brings it back from the right
			// if it was shown there; otherwise the right side is emptied and its buffs hidden.
			// Hovering a teammate shows it on the right as RightMyTeam. When the player is on the
			// right, left icons are opponents shown on the left.
			if (m_Battledata.DirectionOnBattle == SGDirection.LEFT) {
				if (CurAttackerID == cmdID) {
					if (RightCommanderID == cmdID) {
						ResetRightCommanderSprite (RightCommanderID);
						MakeSprites (cmdID, 0f, EnterBattleObjectType.Side, PositionType.Left);
					} else {
						ShowBufDisposition (SGDirection.RIGHT, CurAttackerID);
						SetActiveAllBuffInfoUI (SGDirection.RIGHT, false);
						ResetRightCommanderSprite (RightCommanderID);
					}
				} else {
					MyTeamCmdIDByMouserOver = cmdID;
					if (RightCommanderID != cmdID) {
						ResetRightCommanderSprite (RightCommanderID);
						MakeSprites (cmdID, 0f, EnterBattleObjectType.Side, PositionType.RightMyTeam);
					}
				}
			} else {
				ResetLeftCommanderSprite (LeftCommanderID);
				MakeSprites (cmdID, 0f, EnterBattleObjectType.Side, PositionType.Left);
			}

			CurEnemyID = cmdID;
			MakeSkillList (cmdID, window);
			SetBattleTargetIcon (cmdID);
		}
	}

	/// <summary>
	/// Mirror of MouseOnLeftIcon for right icons, without the var 23003 check; afterwards the
	/// tutorial battle matching CONST_TUTORIAL_TROOPSID_01 opens its click tutorial.
	/// </summary>
	public void MouseOnRightIcon(BitWindow window)
	{
		if (!ForceOffDetectMouseOnBattle && PlayerAttackTurn && !IsSpriteActing) {
			ClearSkillList ();
			DeleteAllBattleTargetIcon ();

			long cmdID;
			window.Param.GetValue (out cmdID);
			if (m_Battledata.DirectionOnBattle == SGDirection.RIGHT) {
				if (CurAttackerID == cmdID) {
					if (CSUtils.IsDebug ()) {
						Debug.Log ("내가 공격자이고 내 아이콘에 마우스 온 했음. 왼쪽 장수 초기화:" + LeftCommanderID + " 내 아이디:" + CurAttackerID);
					}
					// When the player is on the right, hovering the attacker moves it back to the
					// right if it was shown on the left, or empties the left side. A hovered
					// teammate is shown on the left as LeftOtherTeam.
					if (LeftCommanderID == cmdID) {
						ResetLeftCommanderSprite (LeftCommanderID);
						MakeSprites (cmdID, 0f, EnterBattleObjectType.Side, PositionType.Right);
					} else {
						SetActiveAllBuffInfoUI (SGDirection.LEFT, false);
						ResetLeftCommanderSprite (LeftCommanderID);
					}
				} else {
					if (CSUtils.IsDebug ()) {
						Debug.LogError ("내가 공격자이고 내 장수 아이콘에 마우스 온 했음. " + cmdID);
					}
					if (LeftCommanderID != cmdID) {
						ShowBufDisposition (SGDirection.RIGHT, CurAttackerID);
						ResetLeftCommanderSprite (LeftCommanderID);
						MakeSprites (cmdID, 0f, EnterBattleObjectType.Side, PositionType.LeftOtherTeam);
					}
				}
			} else {
				ResetRightCommanderSprite (RightCommanderID);
				MakeSprites (cmdID, 0f, EnterBattleObjectType.Side, PositionType.Right);
			}

			CurEnemyID = cmdID;
			MakeSkillList (cmdID, window);
			SetBattleTargetIcon (cmdID);

			long battleID = 0;
			Instance.GetVarValue (23003, out battleID);
			if (battleID == GlobalVar.CONST_TUTORIAL_TROOPSID_01) {
				MelbeTra.GUIManager.Instance.OpenMouseClickTutorial ();
			}
		}
	}

	/// <summary>
	/// Refreshes the contents of the commander's field icon with the skill id.
	/// </summary>
	public void UpdateBattleIconUI(long btl_cmd_id, long skillID)
	{
		string guiPath = string.Empty;
		if (IsLeftCommander (btl_cmd_id)) {
			guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd") + btl_cmd_id.ToString ();
		} else {
			guiPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy") + btl_cmd_id.ToString ();
		}
		MelbeTra.GUIManager.Instance.UpdateContents (guiPath, skillID, btl_cmd_id);
	}
	#endregion
	
	/// <summary>
	/// In the BATTLE state the background comes from the Base table's BASE_BG for base var 23007,
	/// with 0 treated as base 1. The prefab is instantiated only while BackgroundGO is null, so
	/// later calls reuse it. Each call points the background camera at its "BG Camera" child.
	/// </summary>
	public void MakeBattleBackGround(bool IsDay)
	{		
		string BGref = string.Empty;
		if(CSPlayer.Instance.GetCurSpecialState() == LanvoTra.SPECIALSTATE.BATTLE)
		{
			long base_type;
			GetVarValue( 23007, out base_type ); 
			if(base_type == 0)
			{
				base_type = 1;
			}

			BGref = CSVDataParser.Instance.GetCSVData("Base", "BASE_BG", base_type) ;	
		}

		if (BackgroundGO == null) {
			GameObject BGPrefab =	(GameObject)ResourceMgr.Instance.Load ("Mesh/" + BGref, typeof(GameObject));
			
			if(BGPrefab == null)
			{
				if (CSUtils.IsDebug ()) {
					Debug.Log ("전투 장 찾음. " + BGref);			
				}
			}
			else
			{
				BackgroundGO = GameObject.Instantiate (BGPrefab) as GameObject;
			}
		}
		
		CSCameraManager.Instance.SetBGCameraObject (BackgroundGO.transform.Find ("BG Camera").gameObject);
	}

		public GameObject BackgroundGO { get; private set;}

		/// <summary>
		/// Unity's overloaded null check treats the destroyed object as null once destruction
		/// completes, so the next MakeBattleBackGround builds a fresh one.
		/// </summary>
		public void DeleteBackGround()
		{
			if (BackgroundGO != null) {
				CSCameraManager.Instance.SetBGCameraObject(null);
				Destroy(BackgroundGO);
			}
		}
		
		/// <summary>
		/// Passes the commander's current 23157 value and the skill's ASK_USE_BACT cost to the cost
		/// preview; an unknown id is ignored.
		/// </summary>
		public void ShowPreBact(long SkillID, long cmdID)
		{
			
		long skillbuff = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_USE_BACT", SkillID);
			
			CSBattleObject bobject= GetBattleObject(cmdID);
			if (bobject != null) {
				
				long fin_action_point;
				bobject.GetVarValue( 23157, out fin_action_point );
				
				MelbeTra.GUIManager.Instance.Update_InBattle_GRP_CmdBact(bobject.BattleWindow, fin_action_point, skillbuff);
			}
		}
		
		/// <summary>
		/// Picks the battle music folder by server type, defaulting to BGM_Kor, and hands the track
		/// to PlayBGM with true and 2.
		/// </summary>
		public void PlayBattleStartBG()
		{	
		string sound = "BGM_Kor/BGM_Battle";

		ServerType serverType = GlobalConfig.Instance.GetServerType ();
			if (serverType == ServerType.CHINA) {
				sound = "BGM_Cha/BGM_Battle";
		}
		else if(serverType == ServerType.JAPAN || serverType == ServerType.JAPAN_TEST)
		{
			sound = "BGM_Jpn/BGM_Battle";
		}

		CSSoundController.Instance.PlayBGM (sound, true, 2);
		}

	/// <summary>
	/// Only the CHINA server type starts world music here; other types leave the current music as
	/// it is.
	/// </summary>
	public void PlayWorldStartBG()
	{	
		ServerType serverType = GlobalConfig.Instance.GetServerType ();
		if (serverType == ServerType.CHINA) {
			string sound = "BGM_Cha/BGM_WORLD";
			CSSoundController.Instance.PlayBGM (sound, true, 2);
		}
	}

	/// <summary>
	/// Returns the nation of the first right-team commander in table order, or 0 when the table has
	/// no right-team entry.
	/// </summary>
	public long GetEnemyNationID()
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long cmdid = (long)enumerator.Key;
			if(!IsLeftCommander(cmdid))
			{
				return CSPlayer.Instance.GetPlayerInfo(0).GetNationIDByCommander(cmdid);
			}
		}
		return 0;
	}
	
	public long GetCurForceOrHp(long cmdid)
	{
		return CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (cmdid, 22117);
	}

	public long GetMaxForceOrHp(long cmdid)
	{
		return CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (cmdid, 22118);
	}
	
	/// <summary>
	/// Copies each battle commander's current 22117 value into 32117 on its Commander record; ids
	/// without a record are skipped.
	/// </summary>
	public void UpdateAllBO_OLDFORCE_List()
		{			
			IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator();
			while(enumerator.MoveNext())
			{
			long btlid = (long)enumerator.Key;
			long fin_cur_grd_val = CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (btlid, 22117);
			
			Commander fin_cmd_info = CSPlayer.Instance.GetCommander (btlid);
			if (fin_cmd_info != null) {
				bool isChanged;
				fin_cmd_info.Update (32117, fin_cur_grd_val, out isChanged);
			}
		}
		}

		/// <summary>
		/// Animates the aspect gauge to var 23008 over 1.1 s scaled by speed (0.825 s at x2). It
		/// also runs UpdateArrowValue by name for exactly that long so the arrow label follows the
		/// fill. The gauge and label are cached in fields for that loop. Nothing animates when the
		/// window is not open.
		/// </summary>
		public IEnumerator StartUpdateASPE()
		{
		long fin_btl_aspe;
		Instance.GetVarValue(23008, out fin_btl_aspe);
		Instance.Cur_ASPE = fin_btl_aspe;

		string guiPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_BattleAspect");
		BitWindow window = MelbeTra.GUIManager.Instance.FindGUIWindow (guiPath);

		if(window != null)
		{
			float anitime = 1.1f;
			BitGauge gauge = window.GetControlByType<BitGauge>("780_GAU_Aspect");
			m_AspectGauge = gauge;
			gauge.UpdateCurValueWithAni (0f, anitime * Instance.BattleAccParameter, fin_btl_aspe);
				
			m_ArrowLabel = window.GetControlByType<BitLabel>("780_LBL_Arrow");

			MelbeTra.GUIManager.Instance.Update5485_LBL_Count(fin_btl_aspe);

			StartCoroutine("UpdateArrowValue");

           yield return new WaitForSeconds(anitime * Instance.BattleAccParameter);
            StopCoroutine("UpdateArrowValue");
		}
	}

	/// <summary>
	/// Every 0.01 s the arrow copies the gauge's text and moves to scaled 168 + 709 × fill
	/// fraction; half full puts it at 522.5 before scaling. The loop has no exit of its own and
	/// ends only through StopCoroutine or StopAllCoroutines.
	/// </summary>
	private IEnumerator UpdateArrowValue()
	{
		while(true)
		{
			if (m_AspectGauge != null && m_ArrowLabel != null) {
				m_ArrowLabel.Text = m_AspectGauge.TextLabel.Content.text;

				float per = m_AspectGauge.CurrentValue / m_AspectGauge.Max_Value;
				m_ArrowLabel.ForceSetXPosition(MainScreenController.GetXLength(168f) + MainScreenController.GetXLength(709f)*per);
			}

			yield return _waitArrowUpdate;
		}
	}
	
	/// <summary>
	/// One shared wait object is reused by every iteration of the arrow loop.
	/// </summary>
	static readonly WaitForSeconds _waitArrowUpdate = new WaitForSeconds (0.01f);

	private BitGauge m_AspectGauge;
	private BitLabel m_ArrowLabel;

	/// <summary>
	/// -1 means no aspect value has been seen yet. SetASPEGauge seeds it from var 23008 and Reset
	/// puts -1 back.
	/// </summary>
	private long _cur_aspe = -1;
	/// <summary>
	/// The gauge maximum is twice this, 1000.
	/// </summary>
	private readonly long MaxASPE = 500;

	public long Cur_ASPE
	{
		get {
			return _cur_aspe;
		}
		set {
			_cur_aspe = value;
		}
	}
	
	/// <summary>
	/// While Cur_ASPE is -1, the gauge starts at var 23008 and that value is stored; afterwards the
	/// stored value is used, so a rebuilt gauge keeps showing the last value set through Cur_ASPE.
	/// </summary>
	public void SetASPEGauge(BitGauge gauge)
	{
		if (gauge == null) {
			return;
		}
		long fin_btl_aspe;
		GetVarValue(23008, out fin_btl_aspe);
		
		gauge.Max_Value = MaxASPE * 2;

		if (Cur_ASPE == -1) {
			gauge.CurrentValue = fin_btl_aspe;
			Cur_ASPE = fin_btl_aspe;
		} else {
			gauge.CurrentValue = Cur_ASPE;
		}

		gauge.Min_Value = 0f;
	}

	/// <summary>
	/// Uses the same -1 convention as Cur_ASPE, but on each battle object's Cur_Force, with the
	/// maximum taken from 22118.
	/// </summary>
	public void SetForceGauge(BitGauge gauge, long btl_cmd_id)
	{
		if (gauge == null) {
			return;
		}

		CSBattleObject bobject = GetBattleObject (btl_cmd_id);
		if (bobject != null) {
			long cur = GetCurForceOrHp (btl_cmd_id);
			long max = GetMaxForceOrHp (btl_cmd_id);

			gauge.Max_Value = max; 
			gauge.Min_Value = 0f;

			if (bobject.Cur_Force == -1) {
				gauge.CurrentValue = cur;
				bobject.Cur_Force = cur;
			} else {
				gauge.CurrentValue = bobject.Cur_Force;
			}
		}
	}

	/// <summary>
	/// Refreshes the displayed HP of every battle commander except exceptCMDID.
	/// </summary>
	public void UpdateAllHPOnCMDs(float delay, long exceptCMDID)
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long cmdID = (long)enumerator.Key;
			if (exceptCMDID != cmdID) {
				BattleViewForDesign.Instance.UpdateOnlyHP (cmdID, delay);
			}
		}
	}

	/// <summary>
	/// Reserves the cost UI refresh after delay scaled by battle speed.
	/// </summary>
	public void UpdateAPOnCmd(float delay, long cmdID)
	{
		SGTimer.ReserveFunctions (delay * BattleAccParameter, "Update_CmdBackTUI", CSPlayer.Hash ("CMDID", cmdID));
	}

	/// <summary>
	/// Snaps the icon gauges of all battle objects to their current 22117 value; an anitime of 0
	/// means no visible animation. The portrait is picked by IsMyCMD on each pass, so each portrait
	/// ends on the last matching object in table order.
	/// </summary>
	public void UpdateNPCBattleIcon()
	{
		IDictionaryEnumerator enumerator = m_Battledata.m_BattleObjectTable.GetEnumerator ();
		while (enumerator.MoveNext()) 
		{
			long cmdID = (long)enumerator.Key;
			CSBattleObject bobject = (CSBattleObject)enumerator.Value;
			if (bobject == null || bobject.BattleWindow == null) {
				continue;
			}

			float anitime = 0f;
			long cur = Instance.GetCurForceOrHp (bobject.GetID_Cmd ());
			long max = Instance.GetMaxForceOrHp (bobject.GetID_Cmd ());
			bobject.Cur_Force = cur;

			BitGauge iconGauge = bobject.BattleWindow.GetControlByType<BitGauge> ();
			if (iconGauge != null) {
				iconGauge.UpdateCurValueWithAni (0f, anitime, cur);
			}

			string portraitPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattlePortrait_Cmd");
			if (!Instance.IsMyCMD (cmdID)) {
				portraitPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattlePortrait_Enemy");
			}

			BitWindow portraitWindow = MelbeTra.GUIManager.Instance.FindGUIWindow (portraitPath);
			if (portraitWindow != null) {
				BitGauge portraitGauge = portraitWindow.GetControlByType<BitGauge> ();
				if (portraitGauge != null) {
					if (CSUtils.IsDebug ()) {
						Debug.Log ("3 UpdateValueOnSkillUseResult " + cmdID.ToString () + " " + cur);
					}
					portraitGauge.Max_Value = max;
					portraitGauge.UpdateCurValueWithAni (0f, anitime, cur);
				}
			}
		}
	}

	/// <summary>
	/// Unlike UpdateNPCBattleIcon, the portrait is picked by whether the commander is the one
	/// currently shown on the right.
	/// </summary>
	public void UpdateHP(long cmdID, float anitime)
	{
		CSBattleObject bobject = Instance.GetBattleObject (cmdID);
		if (bobject != null && bobject.BattleWindow != null) {
			long cur = Instance.GetCurForceOrHp (cmdID);
			long max = Instance.GetMaxForceOrHp (cmdID);
			bobject.Cur_Force = cur;

			BitGauge iconGauge = bobject.BattleWindow.GetControlByType<BitGauge> ();
			if (iconGauge != null) {
				iconGauge.UpdateCurValueWithAni (0f, anitime, cur);
			}

			string portraitPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattlePortrait_Cmd");
			if (Instance.RightCommanderID == cmdID) {
				portraitPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattlePortrait_Enemy");
			}

			BitWindow portraitWindow = MelbeTra.GUIManager.Instance.FindGUIWindow (portraitPath);
			if (portraitWindow != null) {
				BitGauge portraitGauge = portraitWindow.GetControlByType<BitGauge> ();
				if (portraitGauge != null) {
					portraitGauge.Max_Value = max;
					portraitGauge.UpdateCurValueWithAni (0f, anitime, cur);
				}
			}
		} else if (CSUtils.IsDebug ()) {
			Debug.Log (" BattleObject  못 찾음 " + cmdID);
		}
	}

	#region Server

	/// <summary>
	/// Sends vars 17 and 18 (the skill and second-skill flag) before the SKILL_ANI_COMPLETE
	/// command, all owned by the player's AID.
	/// </summary>
	public void SendAniCompleteToServer(long SkillID, long IsSecondSkill)
	{
		long aid = CSPlayer.Instance.GetAID ();
		CSGameConnector.Instance.SendVarOne (17, SkillID, VarOwnerType.DataVarValueList, aid);
		CSGameConnector.Instance.SendVarOne (18, IsSecondSkill, VarOwnerType.DataVarValueList, aid);
		CSGameConnector.Instance.SendCommandOne (PacketCommandID.SKILL_ANI_COMPLETE, VarOwnerType.CommandOwnerType, aid);
	}

	/// <summary>
	/// Turning entrust on also sends a RequestUseSkill for the current attacker with 0 and 3.
	/// </summary>
	public void RequestChangeEntrust(bool value)
	{
		CSGameConnector.Instance.SendToggleEntrust (value);
		if (value) {
			CSGameConnector.Instance.RequestUseSkill (CurAttackerID, 0, 3);
		}
	}

	public void RequestAutoCWarFreewarJoin(bool value)
	{
		CSGameConnector.Instance.SendAutoCWarFreewarJoin (value);
	}
	#endregion

	#region Commander Name

	/// <summary>
	/// Rebuilds the whole name map on every call, then looks up the id; ids of 0 or below, or
	/// unknown ids, give an empty string.
	/// </summary>
	public string GetConvertCMDName(long a_CMDUID)
	{
		string cmdName = string.Empty;
		if (a_CMDUID > 0) {
			SetConvertCMDName ();
			if (m_DicConvertCMDName != null && m_DicConvertCMDName.ContainsKey (a_CMDUID)) {
				cmdName = m_DicConvertCMDName[a_CMDUID];
			}
		}
		return cmdName;
	}

	/// <summary>
	/// Groups the enemy side's unique ids by template id, ignoring repeats. A shared template
	/// numbers its members from 1 in list order, so two enemies of the same template named X become
	/// X1 and X2. A lone template keeps its plain name.
	/// </summary>
	public void SetConvertCMDName()
	{
		if (m_DicSaveCMDNameUID != null) {
			m_DicSaveCMDNameUID.Clear ();
		} else {
			m_DicSaveCMDNameUID = new Dictionary<long, List<long>> ();
		}

		if (m_DicConvertCMDName != null) {
			m_DicConvertCMDName.Clear ();
		} else {
			m_DicConvertCMDName = new Dictionary<long, string> ();
		}

		List<long> enemyList = m_Battledata.GetList_BattleObect_Origin (SGTarget.ANOTHER_01);
		for (int i = 0; i < enemyList.Count; i++) {
			long cmdUID = enemyList[i];
			long cmdTID = CSCMDBasicInfo.Instance.GetCMDTID (cmdUID);
			List<long> sameTypeList;
			if (m_DicSaveCMDNameUID.TryGetValue (cmdTID, out sameTypeList)) {
				if (!sameTypeList.Contains (cmdUID)) {
					sameTypeList.Add (cmdUID);
				}
			} else {
				sameTypeList = new List<long> ();
				sameTypeList.Add (cmdUID);
				m_DicSaveCMDNameUID.Add (cmdTID, sameTypeList);
			}
		}

		foreach (KeyValuePair<long, List<long>> pair in m_DicSaveCMDNameUID) {
			List<long> uidList = pair.Value;
			if (uidList == null) {
				continue;
			}

			string cmdName = CSCMDBasicInfo.Instance.GetCMDName_BYTID (pair.Key);
			if (uidList.Count > 1) {
				for (int n = 0; n < uidList.Count; n++) {
					if (!m_DicConvertCMDName.ContainsKey (uidList[n])) {
						m_DicConvertCMDName.Add (uidList[n], cmdName + (n + 1).ToString ());
					}
				}
			} else if (!m_DicConvertCMDName.ContainsKey (uidList[0])) {
				m_DicConvertCMDName.Add (uidList[0], cmdName);
			}
		}
	}
	#endregion

	/// <summary>
	/// Each texture is reloaded while it is missing or still the placeholder whose name contains
	/// "loading_img", so repeated calls finish loading once the real images are available.
	/// </summary>
	public void LoadBattleUIImage()
	{
		if (Cmd_Icon_Img == null || Cmd_Icon_Img.name.Contains ("loading_img")) {
			Cmd_Icon_Img = ImgFactory.LoadImage ("Img/CompulsoryImg/UI/Battle_BlueChr2_normal");
		}
		if (Active_Icon_Img == null || Active_Icon_Img.name.Contains ("loading_img")) {
			Active_Icon_Img = ImgFactory.LoadImage ("Img/CompulsoryImg/UI/Battle_BlueChr3_over");
		}
		if (Enemy_Icon_Img == null || Enemy_Icon_Img.name.Contains ("loading_img")) {
			Enemy_Icon_Img = ImgFactory.LoadImage ("Img/CompulsoryImg/UI/Battle_RedChr2_normal");
		}
		if (Target_Icon_Img == null || Target_Icon_Img.name.Contains ("loading_img")) {
			Target_Icon_Img = ImgFactory.LoadImage ("Img/CompulsoryImg/UI/Battle_RedChr3_over");
		}
	}

	/// <summary>
	/// Removes a commander's field presence but not its data. The skill list is cleared, its battle
	/// map cell reset, and its icon and turn-info windows deleted. Its battle buff info is also
	/// cleared. Returns false when the id is not in the table. OnDeleteBattleObject removes the
	/// data afterwards.
	/// </summary>
	public bool DeleteBattleObjectIcon(long CMDID)
	{
		ClearSkillList (CMDID);
		if (m_Battledata.m_BattleObjectTable.ContainsKey (CMDID)) {
			CSBattleObject bobject = m_Battledata.m_BattleObjectTable[CMDID];
			long position;
			bobject.GetVarValue (23152, out position);

			string iconPath;
			if (IsLeftCommander (CMDID)) {
				m_Battledata._dic_BattleMap[SGDirection.LEFT].SetMapInfoInit ((int)position);
				iconPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleCmd");
			} else {
				m_Battledata._dic_BattleMap[SGDirection.RIGHT].SetMapInfoInit ((int)position);
				iconPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleGroup_InBattleEnemy");
			}

			string turnInfoPath;
			// The turn-info path is chosen from BOType here, while MakeTurnInfoOfBattleObject_Sub
			// chose it with IsMyCMD when the window was built.
			if (bobject.BOType == SGTarget.HIMSELF) {
				turnInfoPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoCmd");
			} else {
				turnInfoPath = UIPathInfo.Instance.GetGUIPath ("GUI/CompulsoryGUI/BattleUI/WIN_TBattleTurnInfoEnemy");
			}

			MelbeTra.GUIManager.Instance.DeleteGUIObject (iconPath + CMDID.ToString (), 0);
			MelbeTra.GUIManager.Instance.DeleteGUIObject (turnInfoPath + CMDID.ToString (), 0);
			bobject.Clear_BattleBuffInfo ();
			return true;
		}
		return false;
	}
	
	#region Icon Location

	/// <summary>
	/// Desktop turn rows start at 472 and step 34, so index 3 gives 574.
	/// </summary>
	public int GetBattleTunrInfoIconYLocation(int index)
	{
		return (int)( index * 34 ) +472;
	}

	public int GetBattleTunrInfoIconYLocationForSmartPhone(int index)
	{
		return (int)( index * 32 ) +460;
	}
	
	public int GetBattleTunrInfoIconXLocation(bool IsLeft)
	{
		return 512;
	}

	public int GetBattleTunrInfoIconXLocationForSmartPhone(bool IsLeft)
	{
		return 516;
	}

	/// <summary>
	/// Mobile grid for positions 1–9 in rows of three. Left columns are at 8, 176 and 344 and rows
	/// at 400, 507 and 614. The right side mirrors the columns, with position 1 at 985. For
	/// example, left position 5 gives (176, 507). Any other position stays at 0, 0 before scaling.
	/// </summary>
	public void GetBattleIconLocationForSmartPhone(int position, SGDirection direction, out float posX, out float posY)
	{
		posX = 0;
		posY = 0;
		if (direction == SGDirection.LEFT) {
			switch (position) {
			case 1:
				posX = 8;
				posY = 400;
				break;
			case 2:
				posX = 176;
				posY = 400;
				break;
			case 3:
				posX = 344;
				posY = 400;
				break;
			case 4:
				posX = 8;
				posY = 507;
				break;
			case 5:
				posX = 176;
				posY = 507;
				break;
			case 6:
				posX = 344;
				posY = 507;
				break;
			case 7:
				posX = 8;
				posY = 614;
				break;
			case 8:
				posX = 176;
				posY = 614;
				break;
			case 9:
				posX = 344;
				posY = 614;
				break;
			default:
				break;
			}
		} else {
			switch (position) {
			case 1:
				posX = 985;
				posY = 400;
				break;
			case 2:
				posX = 817;
				posY = 400;
				break;
			case 3:
				posX = 649;
				posY = 400;
				break;
			case 4:
				posX = 985;
				posY = 507;
				break;
			case 5:
				posX = 817;
				posY = 507;
				break;
			case 6:
				posX = 649;
				posY = 507;
				break;
			case 7:
				posX = 985;
				posY = 614;
				break;
			case 8:
				posX = 817;
				posY = 614;
				break;
			case 9:
				posX = 649;
				posY = 614;
				break;
			default:
				break;
			}
		}
		posX = MainScreenController.GetXLength (posX);
		posY = MainScreenController.GetYLength (posY);
	}

	/// <summary>
	/// Desktop grid with the same layout as mobile. Columns are 169 apart (4, 173, 342 on the left;
	/// 979, 810, 641 on the right) and rows 102 apart starting at 406. Mobile defers to the table
	/// above.
	/// </summary>
	public void GetBattleIconLocation(int position, SGDirection direction, out float posX, out float posY)
	{
		if (GlobalConfig.Instance.IsMobile ()) {
						GetBattleIconLocationForSmartPhone (position, direction, out posX, out posY);
			return;
				}

		posX = 0;
		posY = 0;
		if (direction == SGDirection.LEFT) {
			switch (position) {
			case 1:
				posX = 4;
				posY = 406;
				break;
			case 2:
				posX = 173;
				posY = 406;
				break;
			case 3:
				posX = 342;
				posY = 406;
				break;
			case 4:
				posX = 4;
				posY = 508;
				break;
			case 5:
				posX = 173;
				posY = 508;
				break;
			case 6:
				posX = 342;
				posY = 508;
				break;
			case 7:
				posX = 4;
				posY = 610;
				break;
			case 8:
				posX = 173;
				posY = 610;
				break;
			case 9:
				posX = 342;
				posY = 610;
				break;
			default:
				break;
			}
		} else {
			switch (position) {
			case 1:
				posX = 979;
				posY = 406;
				break;
			case 2:
				posX = 810;
				posY = 406;
				break;
			case 3:
				posX = 641;
				posY = 406;
				break;
			case 4:
				posX = 979;
				posY = 508;
				break;
			case 5:
				posX = 810;
				posY = 508;
				break;
			case 6:
				posX = 641;
				posY = 508;
				break;
			case 7:
				posX = 979;
				posY = 610;
				break;
			case 8:
				posX = 810;
				posY = 610;
				break;
			case 9:
				posX = 641;
				posY = 610;
				break;
			default:
				break;
			}
		}
		posX = MainScreenController.GetXLength (posX);
		posY = MainScreenController.GetYLength (posY);
	}
	#endregion

	#region Battle Events

	public void OnSetBattleState()
	{
		OnSetBattleStateSec ();
	}

	/// <summary>
	/// Start order: the troop skill bans are reset first, the field UI is enabled, then the sprites
	/// and icons are built, then the attack UI is made. Buffs are applied to both sides last.
	/// </summary>
	public void OnMakeStartBattleUI()
	{
		m_Battledata.InitTroopsBanSkillIDList ();
		MelbeTra.GUIManager.Instance.SetBattleFieldUI (true);
		Instance.PreProcessSpriteOnBattleStart ();
		MelbeTra.GUIManager.Instance.OnMakeBattleAttackUI ();
		m_Battledata.Set_Buff_BattleObject (SGTarget.HIMSELF);
		m_Battledata.Set_Buff_BattleObject (SGTarget.ANOTHER_01);
	}

	/// <summary>
	/// The server delay is in milliseconds, so 1500 becomes 1.5 s; it is not scaled by battle
	/// speed.
	/// </summary>
	public void OnDeleteBattleObjectFromServer(long cmdid, long AID, long delayTime)
	{
		SGTimer.ReserveFunctions (delayTime / 1000f, "ResvDeleteBattleObject", CSPlayer.Hash ("CMDID", cmdid));
	}

	/// <summary>
	/// Enters battle mode. The camera is centred, every GUI object is deleted and the HUD is put to
	/// sleep. The current map state is saved before the background switches to none, so it can be
	/// restored later. The display is re-enabled only when coming from LOADING on desktop. The
	/// state is set to BATTLE last.
	/// </summary>
	public void OnSetBattleStateSec()
	{
		CSCameraManager.Instance.MCam.SetMainCamPosCenter ();
		CSUtils.Instance.IsEnableInitHUD = true;
		if (CSUtils.IsDebug ()) {
			Debug.Log ("SetSpecialState TBattle ");
		}

		MelbeTra.GUIManager.Instance.SetChangedMouseCursor (MelbeTra.GUIManager.MouseCursorState.Cursor_Normal);
		MelbeTra.GUIManager.Instance.DeleteAllGUIObject ();
		MelbeTra.GUIManager.Instance.SleepHUDMenu (MelbeTra.GUIManager.HUDType._Default);

		CSPlayer.Instance.BeforeMapState = CSBackGroundViewController.Instance.CurBGMapState;
		CSBackGroundViewController.Instance.ChangeState (BGMapState.BGMapS_None);

		if (CSPlayer.Instance.PlayerSpecialState == LanvoTra.SPECIALSTATE.LOADING && !GlobalConfig.Instance.IsMobile ()) {
			CSUtils.Instance.IsDisalbeDisPlay = false;
		}

		CSPlayer.Instance.PlayerSpecialState = LanvoTra.SPECIALSTATE.BATTLE;
	}

	/// <summary>
	/// Leaves battle back to the map. The weather effect and field UI are turned off, then full
	/// Reset, background removal and sprite release run before the camera is centred. A guild-house
	/// return state is turned into my-city. Every exit handler here returns false.
	/// </summary>
	public bool OnNoneFromBattle()
	{
		BattleViewForDesign.Instance.OnShowWeatherEffect (false, BattleViewForDesign.Instance.GetWeatherPath ());
		MelbeTra.GUIManager.Instance.SetBattleFieldUI (false);
		Instance.Reset ();
		Instance.DeleteBackGround ();
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG ();
		CSCameraManager.Instance.MCam.SetMainCamPosCenter ();

		if (CSUtils.IsDebug ()) {
			Debug.Log ("전투 종료 " + CSPlayer.Instance.BeforeMapState);
		}

		if (CSPlayer.Instance.BeforeMapState == BGMapState.BGMapS_Guild_House) {
			CSPlayer.Instance.BeforeMapState = BGMapState.BGMapS_MYCity;
		}
		return false;
	}

	/// <summary>
	/// The normal phase is reserved for 1.3 s later before the teardown runs. The camera centres on
	/// the player's dungeon troop object when it can be found, or on the map centre otherwise; with
	/// no troop object the camera is left where it is.
	/// </summary>
	public bool OnAgitFromBattle()
	{
		MelbeTra.GUIManager.Instance.SetBattleFieldUI (false);
		SGTimer.ReserveFunctions (1.3f, "OnReturnNormalPhaseFromBattle", CSPlayer.Hash ("CurType", "Dungeon"));
		Instance.Reset ();
		Instance.DeleteBackGround ();
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG ();

		long playerTOID = DungeonManager.Instance.PlayerTOID;
		DunTroopsObject troopsObject = DungeonManager.Instance.GetDunTroopsObject (playerTOID);
		if (troopsObject != null) {
			GameObject dunObject = CSLocalMapViewController.Instance.GetInDunObject (troopsObject);
			if (dunObject != null) {
				CSCameraManager.Instance.MCam.UpdateMainCamearaPosition (dunObject.transform.position);
			} else {
				CSCameraManager.Instance.MCam.SetMainCamPosCenter ();
			}
		}

		if (CSUtils.IsDebug ()) {
			Debug.Log ("dungeon 전투 종료 " + CSPlayer.Instance.BeforeMapState);
		}
		return false;
	}

	public bool OnDungeonFromBattle()
	{
		MelbeTra.GUIManager.Instance.SetBattleFieldUI (false);
		SGTimer.ReserveFunctions (1.3f, "OnReturnNormalPhaseFromBattle", CSPlayer.Hash ("CurType", "Dungeon"));
		Instance.Reset ();
		Instance.DeleteBackGround ();
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG ();
		CSCameraManager.Instance.MCam.SetMainCamPosCenter ();

		if (CSUtils.IsDebug ()) {
			Debug.Log ("dungeon 전투 종료 " + CSPlayer.Instance.BeforeMapState);
		}
		return false;
	}

	/// <summary>
	/// Each pending dungeon popup (reward, then revive) opens at most once, because its flag is
	/// cleared right after it opens.
	/// </summary>
	public bool OnJewelDunFromBattle()
	{
		MelbeTra.GUIManager.Instance.SetBattleFieldUI (false);
		Instance.Reset ();
		Instance.DeleteBackGround ();
		CSManagedSpriteMgr.Instance.ReleaseAllSpriteMG ();

		if (DungeonManager.Instance.IsRewardAct) {
			CSS5_1 rewardUI = (CSS5_1)TSingleton<UIPrefabManager>.Instance.UIOpen ("s5_1", true, false);
			rewardUI.InitUI ();
			DungeonManager.Instance.IsRewardAct = false;
		}

		if (DungeonManager.Instance.IsOpenReviveUI) {
			TSingleton<UIPrefabManager>.Instance.UIOpen ("g46_9", true, false);
			DungeonManager.Instance.IsOpenReviveUI = false;
		}
		return false;
	}

	/// <summary>
	/// The icon goes first because DeleteBattleObjectIcon reads the object's position and type from
	/// the data that is removed next.
	/// </summary>
	public void OnDeleteBattleObject(long CMDID)
	{
		Instance.DeleteBattleObjectIcon (CMDID);
		m_Battledata.DeleteBattleObjectData (CMDID);
	}

	/// <summary>
	/// The choice time is 8 s in PVP, 15 s for CWAR, FREE_INV, GWAR and CWAR_AUTO, and 30 s
	/// otherwise. Any earlier countdown reservation is cancelled before the new one starts 0.1 s
	/// later, so only one runs.
	/// </summary>
	public void OnSelectTargetAndSkillPar2(long attackerID, long AID)
	{
		Instance.SelectTargetAndSkill (attackerID);

		if (Instance.IsPVP ()) {
			Instance.LeftTimeOfSelectTargetAndSkill = 8;
		} else {
			BattleDetailType detailType = Instance.GetBattleDetailType ();
			if (CSUtils.IsDebug ()) {
				Debug.Log ("detailType " + detailType);
			}

			if (detailType == BattleDetailType.CWAR || detailType == BattleDetailType.FREE_INV || detailType == BattleDetailType.GWAR || detailType == BattleDetailType.CWAR_AUTO) {
				Instance.LeftTimeOfSelectTargetAndSkill = 15;
				if (CSUtils.IsDebug ()) {
					Debug.Log ("CWAR " + Instance.LeftTimeOfSelectTargetAndSkill);
				}
			} else {
				Instance.LeftTimeOfSelectTargetAndSkill = 30;
			}
		}

		long battleID;
		Instance.GetVarValue (23003, out battleID);
		if (CSUtils.IsDebug ()) {
			Debug.Log ("SelectTargetAndSkill  ");
		}

		SGTimer.CancelReserveFunctions ("LeftTimeOfSelectTarget");
		SGTimer.ReserveFunctions (0.1f, "LeftTimeOfSelectTarget", CSPlayer.Hash ("FIN_BTL_ID", battleID));
	}

	/// <summary>
	/// Reads nine varints in a fixed order: AIDs, skill id, result, flags and amount as 32-bit
	/// values, and the two commander ids as 64-bit values. A non-positive length is ignored.
	/// </summary>
	public void OnResultAttackPar9(int length, byte[] buffer)
	{
		int offset = 0;
		if (length > 0) {
			DralaTec.CInputBuffer input = new DralaTec.CInputBuffer (buffer, offset);
			long attackerAID = input.ReadVarint32 ();
			long attackerID = input.ReadVarint64 ();
			long targetAID = input.ReadVarint32 ();
			long targetID = input.ReadVarint64 ();
			long skillID = input.ReadVarint32 ();
			long isSucceed = input.ReadVarint32 ();
			long isRequestNextSkill = input.ReadVarint32 ();
			long isSecondSkill = input.ReadVarint32 ();
			long amount = input.ReadVarint32 ();
			offset += input.Length ();
			length -= input.Length ();

			OnResultAttackPar9 (attackerAID, attackerID, targetAID, targetID, skillID, isSucceed, isRequestNextSkill, isSecondSkill, amount);
		}
	}

	/// <summary>
	/// Casting results are played at once; every other result is reserved under
	/// ResultAttackFromServer 0.2 s later with the same fields.
	/// </summary>
	public void OnResultAttackPar9(long AttackerAID, long AttackerID, long TargetAID, long TargetID, long SkillID, long intIsSucceed, long IsRequestNextSkill, long IsSecondSkill, long Amount)
	{
		if (intIsSucceed == (long)USESKILL_RESULT_TYPE.CASTING) {
			Instance.OnResultAttack (AttackerAID, AttackerID, TargetAID, TargetID, SkillID, intIsSucceed, IsRequestNextSkill, IsSecondSkill, Amount);
		} else {
			SGTimer.ReserveFunctions (0.2f, "ResultAttackFromServer", CSPlayer.Hash (
				"AttackerAID", AttackerAID,
				"AttackerID", AttackerID,
				"TargetAID", TargetAID,
				"TargetID", TargetID,
				"SkillID", SkillID,
				"intIsSucceed", intIsSucceed,
				"IsRequestNextSkill", IsRequestNextSkill,
				"IsSecondSkill", IsSecondSkill,
				"Amount", Amount));
		}
	}

	/// <summary>
	/// REATTACK and STOP are dropped here. Any other result closes the selection: the timer is
	/// zeroed, the skill tooltip and lists are cleared, and the attack turn is ended before the
	/// result plays.
	/// </summary>
	public void OnResultAttack(long AttackerAID, long AttackerID, long TargetAID, long TargetID, long SkillID, long IsSucceed, long IsRequestNextSkill, long IsSecondSkill, long Amount)
	{
		if (IsSucceed == (long)USESKILL_RESULT_TYPE.REATTACK) {
			return;
		}
		if (IsSucceed == (long)USESKILL_RESULT_TYPE.STOP) {
			return;
		}

		CurSkillSuccessType = IsSucceed;
		Instance.LeftTimeOfSelectTargetAndSkill = 0;
		Instance.ClearSkillTooltipOnBattleField ();
		Instance.ClearSkillList ();
		Instance.PlayerAttackTurn = false;
		PlayUseSkill3 (AttackerID, TargetID, SkillID, IsSucceed, IsRequestNextSkill, IsSecondSkill, Amount);
	}

	public void OnDrawTopObject(long SkillID, long TargetID, long successType)
	{
		Instance.DrawTopObject (SkillID, TargetID, successType);
	}

	public void OnBattleEndFromServer(long winner)
	{
		Instance.OnEndBattle (winner);
	}
	#endregion
}
