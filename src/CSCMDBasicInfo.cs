/*
 * Answers commander display and cost questions for UI code. It reads commander rows from the CSV
 * tables and player state from CSPlayer and global variables, then turns grades into colors,
 * strings, icon names and fixed resource prices. Most methods are independent lookups. Global
 * variable 20017 chooses between the two price tables and also halves the skill-reset costs.
 * Instance creates the single object lazily on first access.
 */
using UnityEngine;
using System;

public class CSCMDBasicInfo
{
	private static CSCMDBasicInfo instance;
	/// <summary>
	/// Six rows of six prices. The row is the clamped grade offset and the column is the clamped
	/// change count. Only GetReqGoldOfInitCMDMOS_Kor reads this table.
	/// </summary>
	private int[] _arr_Price_01 = new int[]{
	5, 5, 3, 3, 2, 2,
	20,18,16,14,12,10,
	50,45,40,35,30,25,
	100,90,80,70,60,50,
	300,270,240,210,180,150,
	500,450,400,350,300,250};
	/// <summary>
	/// Same layout as _arr_Price_01, used instead of it when global variable 20017 is nonzero. Rows
	/// three to five hold half the prices of the first table.
	/// </summary>
	private int[] _arr_Price_02 = new int[]{
	5, 5, 3, 3, 2, 2,
	20,18,16,14,12,10,
	50,45,40,35,30,25,
	50, 45,40,35,30,25,
	150,135,120,105,90,75,
	250,225,200,175,150,125};

	public CSCMDBasicInfo ()
	{

	}

