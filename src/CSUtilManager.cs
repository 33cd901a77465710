/*
 * Gathers app-wide helpers on one persistent singleton. These are game speed on top of Unity's
 * Time.timeScale, world-to-UI and resolution math, and camera frustum formulas. It also holds
 * string slicing, NGUI widget, toggle and button setters, and unlock and upgrade checks read from
 * CSVDataParser tables and CSPlayer data. Speed lives in two fields, so pausing and resuming
 * should go through this class to keep the chosen speed. Most UI setters do nothing when the
 * object or the looked-up component is missing. The nation helpers chain troops position, nation
 * and nation group rows, with each lookup feeding the next.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Reflection;
using System.Linq;

public class CSUtilManager : TSingleton<CSUtilManager>
{
	//csv
	int m_CharsPerSecond = 20;  // tween chars per second

	//game speed
	float	m_BaseSpeed  = 1.0f;
	/// <summary>
	/// Speed chosen by SetGameSpeed; it stays here while Time.timeScale is 0, so OnGameResume can
	/// restore it.
	/// </summary>
	float	m_TimeScale  = 1.0f;

	//property
	public int CharsPerSecond { get { return m_CharsPerSecond; } set { m_CharsPerSecond = value; } }

	//Setup
	override protected void Awake()
	{
		// The count includes this instance, so a second CSUtilManager removes its whole GameObject
		// and returns before DontDestroyOnLoad, leaving the existing one alive across scene loads.
		if( FindObjectsOfType(typeof(CSUtilManager)).Length > 1 )
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
	}

	//게임 멈춤
	public void OnGamePause()
	{
		// Only Unity's global scale is zeroed; m_TimeScale is untouched, which is what lets
		// OnGameResume bring back the previous speed.
		Time.timeScale = 0.0f;
	}

	//게임 시작
	public void OnGameResume()
	{
		Time.timeScale = m_TimeScale;
	}

	//기본 게임스피드
	public void OnGameBaseSpeed()
	{
		SetGameSpeed( m_BaseSpeed );
	}

	//게임 스피드 설정
	public void SetGameSpeed( float a_Value )
	{
		// Applied at once through OnGameResume, so setting a speed while paused also unpauses the
		// game.
		m_TimeScale = a_Value;
		OnGameResume();
	}

	//현재 게임배속
	public float GetCurrGameSpeed()
	{
		return m_TimeScale;
	}

	//현재 실제 배속
	public float GetRealGameSpeed()
	{
		// Base speed over current speed, e.g. at 2x speed with base 1 it returns 0.5.
		float speed = m_BaseSpeed / m_TimeScale;
		return speed;
	}

	// Convert World Position Object To Screen Position
	public Vector3 GetWorldToScreenPosition( UIRoot a_Root , Camera a_Camera , Vector3 a_Pos3D )
	{
		Vector3 pos		= a_Pos3D;

		// Pixels are shifted to a center origin and then scaled into UIRoot units. Example: a
		// 1280x720 screen with activeHeight 1080 gives ratio 1.5, so pixel (1280, 360) becomes
		// (640, 0) and then (960, 0). The z depth is scaled as well.
		Vector3 viewPos	= a_Camera.WorldToScreenPoint( pos );
		Vector3 center	= new Vector3( Screen.width / 2f , Screen.height / 2f , 0.0F );
		float ratio		= (float)a_Root.activeHeight / (float)Screen.height;

		Vector3 final	= viewPos - center;
		final			*= ratio;

		return final;
	}

	//UI 프로젝터 사이즈 가져오기
	public Vector2 GetUIScreen()
	{
		Vector2 currSize = Vector2.zero;

		// Design size of the main UIRoot (manualWidth and manualHeight); a zero vector when the
		// root object or its UIRoot is missing.
		GameObject objRoot = TSingleton<CS2DAssetManager>.Instance.UIMainRoot;
		if( objRoot != null )
		{
			UIRoot uiRoot = objRoot.GetComponent<UIRoot>();
			if( uiRoot != null )
			{
				currSize.x = uiRoot.manualWidth;
				currSize.y = uiRoot.manualHeight;
			}
		}

		return currSize;
	}

	//스크린 배율
	public Vector2 GetUIScreenRatio()
	{
		Vector2 currSize	= GetUIScreen();
		// UI units per screen pixel on each axis; both are zero when GetUIScreen finds no root.
		Vector2 ratioSize	= new Vector2( currSize.x / Screen.width , currSize.y / Screen.height );

		return ratioSize;
	}

	//현재 레졸루션 비율
	public float GetResolutionRatioCurrent()
	{
		// Algebraically this is Screen.width / CSReadOnly.SCREEN_WIDTH: (h / H0) divided by ((W0 /
		// H0) / (w / h)) leaves w / W0. A screen twice the reference on both axes gives 2, and
		// GuildBuildingScaler uses it as a uniform sprite scale.
		float origin  = (float)Screen.height / (float)CSReadOnly.SCREEN_HEIGHT;
		float current = origin / GetResolutionRatioScreen();

		return current;
	}

	//디바이스 레졸루션 비율( 실제 원가로값 )
	public float GetResolutionRatioDevice()
	{
		// Device aspect over reference aspect, above 1 on screens wider than the reference: a
		// device aspect of 2.0 against a reference of 1.6 gives 1.25.
		float fixedval	= (float)CSReadOnly.SCREEN_WIDTH / (float)CSReadOnly.SCREEN_HEIGHT;
		float divice	= (float)Screen.width / (float)Screen.height;
		float current	= divice / fixedval;

		return current;
	}

	//스크린 비율( 원래 값 기준 )
	public float GetResolutionRatioScreen()
	{
		// Reciprocal of GetResolutionRatioDevice, so it drops below 1 on wider screens.
		float fixedval	= (float)CSReadOnly.SCREEN_WIDTH / (float)CSReadOnly.SCREEN_HEIGHT;
		float divice	= (float)Screen.width / (float)Screen.height;
		float current	= fixedval / divice;

		return current;
	}

	//3D 프러스텀
	public float GetFrustumFOV( float a_FrustumHeight , float a_Distance )
	{
		// Field of view in degrees that frames a given height at a given distance.
		// GetFrustumHeight and GetFrustumDistance solve the same relation for the other two
		// values. Height 2 at distance 1 gives 2 * atan(1) = 90 degrees.
		return 2.0f * Mathf.Atan( a_FrustumHeight * 0.5f / a_Distance ) * Mathf.Rad2Deg;
	}
	//3D 프러스텀
	public float GetFrustumHeight( float a_FOV , float a_Distance )
	{
		// height = 2 * distance * tan(fov / 2); 90 degrees at distance 1 gives 2.
		return 2.0f * a_Distance * Mathf.Tan( a_FOV * 0.5f * Mathf.Deg2Rad );
	}
	//3D 프러스텀
	public float GetFrustumDistance( float a_FOV , float a_Height )
	{
		// distance = height / (2 * tan(fov / 2)); height 2 at 90 degrees gives 1.
		return a_Height * 0.5f / Mathf.Tan( a_FOV * 0.5f * Mathf.Deg2Rad );
	}

/*	각종 Text 관련 Function		*/
	//마지막에서 다음 수치까지 남은 문자들만 가져오기
	public static string LastNextSTR(string a_Str1, string a_Str2)
	{
		// Null or empty input is returned as is.
		string retStr = a_Str1;

		if (string.IsNullOrEmpty(retStr) == false)
		{
			// The +1 moves one character past the last match, which yields the text after a
			// single-character separator: "a/b/c" with "/" gives LastIndexOf 3, start 4, result
			// "c". A longer separator leaves its remaining characters at the front of the result.
			int indexStr = a_Str1.LastIndexOf(a_Str2) + 1;
			// Only a position above CSReadOnly.DEF_BASE_VALUE cuts the string; otherwise the input
			// comes back unchanged.
			if (indexStr > CSReadOnly.DEF_BASE_VALUE)
			{
				retStr = a_Str1.Substring(indexStr);
				// A separator at the very end leaves an empty result, which is still returned and
				// only logged in debug builds.
				if (string.IsNullOrEmpty(retStr) == true)
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Exception Error : LastNextSTR() Is Empty : [ " + a_Str1 + " ]");
					}
				}
			}
		}
		return retStr;
	}

	//마지막에서 이전 수치까지 남은 문자들만 가져오기
	public static string LastPrevSTR(string a_Str1, string a_Str2)
	{
		string retStr = a_Str1;

		if (string.IsNullOrEmpty(retStr) == false)
		{
			// Remove drops the last separator and everything after it: "a/b/c" with "/" gives
			// "a/b".
			int indexStr = a_Str1.LastIndexOf(a_Str2);
			if (indexStr > CSReadOnly.DEF_BASE_VALUE)
			{
				retStr = a_Str1.Remove(indexStr);
				if (string.IsNullOrEmpty(retStr) == true)
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Exception Error : LastPrevSTR() Is Empty : [ " + a_Str1 + " ]");
					}
				}
			}
		}
		return retStr;
	}

	//첫번째에서 다음 수치까지 남은 문자들만 가져오기
	public static string FirstNextSTR(string a_Str1, string a_Str2)
	{
		string retStr = a_Str1;

		if (string.IsNullOrEmpty(retStr) == false)
		{
			// A missing separator keeps -1, so the index is not above the base value and the
			// whole string is returned.
			int indexStr = a_Str1.IndexOf(a_Str2);
			// Unlike LastNextSTR, this skips the whole separator length: "key::value::x" with "::"
			// gives 3 + 2 = 5 and returns "value::x".
			indexStr = indexStr < 0 ? indexStr : indexStr + a_Str2.Length;
			if (indexStr > CSReadOnly.DEF_BASE_VALUE)
			{
				retStr = a_Str1.Substring(indexStr);
				if (string.IsNullOrEmpty(retStr) == true)
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Exception Error : FirstNextSTR() Is Empty : [ " + a_Str1 + " ]");
					}
				}
			}
		}
		return retStr;
	}

	//첫번째에서 이전 수치까지 남은 문자들만 가져오기
	public static string FirstPrevSTR(string a_Str1, string a_Str2)
	{
		string retStr = a_Str1;

		if (string.IsNullOrEmpty(retStr) == false)
		{
			// Keeps only the text before the first separator: "a/b/c" with "/" gives "a".
			int indexStr = a_Str1.IndexOf(a_Str2);
			if (indexStr > CSReadOnly.DEF_BASE_VALUE)
			{
				retStr = a_Str1.Remove(indexStr);
				if (string.IsNullOrEmpty(retStr) == true)
				{
					if (CSUtils.IsDebug())
					{
						Debug.LogError("Exception Error : FirstPrevSTR() Is Empty : [ " + a_Str1 + " ]");
					}
				}
			}
		}
		return retStr;
	}
	/// <summary>
	/// Deletes spans that start with a_StartSTR and end at a_EndedSTR, always working on the last
	/// start marker first, so later spans are cut before earlier ones.
	/// </summary>
	public static string RemoveInternalSTR(string a_Str, string a_StartSTR, string a_EndedSTR)
	{
		string retStr = a_Str;

		if (string.IsNullOrEmpty(retStr) == false)
		{
			string strCont = string.Empty;
			string strRemove = string.Empty;
			int emdedIndex = 0;

			while (retStr.Contains(a_StartSTR))
			{
				// Tail from the last start marker. With "a[x]b[y]c" and "[" "]": the tail is
				// "[y]c", the end index is 2 + 1 = 3, and "[y]" is cut to give "a[x]bc"; the next
				// pass removes "[x]" to give "abc".
				strCont = retStr.Substring(retStr.LastIndexOf(a_StartSTR));
				emdedIndex = strCont.IndexOf(a_EndedSTR) + 1;

				// With no end marker, or an end marker that is the tail's last character, the
				// whole tail is removed.
				if (strCont.Length == emdedIndex || emdedIndex == 0)
				{
					strRemove = strCont;
				}
				else
				{
					strRemove = strCont.Remove(emdedIndex);
				}
				// Replace removes every identical copy of the span at once, not only the one at
				// the tail.
				retStr = retStr.Replace(strRemove, string.Empty);
			}
		}

		return retStr;
	}

	/// <summary>
	/// Works on any UIWidget component, so labels and sprites alike take the alpha.
	/// </summary>
	public void SetWidgetAlpha(GameObject a_GO, float a_Alpha)
	{
		if (a_GO != null)
		{
			UIWidget widget = a_GO.GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.alpha = a_Alpha;
			}
		}
	}

	public void SetWidgetColor(GameObject a_GO, Color a_Color)
	{
		if (a_GO != null)
		{
			UIWidget widget = a_GO.GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.color = a_Color;
			}
		}
	}

	public void ToggleOff(UIToggle a_Toggle)
	{
		// Resolves to the UIToggle overload below, with no delay and zero duration.
		this.ToggleOff(a_Toggle, 0.0f, 0.0f);
	}

	/// <summary>
	/// Looks up the UIToggle and forwards to the UIToggle overload; nothing happens when the object
	/// or the toggle is missing.
	/// </summary>
	public void ToggleOff(GameObject a_GO, float a_Delay = 0.0f, float a_Time = 0.0f)
	{
		if (a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if (toggle != null)
			{
				this.ToggleOff(toggle, a_Delay, a_Time);
			}
		}
	}

	/// <summary>
	/// With a TweenAlpha on the active sprite, the sprite fades from 1 to 0; otherwise it snaps to
	/// transparent white, which also replaces any tint. The toggle value changes at once, even
	/// while a fade is still running.
	/// </summary>
	public void ToggleOff(UIToggle a_Toggle, float a_Delay, float a_Duration)
	{
		if (a_Toggle != null)
		{
			if (a_Toggle.activeSprite != null)
			{
				GameObject obj = a_Toggle.activeSprite.gameObject;
				TweenAlpha tweenAlpha = obj.GetComponent<TweenAlpha>();
				if (tweenAlpha != null)
				{
					tweenAlpha.from = 1f;
					tweenAlpha.to = 0f;
					tweenAlpha.delay = a_Delay;
					tweenAlpha.duration = a_Duration;
					tweenAlpha.enabled = true;
				}
				else
				{
					UIWidget widget = a_Toggle.activeSprite;
					if (widget != null)
					{
						widget.color = new Color(1f, 1f, 1f, 0f);
					}
				}
			}
			a_Toggle.startsActive = false;
			a_Toggle.value = false;
		}
	}

	public void ToggleOn(UIToggle a_Toggle)
	{
		this.ToggleOn(a_Toggle, 0.0f, 0.0f);
	}

	public void ToggleOn(GameObject a_GO, float a_Delay = 0.0f, float a_Time = 0.0f)
	{
		if (a_GO != null)
		{
			UIToggle toggle = a_GO.GetComponent<UIToggle>();
			if (toggle != null)
			{
				this.ToggleOn(toggle, a_Delay, a_Time);
			}
		}
	}

	/// <summary>
	/// Mirror of ToggleOff with a 0 to 1 fade; without a TweenAlpha the sprite becomes opaque
	/// white.
	/// </summary>
	public void ToggleOn(UIToggle a_Toggle, float a_Delay, float a_Duration)
	{
		if (a_Toggle != null)
		{
			if (a_Toggle.activeSprite != null)
			{
				GameObject obj = a_Toggle.activeSprite.gameObject;
				TweenAlpha tweenAlpha = obj.GetComponent<TweenAlpha>();
				if (tweenAlpha != null)
				{
					tweenAlpha.from = 0f;
					tweenAlpha.to = 1f;
					tweenAlpha.delay = a_Delay;
					tweenAlpha.duration = a_Duration;
					tweenAlpha.enabled = true;
				}
				else
				{
					UIWidget widget = a_Toggle.activeSprite;
					if (widget != null)
					{
						widget.color = new Color(1f, 1f, 1f, 1f);
					}
				}
			}
			a_Toggle.startsActive = false;
			a_Toggle.value = true;
			// UIToggle.current is set around UIToggledObjects.Toggle, which reads the toggle from
			// it, and cleared afterwards so later code does not see a stale sender.
			UIToggle.current = a_Toggle;
			UIToggledObjects toggledObjects = a_Toggle.GetComponent<UIToggledObjects>();
			if (toggledObjects != null)
			{
				toggledObjects.Toggle();
			}
			UIToggle.current = null;
		}
	}

