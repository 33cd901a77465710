/*
 * Holds fixed sprite layout tables for four battle position groups and answers position and
 * start-coordinate queries from them. Instance reuses a SpritePositionInfoMgr found in the scene
 * or creates one, then fills the tables through Init on that first access. Each table holds 11
 * SpritePositionInfo entries: entry 0 has a large x and the others small x values. GetStartXPos
 * places slot n by shifting the side's start X by the gap between entry 0 and entry n, while
 * GetSpritePositionInfo returns the entry itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpritePositionInfoMgr : MonoBehaviour 
{
	static SpritePositionInfoMgr _instance;
	public static SpritePositionInfoMgr Instance 
	{
		get
		{
            if ( _instance == null)
			{
				// Init runs only when the cached reference was null, and it fills a scene object
				// found here as well as a newly created one.
				_instance = FindObjectOfType(typeof(SpritePositionInfoMgr)) as SpritePositionInfoMgr;
				if (_instance == null) 
				{
					GameObject go = new GameObject("SpritePositionInfoMgr");
                    _instance = go.AddComponent<SpritePositionInfoMgr>();
				}
				_instance.Init();
			}
			
			return _instance;
		}
	}
	
	public class SpritePositionInfo
	{
		private Vector3 _mosSpritePostion;
		/// <summary>
		/// Original size is 320 in every entry; desired size follows z, with 360 at z -1.
		/// </summary>
		public float DesiredSizeX;
		public float OriginalSizeX;
		public float DesiredSizeY;
		public float OriginalSizeY;
		public SpritePositionInfo ( long x , long y , long z , float dsx , float osx , float dsy , float osy )
		{
			_mosSpritePostion = new Vector3 ( x , y , z );
			DesiredSizeX = dsx;
			OriginalSizeX = osx;
			DesiredSizeY = dsy;
			OriginalSizeY = osy;
		}
		public Vector3 MosSpritePostion
		{
			get{ return _mosSpritePostion ;}
		}
		/// <summary>
		/// Changes the position in place, and SpritePositionInfo is a class, so every holder of an
		/// entry from GetSpritePositionInfo sees the change.
		/// </summary>
		public void SetMosSpritePostion( long x , long y , long z )
		{
			_mosSpritePostion.x = x;
			_mosSpritePostion.y = y; 
			_mosSpritePostion.z = z;
		}
	}
	
	// 캐릭터 일반 공격을 제외하고 몬스터를 소환하는 스킬중 가장 크기가 큰 스킬의 스킬 크기 캐릭터수에 마진 1을 더한다.
	public static readonly int MOSBattleObjectCount = 11;
	
	/// <summary>
	/// Has no initialiser, so it is 0; Left slot 1 gets 0 - (560 - 9) = -551.
	/// </summary>
	private readonly int LeftStartXPos;
	/// <summary>
	/// Built from DefaultXResolution minus 350; GetStartYPos returns it for both Left and
	/// LeftOtherTeam.
	/// </summary>
	private readonly int LeftStartYPos = MainScreenController.DefaultXResolution - 350;
	
	private readonly int RightStartXPos = 4000;
	private readonly int RightStartYPos = MainScreenController.DefaultYResolution - 350;
	
	private readonly int LeftEnemyStartXPos = 2576;
	private readonly int RightMyTeamStartXPos = 1124;

    /// <summary>
    /// Index 0, or an index at or past the list end, returns StartPos unchanged; other indexes
    /// subtract x[0] - x[index], truncated to int. A negative index passes the check and list
    /// indexing throws. Example, Right list index 1: 4000 - (3350 - 859) = 1509.
    /// </summary>
    private int GetRelativeXPos(List<SpritePositionInfo> htable, int index, int StartPos)
    {
        int ret = 0;
        if (index!=0 && index < htable.Count) 
		{
    		SpritePositionInfo spi = htable[0] as SpritePositionInfo;
    		SpritePositionInfo spi2 = htable[index] as SpritePositionInfo;
    
            int dif = (int)(spi.MosSpritePostion.x - spi2.MosSpritePostion.x);
            ret = StartPos - dif;		
		}
        else
        {
            ret =StartPos;
        }
        return ret;
    
    }

	/// <summary>
	/// Left, LeftOtherTeam and RightMyTeam each have their own table and start X; any other type,
	/// Right included, uses the Right table with start 4000. Example, RightMyTeam slot 1: 1124 -
	/// (760 - 183) = 547.
	/// </summary>
	public int GetStartXPos( CSBattleObjectMgr.PositionType positionType , int index )
    {
		if (positionType == CSBattleObjectMgr.PositionType.Left)
			return GetRelativeXPos(m_LeftSpritePositionMgr, index, LeftStartXPos);
		else if (positionType == CSBattleObjectMgr.PositionType.LeftOtherTeam)
			return GetRelativeXPos(m_LeftEnemySpritePositionMgr, index, LeftEnemyStartXPos);
		else if (positionType == CSBattleObjectMgr.PositionType.RightMyTeam)
			return GetRelativeXPos(m_RightMyTeamSpritePositionMgr, index, RightMyTeamStartXPos);

		return GetRelativeXPos(m_RightSpritePositionMgr, index, RightStartXPos);
    }
	
	/// <summary>
	/// Y depends only on the side: both left types get LeftStartYPos and every other type gets
	/// RightStartYPos.
	/// </summary>
	public int GetStartYPos( CSBattleObjectMgr.PositionType positionType )
	{
		if ( positionType == CSBattleObjectMgr.PositionType.Left)
			return LeftStartYPos;
		else if ( positionType == CSBattleObjectMgr.PositionType.LeftOtherTeam)
			return LeftStartYPos;
		else if ( positionType == CSBattleObjectMgr.PositionType.RightMyTeam)
			return RightStartYPos;
		
		return RightStartYPos;
	}
	
	/// <summary>
	/// One table per position group; only Init adds entries to them.
	/// </summary>
	private List<SpritePositionInfo> m_LeftSpritePositionMgr = new List<SpritePositionInfo>();
	private List<SpritePositionInfo> m_RightSpritePositionMgr = new List<SpritePositionInfo>();
	
	private List<SpritePositionInfo> m_LeftEnemySpritePositionMgr = new List<SpritePositionInfo>();
	private List<SpritePositionInfo> m_RightMyTeamSpritePositionMgr = new List<SpritePositionInfo>();
	
    
    /// <summary>
    /// Indexes of 11 or more are logged in debug builds and replaced by 0, so callers get entry 0
    /// instead of an error. A negative index passes the Count check and then throws
    /// ArgumentOutOfRangeException. An unlisted type or short table returns null after an error
    /// log.
    /// </summary>
    public  SpritePositionInfo GetSpritePositionInfo( long longindex , CSBattleObjectMgr.PositionType positionType )
    {
        int index = (int)longindex;
        if ( index >= MOSBattleObjectCount )
        {
            if(CSUtils.IsDebug())
               Debug.Log("CriticalError Index Error " + index );
            index = 0;
        }
        
        SpritePositionInfo spi = null;
		if( positionType == CSBattleObjectMgr.PositionType.Left)
		{
			if ( m_LeftSpritePositionMgr.Count > index )
				spi = m_LeftSpritePositionMgr[index] as SpritePositionInfo  ;
		}	
		else if( positionType == CSBattleObjectMgr.PositionType.Right)
		{
			if ( m_RightSpritePositionMgr.Count > index )
				spi = m_RightSpritePositionMgr[index] as SpritePositionInfo  ;
		}	
		else if( positionType == CSBattleObjectMgr.PositionType.LeftOtherTeam)
		{
			if ( m_LeftEnemySpritePositionMgr.Count > index )
				spi = m_LeftEnemySpritePositionMgr[index] as SpritePositionInfo  ;
		}	
		else if ( positionType == CSBattleObjectMgr.PositionType.RightMyTeam)
		{
			if ( m_RightMyTeamSpritePositionMgr.Count > index )
				spi = m_RightMyTeamSpritePositionMgr[index] as SpritePositionInfo  ;
		}
		
		if ( spi == null )
		{
			Debug.LogError(" PositionInfo is null");
		}
		
        return spi;
    }
    
    /// <summary>
    /// Example: index 3 with cmd_id 7 gives "SPName_7_i3"; the index is cast to int first.
    /// </summary>
    public string GetKeyName ( long longindex, long cmd_id )
    {
        int index = (int)longindex;
        return "SPName_" + cmd_id.ToString() + "_i" + index.ToString();
    }
	
	/// <summary>
	/// Entry 0 of each table gets its own x, y 108 and z -1. Entries 1 to 10 reuse one pattern of
	/// y, z and size, where z 2, 4, 6 and 8 go with desired sizes 190, 220, 260 and 320.
	/// </summary>
	private void Init()
	{
		long rx,ry,rz;
		long bx,by,bz;
		long myTeamBaseX = 174;
		
		// left count 11
		bx = 540; 
		by = 108;
		// rx only adjusts entry 0: 540 + (-1 * -20) gives x 560.
		rx = -1;
		
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo ( bx + (rx*-20) , by , -1 , 360 ,320 ,360 ,320) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (   9 ,  -4 ,  6 , 260 ,320 ,260 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (   20 ,  5 ,  4 , 220 ,320 ,220 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (   -5 , -14 ,  8 , 320 ,320 ,320 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (    3 , 11 ,  2 , 190 ,320 ,190 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (   -5 ,  3 ,  4 , 220 ,320 ,220 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (  -16 , -6 ,  6 , 260 ,320 ,260 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (  -30 ,-16 ,  8 , 320 ,320 ,320 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (   28 , 13 ,  2 , 190 ,320 ,190 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (  -30 ,  5 ,  4 , 220 ,320 ,220 ,320 ) );
		m_LeftSpritePositionMgr.Add ( new SpritePositionInfo (  -41 , -4  ,  6 , 260 ,320 ,260 ,320 ) );
		
		rx = 1;
		// Right own count 11
		bx = 800; 
		by = 108;
		
		// Entry 0 sits at x 760, and the rest add the Left offsets to myTeamBaseX, so slot 1 is
		// 174 + 9 = 183.
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( bx - 40 , by , -1 , 360 ,320 ,360 ,320) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX +   9 ,  -4 ,  6 , 260 ,320 ,260 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX +   20 ,  5 ,  4 , 220 ,320 ,220 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX +   -5 , -14 ,  8 , 320 ,320 ,320 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX +   3 , 11 ,  2 , 190 ,320 ,190 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX +  -5 ,  3 ,  4 , 220 ,320 ,220 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX + -16 , -6 ,  6 , 260 ,320 ,260 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX + -30 ,-16 ,  8 , 320 ,320 ,320 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX +  28 , 13 ,  2 , 190 ,320 ,190 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX + -30 ,  5 ,  4 , 220 ,320 ,220 ,320 ) );
		m_RightMyTeamSpritePositionMgr.Add ( new SpritePositionInfo ( myTeamBaseX + -41 , -4  ,  6 , 260 ,320 ,260 ,320 ) );
				
		rx = 1;
		// Right count 11
		bx = 182; 
		by = 108;
		
		long _SWJMpX = 3350;
		long _SWJMpY = 108;
		long _SWJMpZ = -1;
		long _SWJMBaseX = 840;
		
		// Each Right offset is 28 minus the matching Left offset (9 becomes 19, -41 becomes 69),
		// added to base 840.
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMpX , _SWJMpY , _SWJMpZ , 360 ,320 ,360 ,320) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 19 ,  -4 ,  6 , 260 ,320 ,260 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 8 ,  5 ,  4 , 220 ,320 ,220 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 33 , -14 ,  8 , 320 ,320 ,320 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 25 , 11 ,  2 , 190 ,320 ,190 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 33 ,  3 ,  4 , 220 ,320 ,220 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 44 , -6 ,  6 , 260 ,320 ,260 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 58 ,-16 ,  8 , 320 ,320 ,320 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 0  , 13 ,  2 , 190 ,320 ,190 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 58 ,  5 ,  4 , 220 ,320 ,220 ,320 ) );
		m_RightSpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX + 69 , -4  ,  6 , 260 ,320 ,260 ,320 ) );
		
		rx = -1;
		// Left Enemy count 11
				
		long _enemySWJMpX = 3090;
		long _enemySWJMpY = 108;
		long _enemySWJMpZ = -1;
		
		// Entry 0 sits at 3090 + 20 = 3110, and the rest put the Right offsets on base 658, so
		// slot 1 is 677 and GetStartXPos gives 2576 - (3110 - 677) = 143.
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _enemySWJMpX + (rx*-20) , _enemySWJMpY , _enemySWJMpZ , 360 ,320 ,360 ,320) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 19 ,  -4 ,  6 , 260 ,320 ,260 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 +  8 ,  5 ,  4 , 220 ,320 ,220 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 33 , -14 ,  8 , 320 ,320 ,320 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 25 , 11 ,  2 , 190 ,320 ,190 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 33 ,  3 ,  4 , 220 ,320 ,220 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 44 , -6 ,  6 , 260 ,320 ,260 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 58 ,-16 ,  8 , 320 ,320 ,320 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 0 , 13 ,  2 , 190 ,320 ,190 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 58 ,  5 ,  4 , 220 ,320 ,220 ,320 ) );
		m_LeftEnemySpritePositionMgr.Add ( new SpritePositionInfo ( _SWJMBaseX - 182 + 69 , -4  ,  6 , 260 ,320 ,260 ,320 ) );
	}
	
}
