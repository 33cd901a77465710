/*
 * Two steps. The first shows quest message Com1 with the player's leader origin id as the command
 * id and sets the button gate. The second opens the second battle tutorial UI and closes the
 * handler.
 */
using UnityEngine;

public class TPhase_dongTak2 : EventHandlerBase 
{
    public TPhase_dongTak2()
    {
    }

    protected override void InitHandler()
    {
        FunctionList.Add(new FNHandler(NewLINE_01));
        FunctionList.Add(new FNHandler(NewLINE_02));    
    }

    void NewLINE_01(int i)
    {
        long nPlayerCMDID = CSPlayer.Instance.GetLeaderOriginID();
        MsgSystem.Instance.OnMsgSetCmd("TSYS_Quest_10302_Com1", nPlayerCMDID);

        BtnClickEnable = true; 
    }

    void NewLINE_02(int i)
    {
        MelbeTra.GUIManager.Instance.OpenBattleTutorialUI2();

        Close();

    }
}
