/*
 * Delays a TMSG and then hands it to SGTimerHandler.Instance.OnMsg. Each LaunchTimer or
 * ReserveFunctions call creates its own GameObject carrying an SGTimer, whose Pause coroutine
 * waits, dispatches once and then destroys that object, so timers share no state. Reserved
 * functions are wrapped as RESERVED_FUNCTIONS messages whose args carry FNName, and their object
 * is named "Timer_" plus that name so CancelReserveFunctions can find and destroy it before it
 * fires.
 */
using UnityEngine;
using System.Collections;
using LanvoTra;

/// <summary>
/// 원하는 동작을 SGTimerHandler에 넘겨준다.
/// SetTimer를 호출해 패킷을 던지면서 일정 시간 sec를 준다.
/// sec만큼 지나고 당신의 패킷을 SGTimerHandler에게 넘겨준다.
/// 당신은 오로지 SetTimer에 대한 호출만 신경쓰면 된다.
/// </summary>
public class SGTimer : MonoBehaviour
{
    protected float tempTime;
    protected TMSG tempMSG;

    public static void CancelReserveFunctions(string FNName)
    {
        // GameObject.Find returns a single object, so with several pending reservations of one
        // name each call cancels one; destroying it stops its coroutine before dispatch.
        GameObject oldGameObject = GameObject.Find("Timer_" + FNName);
        if (oldGameObject != null)
        {
            Destroy(oldGameObject, 0);
        }
    }


    // 예약함수 실행
    public static void ReserveFunctions(float time, string FNName, Hashtable args = null)
    {
        SGTimer t = GetNewTimer(FNName);
        TMSG m = new TMSG();
        if (args == null)
            args = iTween.Hash();

        // Writes into the caller's Hashtable, and Hashtable.Add throws if it already holds an
        // FNName key.
        args.Add("FNName", FNName);

        m.SetParameter(TMSG.TMSG_ID.RESERVED_FUNCTIONS, args);
        t.SetTimer(time, m);
    }

    // <param name="time">보내진 메세지를 실행할 시간</param>
    // <param name="msg">쓰레드로 보낼 메세지</param>
    public static void LaunchTimer(float time, TMSG msg)
    {
        SGTimer t = GetTimer();
        t.SetTimer(time, msg);
    }

    protected static SGTimer GetTimer()
    {
        GameObject nullGameObject = new GameObject();
        SGTimer timer = (SGTimer)nullGameObject.AddComponent(typeof(SGTimer));

        return timer;
    }

    protected static SGTimer GetNewTimer(string TimerName)
    {
        GameObject nullGameObject = new GameObject();
        nullGameObject.name = "Timer_" + TimerName;
        SGTimer timer = (SGTimer)nullGameObject.AddComponent(typeof(SGTimer));

        return timer;
    }

    protected void SetTimer(float time, TMSG msg)
    {
        // Negative delays become 0, and at 0 Pause skips the wait, so the message is dispatched
        // inside this StartCoroutine call.
        if (time < 0f) time = 0f;

        tempTime = time;
        tempMSG = msg;

        StartCoroutine("Pause");
    }

    IEnumerator Pause()
    {
        if (tempTime > 0)
            yield return new WaitForSeconds(tempTime);

        try
        {
            LanvoTra.SGTimerHandler.Instance.OnMsg(tempMSG);
        }
        catch (System.Exception e)
        {
            string reservedFunctionName = "?";
            try
            {
                Hashtable args = (tempMSG != null) ? tempMSG.GetArgs() : null;
                if (args != null && args.Contains("FNName"))
                    reservedFunctionName = (string)args["FNName"];
            }
            catch
            {
            }
            CSClientErrorReporter.ReportAndLog(
                "[TIMER] reserved function failed fn=" + reservedFunctionName +
                " delay=" + tempTime +
                " obj=" + ((gameObject != null) ? gameObject.name : "(null)") +
                "\n" + e.ToString());
        }
        finally
        {
            if (gameObject != null)
                Destroy(gameObject);
        }
    }
}
