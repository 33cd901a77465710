#region Copyright

//=============================================================================
//				Slotgame Mobile Server
//=============================================================================
// Table 예약 Class!
// 싱글톤으로 .Instance로 접근 후 자기꺼 등록(.reserve), 취소 요청(.cancel)
// Check()에서 취소 요청을 처리하고, 등록된 컨텐츠마다 Check 결과에 따라 유지하거나 삭제한다.
//=============================================================================
#endregion

#region Using
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA.Reservation.ContentsEvent;
#endregion

namespace RENNOTIA.Reservation
{
    /// <summary>
    /// Registry of reserved contents keyed by ContentsEnum. cancel only queues a removal; Check
    /// applies the queue first, then asks each remaining entry for its status.
    /// </summary>
    public class Reservation
    {
	    public Dictionary<ContentsEnum,IContentsInfo> contents = new Dictionary<ContentsEnum,IContentsInfo>();

	    public Queue<ContentsEnum> cancelcontents = new Queue<ContentsEnum>();
	    
	    /// <summary>
	    /// Created on first access, with no locking.
	    /// </summary>
	    static public Reservation Instance
	    {
            get
            {
                if (instance == null) instance = new Reservation();

                return instance;
            }
	    }

	    static private Reservation instance;
	    
	    public Reservation()
	    {

	    }

	    public void reserve(ContentsEnum contentsID, IContentsInfo cinfo)
	    {
		    // A second reserve for the same ID is ignored, keeping the first info.
		    if(contents.ContainsKey(contentsID))
		    {
                Debug.Log("Already reservation contentsID:" + contentsID);
			    return;
            }

            Debug.Log(" Reserve Success! contentsID:" + contentsID);

		    contents.Add(contentsID,cinfo);
        }

        /// <summary>
        /// Removal waits for Check, so IsReserved stays true until then. Reserving the same ID
        /// again before Check is rejected as a duplicate, and Check then removes the entry.
        /// </summary>
        public void cancel(ContentsEnum contentsID)
	    {		    
		    cancelcontents.Enqueue(contentsID);
        }

	    void remove(ContentsEnum contentsID)
	    {
		    if(contents.ContainsKey(contentsID))
		    {
			    contents.Remove(contentsID);
		        Debug.Log("Cancel Reservation. contentsID:" + contentsID);
                return;
            }

            // Reached when an ID was cancelled twice or never reserved.
            Debug.Log("Error : There is no Reservation. contentsID:" + contentsID);
        }

	    public bool IsReserved(ContentsEnum contentsID)
	    {
		    if(contents.ContainsKey(contentsID))
			    return true;//success

		    return false;//fail 
        }

        public void Check()
        {
            foreach (ContentsEnum content in cancelcontents)
            {
                remove(content);
            }

            cancelcontents.Clear();

            // SUCCESS and FAIL keep the entry. CANCEL removes it and ends the pass, and so does
            // any other result, so entries after it are not checked until the next call.
            foreach (KeyValuePair<ContentsEnum,IContentsInfo> rule in contents)
            {
                switch (rule.Value.Check())
                {
                    case ContentsEnumResult.SUCCESS : break;
                    case ContentsEnumResult.FAIL : break;
                    case ContentsEnumResult.CANCEL :
                        Debug.LogError("Canceled(Removed) contentsID:" + rule.Key.ToString());
                        contents.Remove(rule.Key);
                        return;//*Remove하고 반복문을돌면 오류 발생하니깐 체크 1회에 1개의 Cancel만 가능
                    default : return; 
                }
            }
        }
    }
}
