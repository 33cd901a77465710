/*
 * Registers two steps that send TSYS_Quest_00150_Com message commands with the fixed value 398.
 * The first also passes the player's own AID, not the leader's origin ID, and sets BtnClickEnable.
 */
using UnityEngine;

public class Quest_00150_Com : EventHandlerBase
{
    public Quest_00150_Com()
    {
    }
    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
        FunctionList.Add(LINE_002);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00150_Com : LINE_001");
        }
        long nQuestFinNPCID = 398;
        long lAID = CSPlayer.Instance.GetAID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00150_Com1", nQuestFinNPCID, lAID);
        BtnClickEnable = true;
    }
    void LINE_002(int i)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("Quest_00150_Com : LINE_002");
        }
        long nQuestFinNPCID = 398;
        // This second command carries only the fixed value, with no player ID.
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00150_Com2", nQuestFinNPCID);
    }
};
