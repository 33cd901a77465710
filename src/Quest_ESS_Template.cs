/*
 * Runs a numbered sequence of messages whose keys are a base id followed by 1, 2, 3 and so on, as
 * listed in the MsgSystem CSV table. Init builds the list and shows the first entry. Later steps
 * come from RequestNext, either on button input or on any click in Update, or from
 * AutoRequestNext, which plays every remaining step at once. Close ends the sequence only once,
 * clears the player's open flag and destroys the object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Quest_ESS_Template : MonoBehaviour
{
    protected List<string> MSGList;
    protected bool IsInit;

    protected bool _enable = false;
    protected bool _isAnyClickEnable = false;

    protected int CurrentFunctionIndex;
    private static int s_nextQuestEssId = 0;
    private int _essId = 0;
    private string _msgsID = string.Empty;
    private float _openTime = 0.0f;
    private bool _isClosed;

    /// <summary>
    /// Assigned lazily from a static counter shared by all instances, so ids follow the order of
    /// first reads, not creation: the first instance read gets 1, the next gets 2.
    /// </summary>
    public int ESSId
    {
        get
        {
            if (_essId == 0)
            {
                ++s_nextQuestEssId;
                _essId = s_nextQuestEssId;
            }
            return _essId;
        }
    }

    public string MsgsID
    {
        get { return _msgsID; }
    }

    public int CurrentStep
    {
        get { return CurrentFunctionIndex; }
    }

    public int StepCount
    {
        // Returns -1 until Init has built the list.
        get  { return MSGList != null ? MSGList.Count : -1; }
    }

    public float OpenedSeconds
    {
        // Returns -1 until Init records the open time.
        get { return _openTime > 0.0f ? Time.realtimeSinceStartup - _openTime : -1.0f; }
    }

    public void Init(string MSGS_ID)
    {
        if (false == IsInit)
        {
            MSGList = new List<string>();
            _msgsID = MSGS_ID;
            _openTime = Time.realtimeSinceStartup;
            CSPlayer.Instance.IsESSOpened = true;


            IsInit = true;
            // Probes keys base+1 through base+29 and stops at the first one with a negative
            // command id. For base "Q" it checks "Q1", "Q2" and so on, so at most 29 steps are
            // listed, and a gap ends the list.
            for (int i = 1; i < 30; i++)
            {
                var msg = MSGS_ID + i.ToString();
                long cmd = CSVDataParser.Instance.GetCSVIntData("MsgSystem", "MSGS_CMDID", msg);
                
                if (cmd < 0)
                    break;

                MSGList.Add(msg);
            }

            // FirstFns shows entry 0, then the index moves to 1 so the next request continues with
            // the second entry.
            FirstFns();
            ++CurrentFunctionIndex;
        }
    }

    public void RequestNext()
    {
        if (BtnClickEnable)
        {
            MsgSystem.Instance.DeleteCurTutorialMsgUI();
            // Once every entry has been shown, the next request closes the sequence instead of
            // showing anything.
            if (CurrentFunctionIndex >= MSGList.Count)
            {
                Close();
            }
            else
            {
                bool result = false;
                if (false == result)
                {
                    // The index advances before the step runs, so a step that throws is reported
                    // by RunStep and skipped rather than repeated.
                    int step = CurrentFunctionIndex;
                    CurrentFunctionIndex++;
                    RunStep(step);
                }
            }
        }
    }

    private void RunStep(int step)
    {
        try
        {
            CallNextMsg(MSGList[step]);
        }
        catch (Exception e)
        {
            CSClientErrorReporter.ReportAndLog("[ESS] quest step failed step=" + step + "/" + MSGList.Count + "\n" + e);
        }
    }

    public void AutoRequestNext()
    {

        while (true)
        {
            try
            {
                MsgSystem.Instance.DeleteCurTutorialMsgUI();
            }
            catch (Exception e)
            {
                CSClientErrorReporter.ReportAndLog("[ESS] DeleteCurTutorialMsgUI failed\n" + e);
            }

            // The loop ends when the list is missing or fully shown, and Close runs after it in
            // both cases.
            if ((MSGList == null) || (CurrentFunctionIndex >= MSGList.Count))
                break;

            int step = CurrentFunctionIndex;
            CurrentFunctionIndex++;
            RunStep(step);
        }

        // Protect: if step failed to recover (e.g. NullReference), close anyway
        Close();
    }

    protected void FirstFns()
    {
        MelbeTra.GUIManager.Instance.DeleteQuestDialogPvpUI();

        // A missing or empty list is reported and closes at once; Init still increments the index
        // after this returns.
        if (MSGList == null || CurrentFunctionIndex < 0 || CurrentFunctionIndex >= MSGList.Count)
        {
            CSClientErrorReporter.ReportAndLog("[ESS] empty msg list", "[ESS] empty msg list. msgsID=" + _msgsID +
                                                                        " index=" + CurrentFunctionIndex +
                                                                        " count=" + (MSGList != null ? MSGList.Count : -1));
            Close();
            return;
        }

        var MSGS_ID = MSGList[CurrentFunctionIndex];
        CallNextMsg(MSGS_ID);
    }

    protected void CallNextMsg(string MSGS_ID)
    {
        long cmd = CSVDataParser.Instance.GetCSVIntData("MsgSystem", "MSGS_CMDID", MSGS_ID);
        // For the reader command, the command id is replaced with the origin command of the value
        // stored in player data under 21063.
        if (cmd == GlobalVar.CONST_MSG_READERCMD)
        {
            long pn;
            CSPlayer.Instance.GetPlayerInfo(0).GetPlayerNormalData(21063L, out pn);
            cmd = CSPlayer.Instance.GetOriginCMDID(pn);
        }

        long aid = CSPlayer.Instance.GetAID();
        // The account id is passed twice as message arguments.
        MsgSystem.Instance.OnMsgSetCmd(MSGS_ID, cmd, new object[] {aid, aid});

        // Re-arms the click gate so the player's next input can advance the sequence.
        BtnClickEnable = true;
    }

    void Update()
    {
        if (IsAnyClickEnable)
        {
            // In any-click mode, a left-button release advances even when the button gate was off.
            if (Input.GetMouseButtonUp(0))
            {
                if (BtnClickEnable == false)
                {
                    BtnClickEnable = true;
                }
                RequestNext();
            }
        }
    }

    public void Close()
    {
        // Guards against repeated calls, for example FirstFns closing and AutoRequestNext closing
        // again.
        if (_isClosed)
            return;
        _isClosed = true;

        try
        {
            if (CSUtils.IsDebug())
                Debug.Log("Quest Template ESS Close");

            CSPlayer.Instance.IsESSOpened = false;
            CSPlayer.Instance.EndOFESS(0);
        }
        catch (Exception e)
        {
            CSClientErrorReporter.ReportAndLog("[ESS] quest Close failed\n" + e);
        }
        finally
        {
            // Placed in finally so the object is destroyed even if the player-side cleanup throws.
            GameObject.Destroy(this.gameObject);
        }
    }

    protected bool BtnClickEnable
    {
        set { _enable = value; }
        get { return _enable; }
    }

    protected bool IsAnyClickEnable
    {
        set { _isAnyClickEnable = value; }
        get { return _isAnyClickEnable; }
    }
}