	public static CSCMDBasicInfo Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CSCMDBasicInfo();
			}
			
			return instance;
		}
	}

	
	public long GetAvailableMaxSlotCount()
	{
		return GlobalVar.CONST_MAX_TRAINING_SLOT;
	}

	public Color GetCMDColorByID(long CMDID)
	{
		// The grade read from the Commander table goes through the same grade-to-color bands as
		// GetCMDColor.
		long color = CSVDataParser.Instance.GetCSVIntData("Commander","CMD_GRADE",CMDID);
		return Instance.GetCMDColor(color);
	}

	public string GetCMDName(long cmdid)
	{
		long stringid = CSVDataParser.Instance.GetCSVIntData("Commander", "CMD_STRING", cmdid);
		return LanvoTra.StringManager.Instance.GetString_KR(stringid.ToString());
	}

	public string GetCMDName_BYTID(long CMD_TID)
	{
		long stringid = CSVDataParser.Instance.GetCSVIntData("Commander2", "CMD_STRING", CMD_TID);
		string Ret = LanvoTra.StringManager.Instance.GetString_KR(stringid.ToString());
		// An empty lookup is logged in debug builds only; callers get string.Empty either way.
		if (Ret == string.Empty)
		{
			if (CSUtils.IsDebug())
			{
				Debug.LogError ("String Data Is Empty.");
			}

			return string.Empty;
		}

		return Ret;
	}

	public string GetCMDIconName(long a_UID)
	{
		string icon = string.Empty;

		// Non-positive UIDs and UIDs without an origin ID give string.Empty. The portrait is still
		// read with the UID as the Commander row key.
		if (a_UID > 0)
		{
			long origin_id = CSPlayer.Instance.GetOriginCMDID(a_UID);
			if (origin_id > 0)
			{
				icon = CSVDataParser.Instance.GetCSVData("Commander", "CMD_PORTRAIT_MR", a_UID);
			}
		}

		return icon;
	}
	
	public string GetCMDIconName_TID(long a_TID)
	{
		string icon = string.Empty;
		
		if (a_TID > 0)
		{
			icon = CSVDataParser.Instance.GetCSVData("Commander2", "CMD_PORTRAIT_MR", a_TID);
		}
		
		return icon;
	}
	
	public long GetCMDGrade(long CommanderID)
	{
		if (CommanderID > 0)
		{
			LanvoTra.PlayerData.Commander commander = CSPlayer.Instance.GetCommander(CommanderID);
			if (commander != null)
			{
				// Reads the grade from the owned commander's variable 22157. A zero ID or a
				// commander the player doesn't have gives 0.
				return commander.GetVarValue(22157L);
			}
		}
		
		return 0;
	}

	public Color GetCMDColor(long gradeNum)
	{
		// Grades map in bands: 2 or less (including 0 and negatives) is general, 3-4 quality, 5-6
		// named, 7-8 rare, 9 legend and 10 mix. Anything above 10 falls back to general.
		if(gradeNum <= 2)
			return CSItemBasicInfo.Instance.m_ItemColorOfGeneral;
		else if(gradeNum <= 4)
			return CSItemBasicInfo.Instance.m_ItemColorOfQuality;
		else if(gradeNum <= 6)
			return CSItemBasicInfo.Instance.m_ItemColorOfNamed;
		else if(gradeNum <= 8)
			return CSItemBasicInfo.Instance.m_ItemColorOfRare;
		else if (gradeNum <= 9)
			return CSItemBasicInfo.Instance.m_ItemColorOfLegend;
		else if (gradeNum <= 10)
			return CSItemBasicInfo.Instance.m_ItemColorOfMix;
		else
			return CSItemBasicInfo.Instance.m_ItemColorOfGeneral;
	}

	public Color GetCMDColorByOriginID (long OriginID)
	{
		long color = CSVDataParser.Instance.GetCSVIntData("Commander2","CMD_GRADE",OriginID);
		return GetCMDColor(color);
	}

	public string GetString_Color_ComplexCmd(long fin_cmd_type, long cmd_grade)
	{
		// Types 1 and 2 get fixed hex colors; any other type uses the grade-based hex color.
		switch(fin_cmd_type){
		case 1:
			return CSItemBasicInfo.Instance.m_ItemHexColorOfSetByhtml;
		case 2:
			return CSItemBasicInfo.Instance.m_ItemHexColorOfMixByhtml;
		default:
			return CSItemBasicInfo.Instance.GetString_HexColor_CmdGrade(cmd_grade);
		}
	}

	public string GetString_CmdType(long fin_cmd_type)
	{
		switch(fin_cmd_type){
		case 1:
			return LanvoTra.StringManager.Instance.GetString_KR(3900358);
		case 2:
			return LanvoTra.StringManager.Instance.GetString_KR(3900775);
		default:
			return LanvoTra.StringManager.Instance.GetString_KR(3900193);
		}
	}
	
	public long GetReqSeedOnTavern(long grade)
	{
		// Grades outside 1 to 9 keep the starting value of 1.
		long reqseed = 1;
		switch(grade){
		case 1:
			reqseed = 1;
			break;
		case 2:
			reqseed = 3;
			break;
		case 3:
			reqseed = 5;
			break;
		case 4:
			reqseed = 8;
			break;
		case 5:
			reqseed = 12;
			break;
		case 6:
			reqseed = 15;
			break;
		case 7:
			reqseed = 20;
			break;
		case 8:
			reqseed = 30;
			break;
		case 9:
			reqseed = 50;
			break;
		}
		
		return reqseed;
	}
	
	public int GetReqSilverCheck_InitCmdSkill(int grade)
	{
		int reqsilver = 100;
		// Grade 4 or below costs 5, and 9 or above costs 500. The starting 100 is always
		// overwritten.
		if (grade <= 4)
		{
			reqsilver = 5;
		}
		else if (grade == 5)
		{
			reqsilver = 20;
		}
		else if (grade == 6)
		{
			reqsilver = 50;
		}
		else if (grade == 7)
		{
			reqsilver = 100;
		}
		else if (grade == 8)
		{
			reqsilver = 300;
		}
		else
		{
			reqsilver = 500;
		}
		
		long boNanhae = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(20017L);
		// A nonzero global variable 20017 halves the cost with integer division, so grade 4's 5
		// becomes 2.
		if (boNanhae != 0)
		{
			return reqsilver / 2;
		}
		
		return reqsilver;
	}
	
	public int GetReqGold_InitCmdSkill(int grade)
	{
		int reqgold = 100;
		if (grade <= 4)
		{
			reqgold = 5;
		}
		else if (grade == 5)
		{
			reqgold = 10;
		}
		else if (grade == 6)
		{
			reqgold = 35;
		}
		else if (grade == 7)
		{
			reqgold = 75;
		}
		else if (grade == 8)
		{
			reqgold = 250;
		}
		else
		{
			reqgold = 350;
		}
		
		// Halved the same way as the silver cost, so 35 becomes 17.
		long boNanhae = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(20017L);
		if (boNanhae != 0)
		{
			return reqgold / 2;
		}
		
		return reqgold;
	}
	
	public int GetReqGoldOfInitCMDMOS_Kor(int grade, int changedCount)
	{
		// Both inputs are clamped into the 6x6 table: grade 4 or below uses row 0, and 9 or above
		// uses row 5. For example, grade 7 with 2 changes gives offset 3 and index 3*6+2 = 20.
		// That is 80 in _arr_Price_01 and 40 in _arr_Price_02.
		changedCount = Math.Min(changedCount, 5);
		int grade_offset = grade - 4;
		grade_offset = Math.Max(grade_offset, 0);
		grade_offset = Math.Min(grade_offset, 5);
		
		int resourceIndex = grade_offset * 6 + changedCount;
		
		long debugtest = LanvoTra.PlayerData.GlobalInfo.Instance.GetVarValue(20017L);
		if (debugtest == 0)
		{
			return _arr_Price_01[resourceIndex];
		}
		
		return _arr_Price_02[resourceIndex];
	}
	
	public int GetReqTicketOfInitCMDMOS(int Grade)
	{
		// Grades outside 1 to 10 return 100.
		if (Grade >= 1 && Grade <= 4)
		{
			return 1;
		}
		else if (Grade == 5)
		{
			return 4;
		}
		else if (Grade == 6)
		{
			return 10;
		}
		else if (Grade == 7)
		{
			return 20;
		}
		else if (Grade == 8)
		{
			return 60;
		}
		else if (Grade == 9)
		{
			return 99;
		}
		else if (Grade == 10)
		{
			return 99;
		}
		
		return 100;
	}

	public int GetReqItemCountOfChangeStatus(int cmd_grade)
	{
		// Grade 5 or below needs 1 item, grades 6 to 9 need 2 to 5, and every higher grade needs
		// 5.
		if(cmd_grade <= 5){
			return 1;
		}else if(cmd_grade == 6){
			return 2;
		}else if(cmd_grade == 7){
			return 3;
		}else if(cmd_grade == 8){
			return 4;
		}else if(cmd_grade == 9){
			return 5;
		}else if(cmd_grade == 10){
			return 5;
		}

		return 5;
	}
	
	public int GetReqGoldOfInitSkillPoint(int Grade)
	{
		// Grades below 1 fall through to the final 30, the same as 7 and up.
		if (Grade >= 1 && Grade <= 4)
		{
			return 10;
		}
		else if (Grade >= 5 && Grade <= 6)
		{
			return 20;
		}
		else if (Grade >= 7 && Grade <= 10)
		{
			return 30;
		}
		
		return 30;
	}

	public string GetStringNameOfSupprotTitle(int position)
	{
		// Only positions 10 to 15 have a title; any other position returns null.
		switch(position){
		case 10:
			return LanvoTra.StringManager.Instance.GetString_KR(3900717);
		case 11:
			return LanvoTra.StringManager.Instance.GetString_KR(3900721);
		case 12:
			return LanvoTra.StringManager.Instance.GetString_KR(3900724);
		case 13:
			return LanvoTra.StringManager.Instance.GetString_KR(3901105);
		case 14:
			return LanvoTra.StringManager.Instance.GetString_KR(3901106);
		case 15:
			return LanvoTra.StringManager.Instance.GetString_KR(3901107);
		default:
			return null;
		}
	}

	public string GetStringCmdStatRate(long fin_cmd_intpar1)
	{
		long limitrate = 10;
		long var_rate = 0;
		long total = 0;
		
		// GM players get a base rate of 50 instead of 10.
		if (CSPlayer.Instance.IsGM())
		{
			limitrate = 50;
		}
		
		var_rate = fin_cmd_intpar1;
		
		// Values of 20 or more get a bonus of 10. For a non-GM with 25, var_rate is 35 and total
		// is 45. The text shows 45%, then the base 10 and +35 in parentheses, each part preceded
		// by a color tag.
		if (fin_cmd_intpar1 >= 20)
		{
			var_rate = var_rate + 10;
		}
		
		total = limitrate + var_rate;
		
		System.Text.StringBuilder cmdTxt = new System.Text.StringBuilder();
		cmdTxt.Append("{C 63B553FF}");
		cmdTxt.Append(total);
		cmdTxt.Append("%{C A79A77FF}(");
		cmdTxt.Append(limitrate);
		cmdTxt.Append("{C 5B8254FF}+");
		cmdTxt.Append(var_rate);
		cmdTxt.Append("{C A79A77FF})");

		return cmdTxt.ToString ();
	}

	public long GetCMDTID(long CMDUID)
	{
		long ret_cmd_id = 0;
		// The player's own champions map to their origin ID. Any other value is taken as already
		// being a template ID and is returned unchanged.
		if (CSPlayer.Instance.IsMyChampion(CMDUID))
		{
			ret_cmd_id = CSPlayer.Instance.GetOriginCMDID(CMDUID);
		}
		else
		{
			ret_cmd_id = CMDUID;
		}
		return ret_cmd_id;
	}
}
