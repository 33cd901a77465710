/*
 * Eleven-step event handler whose steps are added to FunctionList in order LINE_001 through
 * LINE_011. Each LINE_nnn up to ten sends the QSYS_10004_Fin message key with the matching number.
 * Steps one to nine use OnMsgSetCmd with a mix of the leader's origin ID and the fixed IDs 216 and
 * 5078. From step seven to step nine, each also passes the player's AID as a second argument. Step
 * ten sends its key with no arguments. The last step asks CSPlayer to finish quest table ID 10107
 * and then calls Close.
 */
using UnityEngine;
using UnityEngine.UI;


public class QSYS_10004_Fin_SP : EventHandlerBase
{

    public QSYS_10004_Fin_SP()
    {
    }

    /// <summary>
    /// Add order sets each step's position in FunctionList, so inserting or reordering here shifts
    /// which step sits at each index.
    /// </summary>
    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
        FunctionList.Add(LINE_003);
        FunctionList.Add(LINE_004);
        FunctionList.Add(LINE_005);
        FunctionList.Add(LINE_006);
        FunctionList.Add(LINE_007);
        FunctionList.Add(LINE_008);
        FunctionList.Add(LINE_009);
        FunctionList.Add(LINE_010);
        FunctionList.Add(LINE_011);


    }



    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_001");
        }

        // Passes the fixed ID 216 where most steps pass the leader's origin ID. This is also the
        // only step in the class that sets BtnClickEnable.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin1", 216L);

        BtnClickEnable = true;
    }


    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_002");
        }

        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin2", aID);
    }

    void LINE_003(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_003");
        }

        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin3", 5078L);
    }


    void LINE_004(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_004");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin4", aID);
    }


    void LINE_005(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_005");
        }

        // Same fixed ID 5078 that steps three, seven and nine pass.
        long cPlayerOriginID = 5078L;

        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin5", cPlayerOriginID);
    }

    void LINE_006(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_006");
        }
        long aID = CSPlayer.Instance.GetLeaderOriginID();

        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin6", aID);
    }

    void LINE_007(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_007");
        }
        long cPlayerOriginID = 5078L;
        long aID = CSPlayer.Instance.GetAID();

        // Two-ID form: the fixed ID 5078 first, then the player's AID from GetAID.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin7", cPlayerOriginID, aID);
    }

    void LINE_008(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_008");
        }
        long leaderOriginID = CSPlayer.Instance.GetLeaderOriginID();
        long aID = CSPlayer.Instance.GetAID();


        // Same two-ID form as steps seven and nine, but the first argument is the leader's origin
        // ID instead of the fixed ID.
        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin8", leaderOriginID, aID);
    }

    void LINE_009(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_009");
        }
        long cPlayerOriginID = 5078L;
        long aID = CSPlayer.Instance.GetAID();


        MsgSystem.Instance.OnMsgSetCmd("QSYS_10004_Fin9", cPlayerOriginID, aID);
    }
    void LINE_010(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("QSYS_10004_Fin_SP : " + "LINE_010");
        }

        // Uses OnMsg rather than OnMsgSetCmd, so no ID accompanies this key.
        MsgSystem.Instance.OnMsg("QSYS_10004_Fin10");
    }

    void LINE_011(int i)
    {
        // Quest table ID 10107 is a literal here, not derived from the handler's own number. This
        // step does no debug logging and calls Close right after the finish request.
        long aQuestTableID = 10107L;

        CSPlayer.Instance.ReqFinishQuest(aQuestTableID);

        Close();
    }

}
