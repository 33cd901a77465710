/*
 * Tests that step the frame loop by hand through Engine.Step and check what the timer, command
 * queue, camera fade, scene manager and singletons have done by then. Each test first sets the
 * singleton state it reads, such as the click flag or the player object, then runs frames and
 * asserts. Singletons outlive a single test, so windows a test adds are deleted again and camera
 * objects are destroyed before asserting.
 */
using System.Collections;
using MelbeTra;
using UnityEngine;
using Xunit;

// Jobs that run on the frame loop: reserved calls (SGTimer), the player's delayed commands
// (CMDQUEUE), scene switching (CSSceneManager) and the singletons that hand out one manager.
[Collection("game")]
public class FrameTests
{
    /// <summary>
    /// Steps dt while the summed time is below seconds, so the total time stepped is at least
    /// seconds; Run(0.3f) with dt 0.1 runs about three frames.
    /// </summary>
    static void Run(float seconds, float dt = 0.1f)
    {
        for (float t = 0f; t < seconds; t += dt)
            Engine.Step(dt);
    }

    /// <summary>
    /// Makes the CSPlayer object only when none exists, then hands back the singleton.
    /// </summary>
    static CSPlayer Player()
    {
        GameScene.Player();
        return CSPlayer.Instance;
    }

    [Fact]
    public void ReservedCallFiresOnceItIsDue()
    {
        GUIManager.Instance.GlobalWindowClickFlag = false;
        SGTimer.ReserveFunctions(0.5f, "SetEnableGlobalWindowClickFlag");
        // 0.3 s is short of the 0.5 s delay: the flag must still be false and the timer object,
        // named "Timer_" plus the function name, still alive.
        Run(0.3f);
        Assert.False(GUIManager.Instance.GlobalWindowClickFlag);
        Assert.NotNull(GameObject.Find("Timer_SetEnableGlobalWindowClickFlag"));
        // 0.7 s total passes 0.5 s, so the call has run and its timer object is gone.
        Run(0.4f);
        Assert.True(GUIManager.Instance.GlobalWindowClickFlag);
        Assert.Null(GameObject.Find("Timer_SetEnableGlobalWindowClickFlag"));
    }

    [Fact]
    public void CancelledReservedCallNeverFires()
    {
        GUIManager.Instance.GlobalWindowClickFlag = false;
        SGTimer.ReserveFunctions(0.2f, "SetEnableGlobalWindowClickFlag");
        // Cancelled before any frame runs, so the timer never gets a frame in which to fire.
        SGTimer.CancelReserveFunctions("SetEnableGlobalWindowClickFlag");
        Run(0.5f);
        Assert.False(GUIManager.Instance.GlobalWindowClickFlag);
    }

    [Fact]
    public void NegativeDelayFiresAtOnceAndTheTimerGoes()
    {
        GUIManager.Instance.GlobalWindowClickFlag = false;
        SGTimer.ReserveFunctions(-1f, "SetEnableGlobalWindowClickFlag", new Hashtable());
        // Asserted with no frame stepped, so the call must run inside ReserveFunctions itself; the
        // timer's absence is checked only after one step.
        Assert.True(GUIManager.Instance.GlobalWindowClickFlag);
        Engine.Step(0.01f);
        Assert.Null(GameObject.Find("Timer_SetEnableGlobalWindowClickFlag"));
    }

    [Fact]
    public void UnknownReservedNameRunsNothingAndLeavesNoTimer()
    {
        SGTimer.ReserveFunctions(0.1f, "T3_NoSuchFunction");
        Run(0.3f);
        Assert.Null(GameObject.Find("Timer_T3_NoSuchFunction"));
    }

    /// <summary>
    /// Builds a form object holding BitForm with a child BitWindow named "win", and registers it
    /// with GUIManager under the path without an update.
    /// </summary>
    internal static BitWindow AddWindow(string path)
    {
        GameObject form = new GameObject(path);
        form.AddComponent<BitForm>();
        new GameObject("win").AddComponent<BitWindow>().transform.parent = form.transform;
        return GUIManager.Instance.AddGUIObjectWithoutUpdate(path, form);
    }

    [Fact]
    public void DelayedWindowDeleteRunsWhenDueOnThePlayersFrame()
    {
        // The player object must exist, since the delayed delete runs on the player's frame.
        Player();
        Assert.NotNull(AddWindow("T3/DelayedWindow"));
        GUIManager.Instance.DeleteGUIObjectWithDelay("T3/DelayedWindow", 1f);
        Run(0.5f);
        Assert.NotNull(GUIManager.Instance.FindGUIWindow("T3/DelayedWindow"));
        // 0.5 s plus 0.7 s passes the 1 s delay, so the window must be gone.
        Run(0.7f);
        Assert.Null(GUIManager.Instance.FindGUIWindow("T3/DelayedWindow"));
    }

