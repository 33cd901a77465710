/*
 * One-step phase that shows a help text board and reserves a mouse-cursor move call with Number 1
 * after 0.12 seconds. It uses a different text id on mobile and closes immediately.
 */
using UnityEngine;

public class TPhase_1 : EventHandlerBase 
{
    public TPhase_1()
	{
	}

    protected override void InitHandler()
	{
		FunctionList.Add(new FNHandler(NewLINE_01));
	}

	void NewLINE_01(int i)
	{
        BtnClickEnable = true;
        int MSG_TEXTID = 3900205;
        if (GlobalConfig.Instance.IsMobile())
        {
            MSG_TEXTID = 3900825;
        }
        string texttip = LanvoTra.StringManager.Instance.GetString_KR(MSG_TEXTID);

        CSTextBoardManager.Instance.OnTextBoard(TextBoardType.NormalDesc, texttip, 4.8f, CSColors.TextBoarSystemColor, null, 7.5f, 0);

        SGTimer.ReserveFunctions(0.12f, "OpenMouseCursorMove", CSPlayer.Hash("Number", 1));

        Close();
	}


}
