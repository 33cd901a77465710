/*
 * Rank records. CSRank holds an account ID, an accumulated value and an order, and its extra
 * update overloads and list methods do nothing or return null. CSGDunRank adds a max floor and
 * exp, CSPDunRank keeps per-dungeon weekly and all-time bests, and CSPDunWeek is a separate record
 * of time, level and order.
 */
using System.Collections.Generic;
using LanvoTra;

//순위 툴
//순위 타입
public class CSRank
{
	public enum RankType
	{
		_Fame = 0,			//명성
		_Justice,			//정의
		_Pvp,				//대전
		_PDun,				//개인던전
		_GDun,				//길드던전
		_WeekFame,			//주간명성
		_WeekJustice,		//주간정의
		_WeekPDun,			//주간개인던전
		_ShareFreewar,		//양계장
		_JobGrade,
		_Arena,
		_Arena_v2,
		/// <summary>
		/// _Default is 12; the aliases after it take the values of the entries they name, so they
		/// do not shift the numbering.
		/// </summary>
		_Default,			//기본값
		_Hero = _Fame, _PDungeonBest = _PDun, _PDungeonWeek = _WeekPDun, _GDungeon = _GDun,
	};

	public CSRank(long aID, long accValue, long order)
	{
		AID = aID;
		AccValue = accValue;
		Order = order;
	}

	public long AID { get; set; }
	public long AccValue { get; set; }
	public long Order { get; set; }

	public virtual void UpdateCSRank(long accValue, long order)
	{
		AccValue = accValue;
		Order = order;
	}

	public virtual void UpdateCSRank(long dunOID, long time, long level)
	{
	}

	public virtual void UpdateCSRank(long dunOID, long time, long level, long order)
	{
	}

	public virtual List<long> GetRankList()
	{
		return null;
	}

	public virtual void RankList_Clear()
	{
	}
};

//길드 던전
public sealed class CSGDunRank : CSRank
{
	public CSGDunRank(long aID, long order, long maxFloor, long exp)	// maxFloor 는 CSDunRecord / exp 는 CSGDunRank 에만 존재
		:base(aID, 0, order)
	{
		MaxFloor = maxFloor;
		Exp = exp;
	}

	public long MaxFloor { get; set; }
	public long Exp { get; set; }

	public override void UpdateCSRank(long order, long maxFloor, long exp)
	{
		// Goes through the two-argument update, so AccValue becomes 0 and Order takes the order
		// argument.
		UpdateCSRank(0, order);
		MaxFloor = maxFloor;
		Exp = exp;
	}
};

//개인 던전
public sealed class CSPDunRank : CSRank
{
	public CSPDunRank(long dunOID, long weekBest, long best)
		:base(0, 0, 0)
	{
		DunOID = dunOID;
		WeekBest = weekBest;
		Best = best;
	}

	public long DunOID { get; set; }
	public long WeekBest { get; set; }
	public long Best { get; set; }

	/// <summary>
	/// Overriding the two-argument update means this update never changes AccValue or Order, which
	/// the constructor sets to 0.
	/// </summary>
	public override void UpdateCSRank(long weekBest, long best)
	{
		WeekBest = weekBest;
		Best = best;
	}
};

//개이 던전 주간
public sealed class CSPDunWeek
{
	public CSPDunWeek(long aID, long time, long level, long order)
	{
		AID = aID;
		Time = time;
		Level = level;
		Order = order;
	}

	public long AID { get; set; }
	public long Time { get; set; }
	public long Level { get; set; }
	public long Order { get; set; }

	public void UpdateCSPDunWeek(long time, long level, long order)
	{
		Time = time;
		Level = level;
		Order = order;
	}
};