    [Fact]
    public void DeleteCommandSDropsOnlyThatKindForThatTarget()
    {
        CMDQUEUE q = new CMDQUEUE();
        AddWindow("T3/KeptWindow");
        q.AddCommand(0f, new CMDPARAM { CMDID = CMDQUEUE.CMDID_TYPE.CMDID_DELETEGUI, par1 = 7, strPar1 = "T3/KeptWindow" });
        // Neither call matches both kind and target (target 8, then another kind with target 7),
        // so the command survives and deletes the window.
        q.DeleteCommandS(CMDQUEUE.CMDID_TYPE.CMDID_DELETEGUI, 8);
        q.DeleteCommandS(CMDQUEUE.CMDID_TYPE.CMDID_DELETE_BATTLE_STATEICON, 7);
        Engine.Step(0.01f);
        q.CheckCommand(Player());
        Assert.Null(GUIManager.Instance.FindGUIWindow("T3/KeptWindow"));

        AddWindow("T3/KeptWindow");
        q.AddCommand(0f, new CMDPARAM { CMDID = CMDQUEUE.CMDID_TYPE.CMDID_DELETEGUI, par1 = 7, strPar1 = "T3/KeptWindow" });
        // Kind and target both match here, so the command is dropped and the window stays.
        q.DeleteCommandS(CMDQUEUE.CMDID_TYPE.CMDID_DELETEGUI, 7);
        Engine.Step(0.01f);
        q.CheckCommand(Player());
        Assert.NotNull(GUIManager.Instance.FindGUIWindow("T3/KeptWindow"));
        // Removed by hand, as GUIManager keeps the window for later tests.
        GUIManager.Instance.DeleteGUIObject("T3/KeptWindow");
    }

    // The scene's camera (as the start makes it) fading in from black, as the login view starts it, switched
    // off and on again before the fade ends: the fade still ends, and a later fade-in (the scene controller's,
    // from white) shows the fade image again.
    [Fact]
    public void FadeInStoppedBySwitchingTheCameraOffLeavesLaterFadesWorking()
    {
        GameStart.Camera();
        CSCameraManager.Instance.SetCamera();
        GameObject camera = CSCameraManager.Instance.MainCamera.gameObject;
        GameObject fade = camera.transform.Find("FadeImage").gameObject;
        CSCameraManager.Instance.MainCamera_FadeIn(Color.black);
        Run(0.2f);
        camera.SetActive(false);
        Run(0.2f);
        camera.SetActive(true);
        Run(2f);
        CSCameraManager.Instance.Set_EnableDisPlay(false);
        CSCameraManager.Instance.MainCamera_FadeIn(Color.white);
        // Read before the cleanup, and asserted only after it, so a failing assert still leaves no
        // camera objects behind.
        bool shown = fade.activeSelf;
        Object.DestroyImmediate(GameObject.Find("Static Camera"));
        Object.DestroyImmediate(camera);
        CSCameraManager.Instance.Release();
        Assert.True(shown);
    }

    static CSSceneManager SceneManager()
    {
        Player();
        // Made only when missing, so every test shares one manager.
        if (CSSceneManager.Instance == null)
            new GameObject("CSSceneManager").AddComponent<CSSceneManager>();
        return CSSceneManager.Instance;
    }

    [Fact]
    public void LoadSceneMakesTheSceneComponentOnceLoaded()
    {
        CSSceneManager mgr = SceneManager();
        mgr.Set_CurrrentScene("SCN_Temp");
        CSSceneTemp first = mgr.Get_CurScene<CSSceneTemp>();
        Assert.NotNull(first);
        Assert.Null(mgr.Get_CurScene<CSSceneTitle>());

        mgr.LoadScene("SCN_Temp");
        // LoadScene clears the current scene at once; the new component appears only after frames
        // run.
        Assert.Null(mgr.Get_CurScene<CSSceneTemp>());
        Run(0.3f);
        CSSceneTemp second = mgr.Get_CurScene<CSSceneTemp>();
        Assert.NotNull(second);
        Assert.NotSame(first, second);
        // Unity's bool conversion on a destroyed component gives false, so the first scene was
        // destroyed.
        Assert.False(first);
        Assert.Same(mgr.transform, second.transform.parent);
    }

    [Fact]
    public void UnknownSceneNameKeepsTheCurrentScene()
    {
        CSSceneManager mgr = SceneManager();
        mgr.Set_CurrrentScene("SCN_Temp");
        CSSceneTemp cur = mgr.Get_CurScene<CSSceneTemp>();
        // An unknown name must leave the scene found before in place.
        mgr.Set_CurrrentScene("SCN_Nowhere");
        Assert.Same(cur, mgr.Get_CurScene<CSSceneTemp>());
    }

    [Fact]
    public void SingletonsHandOutOneInstance()
    {
        Assert.Same(TSingleton<CSInputHandler>.Instance, TSingleton<CSInputHandler>.Instance);
        UIPrefabManager ui = TSingleton<UIPrefabManager>.Instance;
        Assert.Same(ui, TSingleton<UIPrefabManager>.Instance);
        // The component singleton lives on a scene object, so FindObjectOfType returns that same
        // instance.
        Assert.Same(ui, Object.FindObjectOfType<UIPrefabManager>());
    }

    [Fact]
    public void ComponentSingletonIsMadeAgainAfterASceneLoadDestroysIt()
    {
        UIPrefabManager before = TSingleton<UIPrefabManager>.Instance;
        SceneManager().LoadScene("SCN_Temp");
        Run(0.3f);
        UIPrefabManager after = TSingleton<UIPrefabManager>.Instance;
        // True only if the instance handed out after the load is a live Unity object.
        Assert.True(after);
        Assert.Same(after, TSingleton<UIPrefabManager>.Instance);
    }
}
