using UnityEngine;

/// <summary>
/// Holds at most one running story sequence and one quest sequence; new requests are refused while
/// one runs.
/// </summary>
public class CSEventController
{
    private static CSEventController instance;
    private EventHandlerBase LastEventHander;
    private Quest_ESS_Template LastQuestScenarioESSHandler = null;
    
    public CSEventController()
    {
    }
    
    /// <summary>
    /// Lazy plain-object singleton, not thread-safe; Unity calls come from the main thread.
    /// </summary>
    public static  CSEventController Instance
    {
        get
        {
            if(instance == null )
            {
                instance = new CSEventController();
            }
            return instance;
        }
    }
    
    public void NextButtonClicked()
    {
        if(LastEventHander != null) 
        {
            LastEventHander.RequestNext();
            if (CSUtils.IsDebug())
            {
                Debug.Log("1 NextButtonClicked ");
            }
        }
        if (LastQuestScenarioESSHandler != null)
        {
            LastQuestScenarioESSHandler.RequestNext();
            if (CSUtils.IsDebug())
            {
                Debug.Log("2 NextButtonClicked ");
            }
        }
    }
    public bool OpenESS(string escName)
    {
        // Only one general sequence at a time: a second request is reported and dropped instead of
        // replacing the first.
        if (LastEventHander != null) {
            string playing = "[ESS] dropped. running=" + LastEventHander.GetType() + " requested=" + escName;
            string report = "[ESS] dropped. running=" + LastEventHander.GetType()
                          + " id=" + LastEventHander.ESSId
                          + " step=" + LastEventHander.CurrentStep + "/" + LastEventHander.StepCount
                          + " openSec=" + LastEventHander.OpenedSeconds.ToString("F1")
                          + " requested=" + escName;
            CSClientErrorReporter.ReportAndLog(playing, report);
            return false;
        }
        if (LastQuestScenarioESSHandler != null)
        {
            string playing = "[ESS] dropped. quest ESS running. requested=" + escName;
            string report  = "[ESS] dropped. quest ESS running. runningMsgsID=" + LastQuestScenarioESSHandler.MsgsID
                           + " id=" + LastQuestScenarioESSHandler.ESSId
                           + " step=" + LastQuestScenarioESSHandler.CurrentStep + "/" + LastQuestScenarioESSHandler.StepCount
                           + " openSec=" + LastQuestScenarioESSHandler.OpenedSeconds.ToString("F1")
                           + " requested=" + escName;
            CSClientErrorReporter.ReportAndLog(playing, report);
            return false;
        }
        GameObject essObject = null;
        try
        {
            essObject = new GameObject();

            System.Type essType = null;
            // Finds the type by its full name across every loaded assembly; the first match wins.
            System.Reflection.Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();

            if (assemblies != null) {
                for (int j = 0, jmax = assemblies.Length; j < jmax; j++) {
                    System.Reflection.Assembly assembly = assemblies[j];
                    if (assembly == null) continue;                                  // 가드 1: assembly null
                    System.Type[] types = assembly.GetTypes();                       // 동적 어셈블리/타입 로딩 실패 시 NRE 가능
                    if (types == null) continue;                                     // 가드 2: types null
                    for (int i = 0, lmax = types.Length; i < lmax; i++) {
                        System.Type type = types[i];
                        if (escName == type.ToString()) { essType = type; break; }
                    }
                    if (essType != null) break;
                }
            }

            // The found type must derive from EventHandlerBase or the cast throws and the catch
            // cleans up.
            if(essType != null) {
                LastEventHander = (EventHandlerBase)essObject.AddComponent(essType);
            } else {
                Debug.LogError("[ESS] type not found. name=" + escName);
                UnityEngine.Object.Destroy(essObject);
                essObject = null;
            }

            if(LastEventHander == null) {
                if (CSUtils.IsDebug()) {
                    Debug.LogError("OpenESS " + escName + "Load Failed\n");
                }
                return false;
            }
            return true;
        }
        catch (System.Exception e)
        {
            string lastName = (LastEventHander != null) ? LastEventHander.GetType().ToString() : "(null)";
            CSClientErrorReporter.ReportAndLog(
                "[ESS] OpenESS failed. name=" + escName +
                " lastHandler=" + lastName + "\n" + e);
            if (essObject != null) UnityEngine.Object.Destroy(essObject);
            return false;
        }

    }

    /// <summary>
    /// Opens the first sequence now and queues the second two seconds later to test the overlap
    /// refusal.
    /// </summary>
    public void TestOverlapESS(string first, string second)
    {
        Debug.LogError("[ESS] TestOverlap start. first=" + first + " second=" + second);
        bool open = OpenESS(first);
        Debug.LogError("[ESS] TestOverlap first opened=" + open + " id=" + (LastEventHander != null ? LastEventHander.ESSId : -1));
        SGTimer.ReserveFunctions(2f, "CallESS", CSPlayer.Hash("ESSName", second));
    }

    /// <summary>
    /// A quest sequence replaces any earlier one; whatever is running is told to advance on its own
    /// first.
    /// </summary>
    public void MakeQuestESS( string escName )
    {
        GameObject essObject = new GameObject();

        if (null == LastQuestScenarioESSHandler)
        {
            if( null != LastEventHander )
        {
                LastEventHander.AutoRequestNext();
                }
                }
        else
        {
            LastQuestScenarioESSHandler.AutoRequestNext();
        }
        
        LastQuestScenarioESSHandler = essObject.AddComponent<Quest_ESS_Template>();
        if (null == LastQuestScenarioESSHandler)
        {
            Debug.LogError("[ESS] MakeQuestESS AddComponent failed. name=" + escName);
            UnityEngine.Object.Destroy(essObject);
            return;
        }
        LastQuestScenarioESSHandler.Init(escName);
    }
}
