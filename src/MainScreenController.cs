/*
 * Maps layout values authored for a 1152x720 reference screen onto the real screen and back. The
 * static scale factors are the current screen size divided by the reference size, and they stay at
 * 1 until SetScaleFactor or SetResolution runs. The lazily created singleton holds ViewRect, whose
 * x offset is added when scaling points forward and subtracted when mapping them back. It also
 * holds the IsCalResolution switch, which turns forward scaling off.
 */
using UnityEngine;

public class MainScreenController
{
#region Public Static
    public static float ScaleFactor = 1f;
	public static int DefaultXResolution = 1152;
	public static int DefaultYResolution = 720;
	public static int CurScreen_Width = 1152;
	public static int CurScreen_Height = 720;
	/// <summary>
	/// Both factors start at 1, so scaling returns its input unchanged until a resolution is
	/// applied.
	/// </summary>
	public static float CurScaleFactorX = 1.0f;
	public static float CurScaleFactorY = 1.0f;
#endregion
	private static MainScreenController _instance;

	public Rect ViewRect;

	/// <summary>
	/// When false, CalculationSize and CalculationSizeByViewRect pass values through unscaled, but
	/// the GetDefaultResolution methods ignore it and still divide.
	/// </summary>
	private bool _isCalResolution = true;

	public static float GetXLength(float length)
	{
		return length * CurScaleFactorX;	
	}
	public static float GetYLength(float length)
	{
		return length * CurScaleFactorY;	
	}

	#region 取得怭身屬性
	/** 取得怭身屬性 **/
	public static MainScreenController Instance
	{
		get
		{
			if( _instance == null )
				_instance = new MainScreenController();
			return _instance;
		}
	}

	public bool IsCalResolution
	{
		get	{ return _isCalResolution; }
		set	{ _isCalResolution = value; }	
	}
	#endregion

	#region 設定Scale值
	/// <summary>
	/// Each axis is refreshed only when the live screen size differs from the cached one. For a
	/// 1920x1080 screen, X becomes 1920/1152 ≈ 1.667 and Y becomes 1080/720 = 1.5.
	/// </summary>
	public void SetScaleFactor()
	{
		if(CurScreen_Width != Screen.width)
		{
			CurScreen_Width = Screen.width;
			CurScaleFactorX = (float)CurScreen_Width/DefaultXResolution;
		}
		
		if(CurScreen_Height != Screen.height)
		{
			CurScreen_Height = Screen.height;
			CurScaleFactorY = (float)CurScreen_Height/DefaultYResolution;
		}
	}
	#endregion

	#region 取得計算後的寬高
	public void CalculationSize(float x, float y, out float width, out float height)
	{
		if(_isCalResolution)
		{
			width = GetXLength(x);
			height = GetYLength(y);
		}
		else
		{
			width = x;
			height = y;
		}
	}
	
	public void CalculationSizeByViewRect(float x, float y, out float outX, out float outY)
	{
		if(IsCalResolution)
		{
			// Only x is shifted by ViewRect.x; y is scaled but never offset by ViewRect.y.
			outX = ViewRect.x+GetXLength(x);
			outY = GetYLength(y);
		}
		else
		{
			outX = ViewRect.x+x;
			outY = y;
		}
	}

	public Vector2 GetVector2(float x,  float y)
	{
		float vX;
		float vY;
		CalculationSizeByViewRect(x, y, out vX, out vY);
		return new Vector2(vX, vY);
	}

