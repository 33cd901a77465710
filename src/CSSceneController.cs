/*
 * Places tutorial arrow sprites on screen or on other sprites, removes them again, and starts the
 * map scene when the game begins. The arrow's direction chooses its sprite path.
 * CSCharacterObjectInfoManager returns the existing object with that name or creates a new one.
 * Each new arrow's object name goes into arrowBtnList for lookup and into _list_ArrowBtn in
 * insertion order, which ClearArrowBtns walks to delete them. GameStart reads the player's phase
 * value and either plays the first-start intro or opens the city view.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MelbeTra;
using LanvoTra;

public class CSSceneController {
	private static CSSceneController instance = null;
	/// <summary>
	/// Arrow objects keyed by GameObject name. Each name is added only once, so attaching the same
	/// arrow twice registers it once.
	/// </summary>
	private Dictionary<string, GameObject> arrowBtnList = new Dictionary<string, GameObject>();
	private List<string> _list_ArrowBtn = new List<string>();

	public enum ArrowBtnPos {
		ABP_East,		// Right
		ABP_West,		// Left
		ABP_South,	// Bottom
		ABP_North,	// Top
		ABP_Non,
	}

	public CSSceneController() {

	}

	public static CSSceneController Instance {
		get {			
			if (instance == null) {
				instance = new CSSceneController();
			}
			return instance;
		}
	}

	public long GetPhaseNumber() {
		return CSPlayer.Instance.GetPlayerInfo (0).GetPlayerData (0, 21057);
	}

	/// <summary>
	/// ABP_Non, or any other value, gives an empty path.
	/// </summary>
	private string GetPathArrowSprite(ArrowBtnPos pos, float xPos, float yPos) {
		switch(pos) {
		case ArrowBtnPos.ABP_East: return "CompulsorySprite/Tutorial/TutorialArrow_Right";
		case ArrowBtnPos.ABP_West: return "CompulsorySprite/Tutorial/TutorialArrow_Left";
		case ArrowBtnPos.ABP_South: return "CompulsorySprite/Tutorial/TutorialArrow_Bottom";
		case ArrowBtnPos.ABP_North: return "CompulsorySprite/Tutorial/TutorialArrow_Top";
		}
		return string.Empty;
	}

	/// <summary>
	/// The sprite path is also the object name, so this method keeps at most one arrow per
	/// direction and later calls return the existing object.
	/// </summary>
	private GameObject MakeArrowSpriteSub(ArrowBtnPos pos, float xPos, float yPos) {
		string path = GetPathArrowSprite (pos, xPos, yPos);
		GameObject returnGameObj = CSCharacterObjectInfoManager.Instance.FindSpriteObject (path);
		if(returnGameObj != null) {
			return returnGameObj;
		}

		// The float coordinates are truncated to long for the position info.
		SpritePositionInfoMgr.SpritePositionInfo info = new SpritePositionInfoMgr.SpritePositionInfo((long)xPos,(long)yPos,-2,0.0f,0.0f,0.0f,0.0f);
		return CSCharacterObjectInfoManager.Instance.AddSpriteObject (path, path, info,true, MainScreenController.ScaleFactor);
	}

	private GameObject MakeArrowSpriteSub(float xPos, float yPos) {
		// Chooses the arrow from the horizontal position: 100 gives West and 100.5 gives East.
		if (xPos <= 100.0f) {
			return MakeArrowSpriteSub (ArrowBtnPos.ABP_West, xPos, yPos);
		} else {
			return MakeArrowSpriteSub (ArrowBtnPos.ABP_East, xPos, yPos);
		}
	}

	/// <summary>
	/// Deletes the arrow's window if it has a BitWindow, otherwise its sprite. The name stays in
	/// both collections, so IsHavingArrowBtns still counts it until ClearArrowBtns runs.
	/// </summary>
	public void RemoveArrowBtnOfMyBtn(string originBtnName) {
		if (arrowBtnList.ContainsKey (originBtnName)) {
			GameObject targetList = arrowBtnList[originBtnName];
			BitWindow subWnd = (BitWindow)targetList.GetComponent(typeof(BitWindow));
			if(subWnd != null) {
				GUIManager.Instance.DeleteGUIObject(subWnd);
			}
			else {
				CSCharacterObjectInfoManager.Instance.DeleteSpriteObject(originBtnName);
			}
		}
	}

	public void RemoveArrowBtnOfMyBtn(BitButton btn) {
		RemoveArrowBtnOfMyBtn(btn.name);
	}

	public bool IsHavingArrowBtns() {
		if(arrowBtnList.Count > 0) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Goes through the names in insertion order and skips any not found in arrowBtnList, then
	/// empties both collections.
	/// </summary>
	public void ClearArrowBtns() {
		for (int i = 0, nCount = _list_ArrowBtn.Count; i < nCount; ++i) {
			GameObject targetObj;
			if (arrowBtnList.TryGetValue (_list_ArrowBtn [i], out targetObj)) {
				BitWindow subWnd = (BitWindow)targetObj.GetComponent (typeof(BitWindow));
				if (subWnd != null) {
					GUIManager.Instance.DeleteGUIObject (subWnd);
				} else {
					CSCharacterObjectInfoManager.Instance.DeleteSpriteObject (_list_ArrowBtn [i]);
				}
			}
		}

		_list_ArrowBtn.Clear ();
		arrowBtnList.Clear();
	}

	public GameObject AttatchArrowSpriteToSprite(GameObject owner, ArrowBtnPos pos, float xPos, float yPos, Vector3 localPosition) {
		if (owner == null)
			return null;
		
		// The GUIManager check runs before anything is created, so a refused call returns null and
		// registers nothing.
		if(!GUIManager.Instance.IsPossibleAttatchSpriteArrow()) {
			if(CSUtils.IsDebug())
                Debug.Log("Click UI already opended ");
			return null;
		}
		
		string path = GetPathArrowSprite (pos, xPos, yPos);
		GameObject returnGameObj = CSCharacterObjectInfoManager.Instance.AttatchSprite (owner, path, path,
			localPosition, 0.0f, MainScreenController.ScaleFactor);
		if (returnGameObj != null) {
			if (!arrowBtnList.ContainsKey (returnGameObj.name)) {
				arrowBtnList.Add (returnGameObj.name, returnGameObj);
				_list_ArrowBtn.Add (returnGameObj.name);
			}
		}

		return returnGameObj;
	}

	public GameObject AttatchArrowSprite(ArrowBtnPos pos, float xPos, float yPos) {
		if(!GUIManager.Instance.IsPossibleAttatchSpriteArrow()) {
            if (CSUtils.IsDebug())
                Debug.Log("Click UI already opended ");
			return null;
		}

		GameObject returnGameObj = MakeArrowSpriteSub (pos, xPos, yPos);
		if(returnGameObj != null && !arrowBtnList.ContainsKey(returnGameObj.name)) {
			arrowBtnList.Add(returnGameObj.name, returnGameObj);
			_list_ArrowBtn.Add (returnGameObj.name);
		}
		return returnGameObj;
	}

	/// <summary>
	/// Adding the index to the object name lets several arrows of one direction exist together. For
	/// example, index 2 with ABP_East is named CompulsorySprite/Tutorial/TutorialArrow_Right2,
	/// while the sprite still loads from the plain path.
	/// </summary>
	private GameObject MakeArrowSeveralSpriteSub(ArrowBtnPos pos, int index, float xPos, float yPos) {
		string spritePath = GetPathArrowSprite (pos, xPos, yPos);
		string path = spritePath + index.ToString();
		GameObject returnGameObj = CSCharacterObjectInfoManager.Instance.FindSpriteObject (path);
		if(returnGameObj != null) {
			return returnGameObj;
		}
			
		SpritePositionInfoMgr.SpritePositionInfo info = new SpritePositionInfoMgr.SpritePositionInfo((long)xPos,(long)yPos,-2,0.0f,0.0f,0.0f,0.0f);
		return CSCharacterObjectInfoManager.Instance.AddSpriteObject (spritePath, path, info,true, MainScreenController.ScaleFactor);
	}

	/// <summary>
	/// Unlike AttatchArrowSprite(pos, xPos, yPos), this method and the coordinate-only overload
	/// skip the IsPossibleAttatchSpriteArrow check.
	/// </summary>
	public GameObject AttatchArrowSeveralSprite(ArrowBtnPos pos, int index, float xPos, float yPos) {
		GameObject returnGameObj = MakeArrowSeveralSpriteSub (pos, index, xPos, yPos);
		if(returnGameObj != null && !arrowBtnList.ContainsKey(returnGameObj.name)) {
			arrowBtnList.Add(returnGameObj.name, returnGameObj);
			_list_ArrowBtn.Add (returnGameObj.name);
		}
		return returnGameObj;
	}

	public GameObject AttatchArrowSprite(float xPos, float yPos) {

		GameObject returnGameObj = MakeArrowSpriteSub (xPos, yPos);
		if(returnGameObj != null && !arrowBtnList.ContainsKey(returnGameObj.name)) {
			arrowBtnList.Add(returnGameObj.name, returnGameObj);
			_list_ArrowBtn.Add (returnGameObj.name);
		}
		return returnGameObj;
	}
		
	/// <summary>
	/// For a newly created character, posts one of string indexes 3900021 to 3900024, since
	/// Random.Range with int bounds never returns 4. It posts "Welcome^^" if the chosen string is
	/// empty.
	/// </summary>
	private void CallFirstGameStart() {
		if (CSPlayer.Instance.IsCreatedCharacter) {
			string strSay = string.Empty;
			int nStringIndex = 3900021;
			nStringIndex += UnityEngine.Random.Range (0, 4);
			strSay += StringManager.Instance.GetString_KR (nStringIndex);
			if (string.IsNullOrEmpty (strSay))
				strSay = "Welcome^^";
			CSGameConnector.Instance.RequestChangeNotice (strSay);
		}

		float introFadeIn_time = 1.5f;
		float introFadeOut_time = 0.5f;
		CSCameraManager.Instance.MainCamera_FadeIn (Color.white);
		// CallTPhase_0 is scheduled after the two fade times added together: 1.5 + 0.5 = 2.0
		// seconds.
		SGTimer.ReserveFunctions (introFadeIn_time + introFadeOut_time, "CallTPhase_0", null);
	}

	/// <summary>
	/// Sets the scene to the map first, then branches on the phase value. Zero goes through the
	/// intro check. Any other value opens the city and schedules ClientLoadingComplete after one
	/// second.
	/// </summary>
	public void GameStart() {
		long phaseNum = GetPhaseNumber ();

        if (CSUtils.IsDebug()) 
            Debug.Log ("GameStart Phase:" + phaseNum);
		
		CSPlayer.Instance.IsTitleScene = SceneName.SCN_Map;

		if(phaseNum == 0) {
			long mainCityTroopID = CSVDataParser.Instance.GetCSVIntData ("TroopsPosition", "TPOS_NAT", 2);
			LanvoTra.PlayerData.TroopsPos pos = CSPlayer.Instance.GetPlayerInfo (0).GetTroopsPos (mainCityTroopID, 2);
			if(pos != null) {

				// A value of 1 skips CallFirstGameStart and moves to the scenario state after a
				// delay. A null troops position ends GameStart without doing either.
				long isIntroPlayed = pos.GetVarValue (22204);
				if(isIntroPlayed == 1) {
					GUIManager.Instance.HUDInit();
					CSBackGroundViewController.Instance.ChangeState_Delay(BGMapState.BGMapS_Scenario);
				}
				else {
					CallFirstGameStart ();
				}
			}
		}
		else {
            
            if (CSUtils.IsDebug()) 
                Debug.Log ("GameStart");
            
			GUIManager.Instance.HUDInit();
			CSBackGroundViewController.Instance.ChangeState(BGMapState.BGMapS_MYCity);
			SGTimer.ReserveFunctions (1.0f, "ClientLoadingComplete", null);
		}
	}
}
