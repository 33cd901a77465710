/*
 * Stores a player's command values in InventoryBase and derives a remaining time from one of them.
 * After DB data is loaded, a list update setting key 22605 to 0 also resets key 24010 to 0. The
 * time helpers read the timestamp under 22606, subtract the synced server time and report the
 * result as a flag, seconds or text, treating anything not in the future as expired.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MelbeTra;
using LanvoTra;
using LanvoTra.PlayerData;

namespace LanvoTra.PlayerData
{
    //인벤 구현 참조
	//유저데이터
	public class UserCommand : InventoryBase
	{
		public UserCommand()
		{
		}
		
		/// <summary>
		/// 단품 저장 스타일
		/// </summary>		
		public override void Update(long var, long Val, out bool IsNew)
		{
			base.Update(var, Val, out IsNew);
		}
				
		/// <summary>
		/// 리스트 저장 스타일
		/// </summary>
		public override void UpdateDataPair(List<VarDataPair> DataList)
	  	{
	  		base.UpdateDataPair(DataList);

            if (CSPlayer.Instance.IsDBDataDownLoaded == false) return;

            for( int i = 0; i < DataList.Count; i++ )
	  		{
                VarDataPair xVal = DataList[i];

                if( xVal.Var == 22605 && xVal.Value == 0 ) //군사력
                {
                    // Goes through this class's Update, which forwards to the base store; IsNew is
                    // discarded.
                    this.Update(24010, 0, out System.Boolean IsNew);
                }
	  		}
	  	}		

        private TimeSpan GetLeftTimeSpan()
        {
            long leftTime = 0;
            GetData(22606, out leftTime);
            // Converted like the log timestamps, so the span turns negative once that moment
            // passes.
            DateTime dtL = CSUtils.GetConvertedDateTimeFromLong(leftTime);
            TimeSpan remainingTimeL = dtL - CSPlayer.Instance.GetCurSyncTime();
            return remainingTimeL;
        }

        public bool IsLeftTime()
        {
            TimeSpan remainingTimeL = GetLeftTimeSpan();

            if( remainingTimeL.CompareTo(TimeSpan.Zero) > 0 ) return true;

            return false;
        }

        public double GetLeftTimeSec()
        {
            TimeSpan remainingTimeL = GetLeftTimeSpan();

            // Expired or exactly-zero spans return 0; 90 seconds left returns 90.0.
            if (remainingTimeL.CompareTo(TimeSpan.Zero) > 0) return remainingTimeL.TotalSeconds;

            return 0;
        }

        public string GetLeftTimeStr()
        {
            TimeSpan remainingTimeL = GetLeftTimeSpan();

            if (remainingTimeL.CompareTo(TimeSpan.Zero) > 0)
            {
                return CSUtils.Instance.GetTimeStr( remainingTimeL );
            }

            // Empty string, not "0", once no time remains.
            return string.Empty;
        }
	}
	
}
