/*
 * Allows at most _reqTimes requests within any span of _reqTerm seconds. It stores the expiry time
 * of each granted request and drops expired entries before every check.
 */
using System;
using System.Collections.Generic;

public class CSRequestTimeout
{
	private long _reqTerm;

	private long _reqTimes;

	private List<DateTime> _reqTimeList = new List<DateTime>();

	public CSRequestTimeout(long term, long time)
	{
		this._reqTerm = term;
		this._reqTimes = time;
	}

	~CSRequestTimeout()
	{
		this._reqTimeList.Clear();
	}

	public void Refresh()
	{
		this._reqTimeList.Clear();
	}

	public bool Check_ReqTime()
	{
		DateTime curSyncTime = CSPlayer.Instance.GetCurSyncTime();
		for (int i = this._reqTimeList.Count - 1; i >= 0; i--)
		{
			// Drops entries the sync time has strictly passed. With term 10 and times 2, requests
			// at 0 and 1 pass, a request at 5 fails, and a request at 10.5 passes.
			if (curSyncTime.Subtract(this._reqTimeList[i]).CompareTo(TimeSpan.Zero) > 0)
			{
				this._reqTimeList.RemoveAt(i);
			}
		}
		if ((long)this._reqTimeList.Count < this._reqTimes)
		{
			this._reqTimeList.Add(curSyncTime.AddSeconds((double)this._reqTerm));
			return true;
		}
		return false;
	}
}
