/*
 * Runs a scripted sequence of steps on a Unity object. A subclass fills FunctionList in
 * InitHandler, and Start runs step 0 at once. Each later step runs when RequestNext is called,
 * which Update does on a mouse release, or all remaining steps run together through
 * AutoRequestNext. CurrentFunctionIndex holds the index of the next step to run. When the list is
 * used up, Close clears the player's IsESSOpened flag, sends EndOFESS and destroys the object.
 * _isClosed makes any repeated Close return early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventHandlerBase : MonoBehaviour
{
    /// <summary>
    /// Each step receives its own list index as its argument.
    /// </summary>
    protected delegate void FNHandler(int i);
    protected List<FNHandler> FunctionList;
    protected bool IsInit = false;
    protected bool _enable = false;
    protected bool _isAnyClickEnable = false;
    protected bool IsAnyClickEnable { get { return _isAnyClickEnable; } set { _isAnyClickEnable = value; } }
    protected bool BtnClickEnable { get { return _enable; } set { _enable = value; } }
    /// <summary>
    /// Index of the next step to run: 1 after Start, and equal to FunctionList.Count once every
    /// step has started.
    /// </summary>
    protected int CurrentFunctionIndex = 0;

    /// <summary>
    /// Assigned lazily from the shared static counter on first read, so ids follow the order of
    /// first access. Reading handler A and then B gives 1 and 2, and later reads return the same
    /// value.
    /// </summary>
    public int ESSId { get { if (_essId == 0) { s_nextEssId++; _essId = s_nextEssId; } return _essId; } }
    public int CurrentStep { get { return CurrentFunctionIndex; } }
    /// <summary>
    /// Returns -1 until Init has created the list; OpenedSeconds likewise returns -1 until Start
    /// records _openTime.
    /// </summary>
    public int StepCount { get { return FunctionList != null ? FunctionList.Count : -1; } }
    public float OpenedSeconds { get { return _openTime > 0f ? Time.realtimeSinceStartup - _openTime : -1f; } }

    private static int s_nextEssId = 0;
    private int _essId = 0;
    private float _openTime = 0f;
    private bool _isClosed = false;

	// Use this for initialization
	void Start ()
    {
        _openTime = Time.realtimeSinceStartup;
        CSPlayer.Instance.IsESSOpened = true;

        Init();

        // Step 0 runs here outside RunStep's catch, and the index moves to 1 only after it
        // returns. InitHandler must therefore register at least one step.
        FunctionList[CurrentFunctionIndex].Invoke(CurrentFunctionIndex);
        CurrentFunctionIndex++;

        MelbeTra.GUIManager.Instance.Close_5521_WIN_MissionLeft();
        MelbeTra.GUIManager.Instance.DeleteQuestDialogPvpUI();
        MelbeTra.GUIManager.Instance.Close_5129_WIN_Building();
        CSSceneController.Instance.ClearArrowBtns();
    }

    virtual protected void InitHandler()
    {

    }

    private void Init()
    {
        if (IsInit == true)
            return;

        IsInit = true;
        FunctionList = new List<FNHandler>();
        InitHandler();
    }

    public void RequestNext()
    {
        // Clicks are ignored until a step or Update turns this on; each subclass here does so in
        // its first step.
        if (BtnClickEnable == false)
            return;

        MsgSystem.Instance.DeleteCurTutorialMsgUI();

        if (CurrentFunctionIndex < FunctionList.Count)
        {
            // The index advances before the step runs, so a step that calls Close or RequestNext
            // sees the next index. With 3 steps, Start runs step 0, the first two clicks run steps
            // 1 and 2, and the third click closes.
            int step = CurrentFunctionIndex;
            CurrentFunctionIndex++;
            RunStep(step);
        }
        else
        {
            Close();
        }
    }

    // ESS 스텝 핸들러 내부에서 발생한 예외를 삼켜 시퀀스가 멈추지 않도록 한다.
    private void RunStep(int step)
    {
        try
        {
            FunctionList[step].Invoke(step);
        }
        catch (Exception e)
        {
            CSClientErrorReporter.ReportAndLog("[ESS] step failed ess=" + GetType() + " step=" + step + "/" + FunctionList.Count + "\n" + e);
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

            // Runs every remaining step without waiting for clicks. A step that calls Close does
            // not stop this loop, and the final Close below then returns at once.
            if (FunctionList == null || CurrentFunctionIndex >= FunctionList.Count)
                break;

            int step = CurrentFunctionIndex;
            CurrentFunctionIndex++;
            RunStep(step);
        }

        Close();
    }

    void Update()
    {
        if (IsAnyClickEnable == true)
        {
            if (Input.GetMouseButtonUp(0))
            {
                // A mouse release counts as a click even if no step has enabled clicks yet.
                if (BtnClickEnable == false)
                    BtnClickEnable = true;

                RequestNext();
            }
        }
    }

    // 종료 경로가 겹쳐도 1회만 처리한다 (이중 EndOFESS 방지).
    public void Close()
    {
        if (_isClosed)
            return;
        // Set before any work, so a second Close reached from a step, a click or AutoRequestNext
        // returns early.
        _isClosed = true;

        try
        {
            if (CSUtils.IsDebug())
                Debug.Log("ehander ESS Close");

            CSPlayer.Instance.IsESSOpened = false;
            CSPlayer.Instance.EndOFESS(0L);
        }
        catch (Exception e)
        {
            CSClientErrorReporter.ReportAndLog("[ESS] Close failed ess=" + GetType() + "\n" + e);
        }
        finally
        {
            // 서버 명령 실패여도 ESS UI는 반드시 파괴
            Destroy(gameObject);
        }
    }
    
    
    public GameObject AllocImage(string imagepath, int xPos, int yPos, int zPos, int width, int height, bool ForceFromResouce)
    {
        // Passes this handler's gameObject and a fixed 1f along with the caller's arguments.
        return ResourceMgr.Instance.AllocImage(gameObject, imagepath, xPos, yPos, zPos, width, height, ForceFromResouce, 1f);
    }
}