/*	UISprite Logic		*/
	public void SetUISprite(GameObject a_GO, string a_strName)
	{
		// Works on UI2DSprite, which uses Unity Sprite assets. The depth, size and alpha helpers
		// below use NGUI's atlas-based UISprite instead.
		if (a_GO != null)
		{
			UI2DSprite uiSprite = a_GO.GetComponent<UI2DSprite>();
			if (uiSprite != null)
			{
				// An empty name clears the image instead of loading one.
				if (string.IsNullOrEmpty(a_strName) == true)
				{
					uiSprite.sprite2D = null;
				}
				else
				{
					uiSprite.sprite2D = ResourceMgr.Instance.Load(a_strName, typeof(Sprite)) as Sprite;

					// A failed load leaves sprite2D null; it is only logged, in gray, in debug
					// builds.
					if (uiSprite.sprite2D == null)
					{
						if (CSUtils.IsDebug())	{ Debug.LogFormat("<color={0}>Exception Error : [ Image Name : {1} ] , [ Control Name : {2} ]</color>",
																								Color.gray, a_strName, a_GO.name); }
					}
				}
			}
		}
	}

	//이미지 사이즈 변경
	public void SetUISpriteSize(GameObject a_GO, Vector2 a_Size)
	{
		if (a_GO != null)
		{
			UIWidget uiSprite = a_GO.GetComponent<UIWidget>();
			if (uiSprite != null)
			{
				uiSprite.width  = (int)a_Size.x;
				uiSprite.height = (int)a_Size.y;
			}
		}
	}

	//원본사이즈로 UISprite Change
	public void SetUISpriteOriginSize(GameObject a_GO)
	{
		if (a_GO != null)
		{
			// Size comes from GetUISpriteSize; without a UISprite that size is zero and is still
			// applied.
			Vector2 size = GetUISpriteSize(a_GO);
			SetUISpriteSize(a_GO, size);
		}
	}

	//UISprite Depth Change
	public void SetUISpriteDepth(GameObject a_GO, int a_Depth)
	{
		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				uiSprite.depth = a_Depth;
			}
		}
	}

	//UISprite Size 가져오기
	public Vector2 GetUISpriteSize(GameObject a_GO)
	{
		Vector2 size = Vector2.zero;
		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				// Size of the atlas entry, not the widget's current on-screen size.
				size = new Vector2(uiSprite.GetAtlasSprite().width, uiSprite.GetAtlasSprite().height);
			}
		}
		return size;
	}

	//UISprite Alpha Change
	public void SetSpriteAlpha(GameObject a_GO, float a_Alpha)
	{
		if (a_GO != null)
		{
			UISprite uiSprite = a_GO.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				uiSprite.alpha = a_Alpha;
			}
		}
	}

	public void SetLabelColor(GameObject a_GO, Color a_Color)
	{
		if (a_GO != null)
		{
			UILabel label = a_GO.GetComponent<UILabel>();
			if (label != null)
			{
				label.color = a_Color;
			}
		}
	}

	//버튼 상태 변경
	public void SetButtonState(GameObject a_GO, bool a_Active)
	{
		if (a_GO != null)
		{
			UIButton uiButton = a_GO.GetComponent<UIButton>();
			if (uiButton != null)
			{
				uiButton.isEnabled = a_Active;
			}
		}
	}

	/// <summary>
	/// The same name goes to SetUISprite, which sets a UI2DSprite image, and to the UIButton's
	/// normalSprite. The collider is switched together with the button's enabled state.
	/// </summary>
	public void SetButtonState(GameObject a_GO, string a_SpriteName, bool a_Active)
	{
		if (a_GO != null)
		{
			SetUISprite( a_GO , a_SpriteName );
			SetBoxColliderState( a_GO , a_Active );

			UIButton uiButton = a_GO.GetComponent<UIButton>();
			if (uiButton != null)
			{
				uiButton.isEnabled   = a_Active;
				uiButton.normalSprite = a_SpriteName;
			}
		}
	}

	//버튼 상태 변경
	public void SetButtonState(GameObject a_GO, float a_Alpha, bool a_Active)
	{
		// One alpha is set on the sprite and on each UIButton tint, so hover, pressed and disabled
		// states share the same transparency. defaultColor is reset to white, dropping any earlier
		// tint.
		if (a_GO != null)
		{
			//sprite
			UISprite uiSprite = a_GO.GetComponent<UISprite>();
			if (uiSprite != null)
			{
				uiSprite.alpha = a_Alpha;
			}

			//collider
			BoxCollider boxCollider = a_GO.GetComponent<BoxCollider>();
			if (boxCollider != null)
			{
				boxCollider.enabled = a_Active;
			}

			//buttom
			UIButton uiButton = a_GO.GetComponent<UIButton>();
			if (uiButton != null)
			{
				uiButton.isEnabled     = a_Active;
				uiButton.hover.a       = a_Alpha;
				uiButton.pressed.a     = a_Alpha;
				uiButton.disabledColor.a = a_Alpha;
				uiButton.defaultColor  = new Color(1f, 1f, 1f, a_Alpha);
			}
		}
	}

	//Active UIBoxCollider
	public void SetBoxColliderState(GameObject a_GO, bool a_Active)
	{
		if (a_GO != null)
		{
			//collider
			BoxCollider boxCollider = a_GO.GetComponent<BoxCollider>();
			if (boxCollider != null)
			{
				boxCollider.enabled = a_Active;
			}
		}
	}

	/// <summary>
	/// Resets the panel's local position to zero and its clip offset to a_Offset. a_Pos is used
	/// only as the target of an attached SpringPanel.
	/// </summary>
	public void OnResetScrollViewPosition(Transform a_Trans, Vector3 a_Pos, Vector3 a_Offset)
	{
		Transform currTrans = a_Trans;
		if (currTrans != null)
		{
			currTrans.localPosition = Vector3.zero;

			UIPanel uiPanel = currTrans.GetComponent<UIPanel>();
			if (uiPanel != null)
			{
				uiPanel.clipOffset = a_Offset;
			}

			SpringPanel springPan = currTrans.GetComponent<SpringPanel>();
			if (springPan != null)
			{
				springPan.target = a_Pos;
			}
		}
	}

	/// <summary>
	/// Places a tooltip beside the last NGUI pointer position, clamped inside the UI area.
	/// </summary>
	public void SetTooltipPosition(Transform a_TransTarget)
	{
		if (a_TransTarget != null)
		{
			Vector2 retUISize  = GetUIScreen();
			Vector2 retSizeRto = GetUIScreenRatio();

			// Pointer pixels become center-origin UI units: with a 1280 UI width on a
			// 640-pixel-wide screen the ratio is 2, so a click at x 480 becomes (480 - 320) * 2 =
			// 320.
			Vector3 posView = UICamera.lastEventPosition;
			posView.x = posView.x - (Screen.width * 0.5f);
			posView.y = posView.y - (Screen.height * 0.5f);
			posView.x = posView.x * retSizeRto.x;
			posView.y = posView.y * retSizeRto.y;

			// Both margins are 2% of the UI width, including the vertical one.
			Vector3 margin = new Vector3(retUISize.x * 0.02f, retUISize.x * 0.02f, 0f);

			UIWidget uiWidget = a_TransTarget.GetComponentInChildren<UIWidget>();
			if (uiWidget)
			{
				// Anchors are refreshed first so the bounds below reflect the widget's current
				// layout.
				uiWidget.ResetAndUpdateAnchors();
			}
			Bounds bounds	 = NGUIMath.CalculateRelativeWidgetBounds(a_TransTarget);
			Vector3 boundSize = bounds.size;
			// 26 units are added to the measured height before placement.
			boundSize.y		 = boundSize.y + 26f;

			Vector3 posTmpA			= Vector3.zero;
			// posTmpA is the tooltip's far edge and posTmpB its center. Horizontally the tooltip
			// goes further out on the pointer's side of center. Vertically it goes below the
			// pointer only when the pointer is in the upper half and the tooltip is taller than
			// half the UI; otherwise it goes above.
			posTmpA.x = posView.x > 0 ? posView.x + margin.x + boundSize.x : posView.x - margin.x - boundSize.x;
			posTmpA.y = posView.y > 0 && boundSize.y > (retUISize.y * 0.5f) ? posView.y - margin.y - boundSize.y : posView.y + margin.y + boundSize.y;

			Vector3 posTmpB = Vector3.zero;
			posTmpB.x = posView.x > 0 ? posView.x + margin.x + (boundSize.x * 0.5f) : posView.x - margin.x - (boundSize.x * 0.5f);
			posTmpB.y = posView.y > 0 && boundSize.y > (retUISize.y * 0.5f) ? posView.y - margin.y - (boundSize.y * 0.5f) : posView.y + margin.y + (boundSize.y * 0.5f);

			// When the far edge passes a UI border, the center is clamped so that edge sits on the
			// border. Example: UI width 1280 (half 640), pointer x 500, margin 25.6 and width 300
			// give a far edge of 825.6, so center x becomes 640 - 150 = 490.
			if (posTmpA.x > retUISize.x * 0.5f)
			{
				posTmpB.x = (retUISize.x * 0.5f) - (boundSize.x * 0.5f);
			}
			else if (posTmpA.x < 0f - retUISize.x * 0.5f)
			{
				posTmpB.x = 0f - (retUISize.x * 0.5f) + (boundSize.x * 0.5f);
			}

			if (posTmpA.y > retUISize.y * 0.5f)
			{
				posTmpB.y = (retUISize.y * 0.5f) - (boundSize.y * 0.5f);
			}
			else if (posTmpA.y < 0f - retUISize.y * 0.5f)
			{
				posTmpB.y = 0f - (retUISize.y * 0.5f) + (boundSize.y * 0.5f);
			}
			a_TransTarget.localPosition = posTmpB;
		}
	}


	/* 좌표 공간 Check Logic*/
	long GetNationTID(long a_TroopsTID)
	{
		// A missing or non-positive nation falls back to 101 and is logged in debug builds.
		long TPOS_NAT = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", a_TroopsTID);
		if (TPOS_NAT <= 0)
		{
			if (CSUtils.IsDebug())	{ Debug.LogError("Can Not Found Nation : " + TPOS_NAT); }
			TPOS_NAT = 101;
		}
		return TPOS_NAT;
	}

	/// <summary>
	/// Builds on GetNationTID, and GetNationWID builds on this one, so a miss is logged at each
	/// level it passes through. Here and there a missing value falls back to 0.
	/// </summary>
	long GetNationGID(long a_TroopsTID)
	{
		long TPOS_NAT = GetNationTID(a_TroopsTID);
		long NAT_INDEX = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_INDEX", TPOS_NAT);
		if (NAT_INDEX <= 0)
		{
			if (CSUtils.IsDebug())	{ Debug.LogError("Can Not Found NationGroup : " + NAT_INDEX); }
			NAT_INDEX = 0;
		}
		return NAT_INDEX;
	}

	long GetNationWID(long a_TroopsTID)
	{
		long NAT_INDEX   = GetNationGID(a_TroopsTID);
		long NATG_INDEX = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_INDEX", NAT_INDEX);
		if (NATG_INDEX <= 0)
		{
			if (CSUtils.IsDebug())	{ Debug.LogError("Can Not Found NationWorld : " + NATG_INDEX); }
			NATG_INDEX = 0;
		}
		return NATG_INDEX;
	}

	/// <summary>
	/// Maps NAT_MODE_CLASS to a localized label; a non-positive id or an unlisted mode gives an
	/// empty string.
	/// </summary>
	public string GetNationMode(long a_NationTID)
	{
		string retName = string.Empty;
		if (a_NationTID > 0)
		{
			long retWord = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_MODE_CLASS", a_NationTID);
			switch (retWord)
			{
			case (int)ENATION_MODE.ENATION_MODE_LOCAL:	 retName = CSUtils.GetLocalString("CSUtilManager__1"); break;
			case (int)ENATION_MODE.ENATION_MODE_WUHUO:	 retName = CSUtils.GetLocalString("CSUtilManager__2"); break;
			case (int)ENATION_MODE.ENATION_MODE_AOISHIN: retName = CSUtils.GetLocalString("CSUtilManager__3"); break;
			}
		}
		return retName;
	}

	/// <summary>
	/// There are three paths. A position with no TPOS_REQ_ATK quest is open. Position number 1
	/// follows its nation's unlock. Any other number needs that quest completed, meaning
	/// QST_COM_EXE above 0 in player data.
	/// </summary>
	public bool IsOpenableTroopsTID(long a_TroopsTID)
	{
		bool isOpenable = false;

		long TPOS_REQ_ATK  = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_REQ_ATK", a_TroopsTID);
		if (TPOS_REQ_ATK <= 0)
		{
			isOpenable = true;   // 침공 총단계 오픈 퀘스트가 필요한 경우만
		}
		else
		{
			long TPOS_NUM      = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NUM", a_TroopsTID);
			if (TPOS_NUM == 1)
			{
				long TPOS_NAT      = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_NAT", a_TroopsTID);
				if (IsOpenableNationTID(TPOS_NAT))
				{
					isOpenable = true;   // 시작의 섬 전체 지역 중 하나가 열렸을 경우
				}
			}
			else
			{
				long QST_COM_EXE = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(TPOS_REQ_ATK, (long)EPLAYERINFO_TYPE.QST_COM_EXE);
				if (QST_COM_EXE > 0)
				{
					isOpenable = true;   //완료된 퀘스트일 경우
				}
			}
		}

		return isOpenable;
	}

	public bool IsOpenableNationTID(long a_NationTID)
	{
		// Ids below 100 are never openable.
		if (a_NationTID < 100)
			return false;

		bool isOpenable = false;

		long NAT_REQ_SPAWN_TROOP = CSVDataParser.Instance.GetCSVIntData("Nation", "NAT_REQ_SPAWN_TROOP", a_NationTID);
		// 0 means unrestricted and a positive value names the quest to check; a negative value
		// leaves the nation closed.
		if (NAT_REQ_SPAWN_TROOP == 0)
		{
			isOpenable = true;   // 제한이 없는 지역인경우
		}
		else if (NAT_REQ_SPAWN_TROOP > 0)
		{
			long QST_COM_EXE     = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(NAT_REQ_SPAWN_TROOP, (long)EPLAYERINFO_TYPE.QST_COM_EXE);
			if (QST_COM_EXE > 0)
			{
				isOpenable = true;   //완료된 지역퀘스트일 경우
			}
		}

		return isOpenable;
	}

	/// <summary>
	/// Unlike the nation check, any non-positive requirement counts as unrestricted.
	/// </summary>
	public bool IsOpenableNationGID(long a_NationGID)
	{
		bool isOpenable = false;

		long NATG_REQ_SPAWN_TROOP = CSVDataParser.Instance.GetCSVIntData("NationGroup", "NATG_REQ_SPAWN_TROOP", a_NationGID);
		if (NATG_REQ_SPAWN_TROOP <= 0)
		{
			isOpenable = true;   // 제한이 없는 지역그룹일 경우
		}
		else
		{
			long QST_COM_EXE         = CSPlayer.Instance.myPlayerInfoManager.GetPlayerData(NATG_REQ_SPAWN_TROOP, (long)EPLAYERINFO_TYPE.QST_COM_EXE);
			if (QST_COM_EXE > 0)
			{
				isOpenable = true;   //완료된 지역그룹일 경우
			}
		}

		return isOpenable;
	}

	// 해당 NATION_GROUP에 속해있는 첫번째 NATION_TID
	public long GetFirstNationTIDByNationGID(long a_NationGID)
	{
		// Smallest nation id whose NAT_INDEX equals the group, or 0 when none match. Seeding with
		// the first element keeps Math.Min from being pulled down to 0.
		long retNationTID = 0;

		List<long> nationTIDs = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", a_NationGID.ToString());

		if (nationTIDs.Count > 0)
		{
			retNationTID = nationTIDs[0];
		}

		for (int i = 0; i < nationTIDs.Count; ++i)
		{
			retNationTID = Math.Min(retNationTID, nationTIDs[i]);
		}

		return retNationTID;
	}

	// 해당 NATION_GROUP에 속해있는 첫번째 TPOS_ID
	public long GetFirstTposIDByNationGID(long a_NationGID)
	{
		// Takes the smallest nation in the group, then the smallest troops position that points to
		// that nation; an empty list at either step leaves 0.
		long retTroopsTID = 0;

		List<long> nationTIDs = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", a_NationGID.ToString());

		long firstNationTID = 0;
		if (nationTIDs.Count > 0)
		{
			firstNationTID = nationTIDs[0];
		}

		for (int i = 0; i < nationTIDs.Count; ++i)
		{
			firstNationTID = Math.Min(firstNationTID, nationTIDs[i]);
		}

		List<long> troopsTIDs = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", firstNationTID.ToString());

		if (troopsTIDs.Count > 0)
		{
			retTroopsTID = troopsTIDs[0];
		}

		for (int i = 0; i < troopsTIDs.Count; ++i)
		{
			retTroopsTID = Math.Min(retTroopsTID, troopsTIDs[i]);
		}

		return retTroopsTID;
	}

	// 해당 NATION_GROUP에 속해있는 마지막 TPOS_ID
	public long GetLastTposIDByNationGID(long a_NationGID)
	{
		// Math.Max is seeded with 0, so an empty list, or one with only non-positive ids, gives 0,
		// and the troops lookup then searches for nation 0.
		long retTroopsTID = 0;

		List<long> nationTIDs = CSVDataParser.Instance.GetColumnSameList("Nation", "NAT_INDEX", a_NationGID.ToString());

		long lastNationTID = 0;
		for (int i = 0; i < nationTIDs.Count; ++i)
		{
			lastNationTID = Math.Max(lastNationTID, nationTIDs[i]);
		}

		List<long> troopsTIDs = CSVDataParser.Instance.GetColumnSameList("TroopsPosition", "TPOS_NAT", lastNationTID.ToString());

		for (int i = 0; i < troopsTIDs.Count; ++i)
		{
			retTroopsTID = Math.Max(retTroopsTID, troopsTIDs[i]);
		}

		return retTroopsTID;
	}

	/// <summary>
	/// Compares the player's BLD_INDEX_120 value with STAR_EFFECT_REQ_BLD_LV on row key + 1, the
	/// requirement stored on the next row. A key of 0 or below is always false.
	/// </summary>
	public bool IsConditionLV(long key)
	{
		if (key > 0)
		{
			long curLV = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)EPLAYERINFO_TYPE.BLD_INDEX_120);
			long reqLV = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_BLD_LV", key + 1);

			if (curLV >= reqLV)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same next-row rule, comparing STAR_EFFECT_REQ_UPG_SILVER against the player's
	/// RES_NORMAL_SILVER_0.
	/// </summary>
	public bool IsConditionSilver(long key)
	{
		if (key > 0)
		{
			long silver = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(0, (long)EPLAYERINFO_TYPE.RES_NORMAL_SILVER_0);
			long conSilver = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_REQ_UPG_SILVER", key + 1);

			if (silver >= conSilver)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True while the row's current level is below its max, so a maxed row blocks upgrades.
	/// </summary>
	public bool IsConditionMaxLV(long a_TID)
	{
		if (a_TID > 0)
		{
			long Level = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_CUR_LV", a_TID);
			long MaxLevel = CSVDataParser.Instance.GetCSVIntData("StarEffect", "STAR_EFFECT_MAX_LV", a_TID);

			if (Level < MaxLevel)
			{
				return true;
			}
		}
		return false;
	}

	//진형 레벨업 가능한지에 대한정보
	public bool IsUpgradeFormation(long a_TID)
	{
		// Upgradeable only when the max-level, building-level and silver checks all pass, in that
		// order; the later table reads are skipped once one fails.
		bool isUpgradeable = false;

		if (a_TID > 0)
		{
			long key = a_TID;
			if (IsConditionMaxLV(key))
			{
				if (IsConditionLV(key))
				{
					if (IsConditionSilver(key))
					{
						isUpgradeable = true;
					}
				}
			}
		}

		return isUpgradeable;
	}

	public void OnActiveEventUI(bool a_IsActive)
	{
		OnActiveEvent2DUI(a_IsActive);
		OnActiveEvent3DUI(a_IsActive);
	}

	public void OnActiveEvent2DUI(bool a_IsActive)
	{

	}
	public void OnActiveEvent3DUI(bool a_IsActive)
	{

	}

	public bool GetCurrentState()
	{
		bool retActive = true;
		
		return retActive;
	}
	
	/// <summary>
	/// Without includeChildren, only the object itself is cancelled. With it,
	/// GetComponentsInChildren also returns the object's own Transform, so the root is cancelled
	/// along with its active descendants; inactive children are not reached.
	/// </summary>
	public void CancelLeanTween(GameObject go, bool includeChildren = false)
	{
		if (includeChildren)
		{
			Transform[] transforms = go.GetComponentsInChildren<Transform>();
			for (int i = 0; i < transforms.Length; ++i)
			{
				LeanTween.cancel(transforms[i].gameObject);
			}
		}
		else
		{
			LeanTween.cancel(go);
		}
	}

	/// <summary>
	/// Reuses a component of the original's runtime type on the destination or adds one, then
	/// copies each public field by reflection. Properties and non-public fields are not copied, so
	/// values held behind properties keep the destination's state.
	/// </summary>
	public T CopyComponent<T>(T original, GameObject destination) where T : Component
	{
		System.Type type = original.GetType();
		Component copy = destination.GetComponent(type);
		if (copy == null)
		{
			copy = destination.AddComponent(type);
		}

		// Copied fields can be restricted with BindingFlags
		MemberInfo[] memberInfos = type.GetMembers();
		FieldInfo[]	fields = type.GetFields();
		foreach (FieldInfo field in fields)
		{
			field.SetValue(copy, field.GetValue(original));
		}
		return copy as T;
	}

	public void RefreshShader(GameObject go)
	{
		// The true argument includes inactive renderers. Each shader is looked up again by its own
		// name with Shader.Find and reassigned.
		Renderer[] renderers = go.GetComponentsInChildren<Renderer>(true);

		for (int i = 0; i < renderers.Length; ++i)
		{
			Material[] materials = renderers[i].sharedMaterials;
			for (int j = 0; j < materials.Length; ++j)
			{
				if( materials[j] != null && materials[j].shader != null )
				{
					string shaderName		= materials[j].shader.name;
					Shader newShader		= Shader.Find(shaderName);

					if( newShader != null )
					{
						// sharedMaterials holds the shared Material objects, so the change reaches
						// every renderer using that material. When the lookup fails, the old
						// shader stays and the miss is logged in debug builds.
						renderers[i].sharedMaterials[j].shader = newShader;
					}
					else if(CSUtils.IsDebug())
					{
						Debug.Log("shader not found!!! - " + shaderName );
					}
				}
			}
		}
	}
}