	/// <summary>
	/// Takes the smaller factor, or Y on a tie. Above 1, the length is multiplied by
	/// max(factor*0.8, 1); below 1, by 0.98; at exactly 1, it is unchanged. With X=1.5 and Y=2,
	/// 1.5*0.8=1.2, so 100 becomes 120. With X=1.1, 0.88 is raised to 1, so 100 stays 100.
	/// </summary>
	public float GetMinLengthBetweenXAndY(float length)
	{
		if(CurScaleFactorX < CurScaleFactorY)
		{
			float wantLength = length;
			if(CurScaleFactorX > 1f)
			{
				float math = Mathf.Max(CurScaleFactorX * 0.8f, 1f);
				wantLength = length * math;
			}
			else if(CurScaleFactorX < 1f)
			{
				wantLength = length * 0.98f;
			}
			return wantLength;
		}
		else
		{
			float wantLength = length;
			if(CurScaleFactorY > 1f)
			{
				float math = Mathf.Max(CurScaleFactorY * 0.8f, 1f);
				wantLength = length * math;
			}
			else if(CurScaleFactorY < 1f)
			{
				wantLength = length * 0.98f;
			}
			return wantLength;
		}
	}
	#endregion

	#region 取得計算前的長
	/// <summary>
	/// Undoes GetXLength by dividing by the factor, so 300 at a factor of 1.5 gives back 200.
	/// </summary>
	public float GetDefaultResolutionLength_X(float length)
	{
		return length / CurScaleFactorX;	
	}	
	
	public float GetDefaultResolutionLength_Y(float length)
	{
		return length / CurScaleFactorY;
	}

	public void GetDefaultResolutionPoint(float x, float y, out float outX, out float outY)
	{
		outX = GetDefaultResolutionLength_X(x-ViewRect.x);
		outY = GetDefaultResolutionLength_Y(y);
	}

	public void GetDefaultResolutionPosition(Rect position, out float x, out float y, out float width, out float height)
	{
		GetDefaultResolutionPoint(position.x, position.y, out x, out y);
		width = GetDefaultResolutionLength_X(position.width);
		height = GetDefaultResolutionLength_Y(position.height);
	}	
	#endregion

	#region 解析度設定
	public void SetResolution(int width, int height, bool fullScreen)
	{
		Screen.fullScreen = fullScreen;
		CurScreen_Width = width;
		CurScreen_Height = height;
		Screen.SetResolution(CurScreen_Width , CurScreen_Height, Screen.fullScreen);
				
		ViewRect.width = CurScreen_Width;
		ViewRect.height = CurScreen_Height;

		// The factors are recomputed unconditionally here, because the cached size has just been
		// overwritten, which would stop SetScaleFactor from noticing a change.
		CurScaleFactorX = (float)CurScreen_Width / DefaultXResolution;
		CurScaleFactorY = (float)CurScreen_Height / DefaultYResolution;

		// ViewRect was just sized to the full screen, so both offsets work out to 0 here.
		ViewRect.x = (CurScreen_Width - ViewRect.width) / 2;
		ViewRect.y = (CurScreen_Height - ViewRect.height) / 2;
	}

	public void Check_Resolution()
	{		
		if(GlobalConfig.IsSmartPhone())
		{
			SetResolution(CurScreen_Width, CurScreen_Height, true);
		}
		else if(GlobalConfig.IsWebPlayer())
		{
			if(CSUtils.IsDebug())
			{
				Debug.Log("WantingXResolution " + CurScreen_Width);
			}
			SetResolution(CurScreen_Width, CurScreen_Height, false);
		}
		else if(GlobalConfig.IsDeskTop())
		{
			if(CSUtils.IsDebug())
			{
				Debug.Log("aaWantingXResolution " + CurScreen_Width);
			}
			// Passing the current mode means each desktop call keeps the window in the
			// mode it is already in.
			SetResolution(CurScreen_Width, CurScreen_Height, Screen.fullScreen);
		}
	}

	#endregion

	#region 是否高寬不超過畫面範圍
	/// <summary>
	/// Only the right edge, xPos+width, is compared with the cached screen width; the left edge is
	/// not tested.
	/// </summary>
	public bool IsWidthLineInRightScreen(float xPos, float width)
	{
		if(xPos+width > CurScreen_Width)
		{			
			return false;
		}
		return true;
	}
	
	public bool IsHeightLineInTopScreen(float yPos, float height)
	{
		if(yPos < 0)
		{
			return false;
		}
		return true;
	}
	#endregion
			
}
