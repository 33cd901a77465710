/*
 * Three-step event handler, and every step sends a message with the leader's origin ID. The first
 * step sends TSYS_Quest_00017_Ing1 and sets BtnClickEnable. The second and third steps both send
 * the same key, TSYS_Quest_00017_Ing2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_00017_Ing : EventHandlerBase {

	public Quest_00017_Ing()
	{
    }

    protected override void InitHandler()
	{
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
    }


    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00017_Ing : " + "LINE_001");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00017_Ing1", aID);

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00017_Ing : " + "LINE_002");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        // This key is repeated verbatim by the next step, so the same message is sent twice in a
        // row.
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00017_Ing2", aID);
    }

    /// <summary>
    /// Differs from LINE_002 only in its debug log label.
    /// </summary>
    void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00017_Ing : " + "LINE_003");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00017_Ing2", aID);
    }

}
