/*
 * Registers a single step that sends TSYS_Quest_00170_Fin1 with the leader's origin ID. Only while
 * the background map state is BGMapS_MYCity, it also highlights the 5133_BTN_GoToWar button in the
 * HUD top decoration window.
 */
using UnityEngine;

public class Quest_00170_Fin : EventHandlerBase
{
    public Quest_00170_Fin()
    {

    }
    protected override void InitHandler()
    {
        FunctionList.Add(LINE_001);
    }

    void LINE_001(int i)
    {
        if (CSUtils.IsDebug())
        {
           Debug.Log("TSYS_Quest_00170_Fin1 : LINE_001");
        }
        long LeaderAID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_00170_Fin1", LeaderAID);

        if (CSBackGroundViewController.Instance.CurBGMapState == BGMapState.BGMapS_MYCity)
        {
            // The window path is resolved through UIPathInfo before the highlight call.
            string strUIPath = UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/HUDMainUI/5133_WIN_MainDeco_Top");
            MelbeTra.GUIManager.Instance.HighLightControl<BitButton>(strUIPath, "5133_BTN_GoToWar", GlobalVar.CONST_TUTORIAL_TEMPQUESTID_LN);
        }
        // This is set on both paths, whether or not the highlight ran.
        BtnClickEnable = true;
        
    }
};
