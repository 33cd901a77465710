/*
 * Drives a dungeon main screen: it registers per-control callbacks and button handlers, fills a
 * background and a row of nation icon buttons, and leaves for the map scene. Each callback
 * receives the control's GameObject and returns a string together with a ScriptNameType that says
 * how that string is meant to be used. The background callback alternates between two child
 * sprites on each call, and the flag m_IsUsedBuffer carries that choice from one call to the next.
 * The icon-list callback destroys earlier "g46_2" clones and then spawns one clone per nation
 * index through CreateChildCoroutine. OnDestroy removes any remaining "g46_2" clones before
 * calling Release.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LanvoTra;

/// <summary>
/// Dungeon 메인화면 컨트롤러
/// </summary>
public class CSG46_1 : CSHUDController
{
    #region private var

    /// <summary>
    /// Chooses which background child gets the next image: false sends it to child 0, true sends it
    /// to child 1. Each background refresh flips it.
    /// </summary>
    private bool m_IsUsedBuffer;
    private string m_strBG = string.Empty;

    #endregion

    #region Mono
    
	/// <summary>
	/// The "g46_2" clones are the nation buttons spawned by CreateChildCoroutine. They are
	/// destroyed only when some exist, and Release runs after that.
	/// </summary>
	protected override void OnDestroy ()
	{
        //클론 메모리 해제
        if (TSingleton<CS2DAssetManager>.Instance.IsClones("g46_2"))
        {
            TSingleton<CS2DAssetManager>.Instance.DestroyClones("g46_2");
        }

		Release();
	}

    #endregion Mono

    #region Base
    /// <summary>
    /// Each key is a control name, mapped to the callback that supplies that control's content.
    /// </summary>
    protected override void InitUIManager()
    {
        // 스페셜 이벤트 컨트롤 핸들러 등록.
        SpecialControlHandler.Add("g46_1_0_0_BG", Onxxx_g46_1_0_0_BG);
        SpecialControlHandler.Add("g46_1_0_1_IconList", Onxxx_g46_1_0_1_IconList);

        SpecialControlHandler.Add("g46_1_1_5_Label", Onxxx_BackBtnLabel);

    }
    /// <summary>
    /// The second argument is a string that matches the name of a method in this class. Renaming a
    /// handler method means renaming the string as well.
    /// </summary>
    protected void InitButtonHandler()
    {
        // GUI 이벤트 컨트롤 핸들러 등록.
        EventButtonAdder("g46_1_1_0_2_3_Btn", "OnClickRefillSoldier");
        EventButtonAdder("g46_1_1_0_3_3_Btn", "OnClickJewelOrderShop");

        EventButtonAdder("g46_1_1_1_ChatBtn", "OnClickChatting");
        EventButtonAdder("g46_1_1_2_OptionBtn", "OnClickOption");
        EventButtonAdder("g46_1_1_3_MessageBtn", "OnClickMail");
        EventButtonAdder("g46_1_1_4_BackBtn", "OnBackButton");

        EventButtonAdder("g46_1_2_0_Inventory", "OnClick_InventoryBtn");
        EventButtonAdder("g46_1_2_1_Commander", "OnClick_ChampionBtn");
    }


    /// <summary>
    /// The teardown runs in a fixed order: clear the GUI inventory, mark the HUD as not
    /// initialised, set the background state to city and clear the player's special state. Only
    /// after all of that does SCN_MAP load, so the new scene starts from the reset state.
    /// </summary>
    public override void OnBackButton()
    {
        MelbeTra.GUIManager.Instance.AllClearGUIInventory();

        MelbeTra.GUIManager.Instance.IsHUDInit = false;

        CSBackGroundViewController.Instance.CurBGMapState = BGMapState.BGMapS_City;

        CSPlayer.Instance.PlayerSpecialState = SPECIALSTATE.NONE;

        CSSceneManager.Instance.LoadScene("SCN_MAP");
    }
    #endregion Base
    
    #region Control Button Click Event
    /// <summary>
    /// Opens the "g46_6" UI prefab.
    /// </summary>
    void OnClickRefillSoldier()
    {
        TSingleton<UIPrefabManager>.Instance.UIOpen("g46_6", true, false);
    }

    void OnClickJewelOrderShop()
    {
    }

    /// <summary>
    /// 로비로 이동
    /// </summary>
    void OnClick_ToLobbyBtn()
    {
        MelbeTra.GUIManager.Instance.AllClearGUIInventory();

        MelbeTra.GUIManager.Instance.IsHUDInit = false;

        CSBackGroundViewController.Instance.CurBGMapState = BGMapState.BGMapS_City;

        CSPlayer.Instance.PlayerSpecialState = SPECIALSTATE.NONE;

        CSSceneManager.Instance.LoadScene("SCN_MAP");
    }


    void OnClick_InventoryBtn()
    {
    }
    void OnClick_ChampionBtn()
    {
    }
    #endregion

    #region Special Control Event
    /// <summary>
    /// Keeps two stacked sprites under cgo and loads each new image into the hidden one. On the
    /// first call the flag is false, so child 0 takes gateMap at depth 2 over child 1 at depth 1,
    /// and the flag becomes true. On the second call child 1 takes the image and moves on top, and
    /// the flag returns to false. cgo must have at least two children, or GetChild throws.
    /// </summary>
    private string Onxxx_g46_1_0_0_BG(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;
        string ret = string.Empty;

        if (CSUtils.IsDebug())
            Debug.Log("Onxxx_g46_1_0_0_BG keyValue:" + keyValue);

        // Reads the gate map image path from the ConfigVar table, using the entry keyed by
        // "Jewel_Dun_GateMap".
        string gateMap = CSVDataParser.Instance.GetCSVData("ConfigVar", "CF_DESC", "Jewel_Dun_GateMap");

        if (CSUtils.IsDebug())
            Debug.Log("gateMap:" + gateMap);

        // When the config entry is missing or empty, a built-in default path is used instead.
        if (string.IsNullOrEmpty(gateMap))
        {
            gateMap = "UI/NGUI/JEWEL_NAT_BG_001";
        }

        if (!string.IsNullOrEmpty(gateMap))
        {
          Transform childA = cgo.transform.GetChild(0);
          Transform childB = cgo.transform.GetChild(1);

          UI2DSprite childUI2DSpriteA = childA.GetComponent<UI2DSprite>();
          UI2DSprite childUI2DSpriteB = childB.GetComponent<UI2DSprite>();

          // The sprite that receives the image is given the higher depth, so it is the one drawn
          // on top.
          if (m_IsUsedBuffer == false)
          {
            if(childUI2DSpriteA != null)
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(childA.gameObject, gateMap);
                childUI2DSpriteA.depth = 2;
            }

            if(childUI2DSpriteB != null)
            {
                childUI2DSpriteB.depth = 1;
            }
            m_IsUsedBuffer = true;
          }
          else
          {
            if(childUI2DSpriteB != null)
            {
                TSingleton<CSUtilManager>.Instance.SetUISprite(childB.gameObject, gateMap);
                childUI2DSpriteB.depth = 2;
            }

            if(childUI2DSpriteA != null)
            {
                childUI2DSpriteA.depth = 1;
            }
            m_IsUsedBuffer = false;
          }
        }

        return ret;
    }

    /// <summary>
    /// Rebuilds the nation icon list. Old clones are destroyed first, so repeated calls do not pile
    /// up buttons. The method then collects NAT_INDEX values from Nation rows whose NAT_TYPE is 4,
    /// keeping the first occurrence of each. For example, indexes 3, 3 and 7 become [3, 7], and two
    /// buttons are created in that order.
    /// </summary>
    private string Onxxx_g46_1_0_1_IconList(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.None;

        if (CSUtils.IsDebug())
            Debug.Log("Onxxx_g46_1_0_1_IconList keyValue:" + keyValue);

        if (TSingleton<CS2DAssetManager>.Instance.IsClones("g46_2"))
        {
            TSingleton<CS2DAssetManager>.Instance.DestroyClones("g46_2");
        }

        List <long> lstNationGID = new List<long>();

        // The type value is passed as the string "4". The returned values are used below as row
        // keys when reading NAT_INDEX.
        List<long> templist = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_TYPE", 4L.ToString());
        for (int i = 0; i < templist.Count; i++)
        {
            // Several rows can share a NAT_INDEX, so the Contains check keeps one button per
            // index.
            long lTemp = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", templist[i]);

            if (!lstNationGID.Contains(lTemp))
            {
                lstNationGID.Add(lTemp);
            }
        }

        if (lstNationGID != null)
        {
            for (int i = 0; i < lstNationGID.Count; i++)
            {
                StartCoroutine(CreateChildCoroutine(lstNationGID[i], cgo.transform));
            }
        }
        
        return string.Empty;
    }

    /// <summary>
    /// Creates one nation button under a_Parent at the local origin. The clone exists before the
    /// single yield, so the coroutine only waits one frame and then ends.
    /// </summary>
    private IEnumerator CreateChildCoroutine(long a_NationGID, Transform a_Parent)
    {
        GameObject go = TSingleton<CS2DAssetManager>.Instance.OpenClone("g46_2", a_Parent, Vector3.zero);

        if (go != null)
        {
            // Naming the clone after its nation index lets it be told apart from the others under
            // the same parent.
            go.name = a_NationGID.ToString();

            CSG46_2 Btncontroller = go.GetComponent<CSG46_2>();

            if (Btncontroller != null)
            {
                Btncontroller.SetData(a_NationGID);
            }
        }

        yield return null;
    }

    /// <summary>
    /// Returns a fixed gold image name and marks the result as an image name.
    /// </summary>
    private string Onxxx_GoldIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string g10GoldImage = CSReadOnly.DEF_NAME_UI_1012;

        return g10GoldImage;
    }

    /// <summary>
    /// The count label callbacks here and below return an empty string marked as StringName.
    /// </summary>
    private string Onxxx_GoldCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return string.Empty;
    }

    /// <summary>
    /// Returns a fixed silver image name, tagged as an image.
    /// </summary>
    private string Onxxx_SilverIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string g10SilverImage = CSReadOnly.DEF_NAME_UI_1011;

        return g10SilverImage;
    }

    private string Onxxx_SilverCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return string.Empty;
    }
    /// <summary>
    /// Troop and jewel-order icons use literal image names rather than CSReadOnly constants.
    /// </summary>
    private string Onxxx_TroopsIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string g46TroopImage = "UI_1883";

        return g46TroopImage;
    }

    private string Onxxx_TroopsCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        return string.Empty;
    }

    private string Onxxx_JewelOrderIcon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string JewelOrderImage = "UI_1884";

        return JewelOrderImage;
    }

    private string Onxxx_JewelOrderCountLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;
       
        return ret;
    }

    /// <summary>
    /// Restarts the order-time coroutine. Both calls name the coroutine by string because Unity's
    /// StopCoroutine(string) only stops coroutines that were started with the string overload.
    /// Stopping first keeps at most one instance running.
    /// </summary>
    private string Onxxx_JewelOrderTimeLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.None;

        StopCoroutine("OnUpdateOrderTimeCoroutine");
        StartCoroutine("OnUpdateOrderTimeCoroutine", cgo);

        return string.Empty;
    }

    /// <summary>
    /// The back button text comes from the localisation key "CSG46_4__1".
    /// </summary>
    private string Onxxx_BackBtnLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;
        string ret = string.Empty;

        ret = CSUtils.GetLocalString("CSG46_4__1");

        return ret;
    }
    
    /// <summary>
    /// The market icon and label callbacks return a fixed image constant and a localised name.
    /// </summary>
    private string Onxxx_g10_1_3_7_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string g10MarketImage = CSReadOnly.DEF_NAME_UI_1017;

        return g10MarketImage;
    }

    private string Onxxx_g10_1_3_7_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string g10MarketName = CSUtils.GetLocalString("CSG10_1__3");

        return g10MarketName;
    }

    private string Onxxx_g10_1_3_8_1_Icon(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.ImageName;

        string g10MyAssetsImage = CSReadOnly.DEF_NAME_UI_1016;

        return g10MyAssetsImage;
    }

    private string Onxxx_g10_1_3_8_2_Label(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string g10MyAssetsName = CSUtils.GetLocalString("CSG10_1__4");

        return g10MyAssetsName;
    }
    #endregion

    #region Function

    #endregion

    #region Coroutine

    bool IsMaxOrder()
    {
      bool ret = false;

      return ret;
    }

    /// <summary>
    /// Moves the time label and the count label vertically as a pair. True puts them at y = -4 and
    /// -18, false at -10 and -24. Both labels shift by 6 units, so the gap between them stays at
    /// 14. The x value is kept and z is reset to 0.
    /// </summary>
    void OnUpdateOrderPosition(bool a_IsMove)
    {
        GameObject timeGo = GetGameObject("g46_1_1_0_3_2_Label");

        if (timeGo != null)
        {
            if (a_IsMove == true)
            {
                timeGo.transform.localPosition = new Vector3(timeGo.transform.localPosition.x,
                                                                    -4.0f,
                                                                    0.0f);
            }
            else
            {
                timeGo.transform.localPosition = new Vector3(timeGo.transform.localPosition.x,
                                                                    -10.0f,
                                                                    0.0f);
            }
        }

        GameObject countGo = GetGameObject("g46_1_1_0_3_4_Label");

        if (countGo != null)
        {
            if (a_IsMove == true)
            {
                countGo.transform.localPosition = new Vector3(countGo.transform.localPosition.x,
                                                                    -18.0f,
                                                                    0.0f);
            }
            else
            {
                countGo.transform.localPosition = new Vector3(countGo.transform.localPosition.x,
                                                                    -24.0f,
                                                                    0.0f);
            }
        }

    }

    /// <summary>
    /// Started by name from Onxxx_JewelOrderTimeLabel, so renaming this method means changing that
    /// string too. It looks up the UILabel on a_GO, yields once and then ends.
    /// </summary>
    private IEnumerator OnUpdateOrderTimeCoroutine(GameObject a_GO)
    {
      if (a_GO != null)
      {
        UILabel ret = a_GO.GetComponent<UILabel>();

        if (ret != null)
        {
        }        
      }

      yield return null;
    }
    #endregion
}
