/*
 * Keeps one persistent MonoBehaviour that holds inspector-assigned font lists and returns fonts
 * either by name or by a size band taken from the screen width. Awake keeps the first copy, and
 * the Instance getter finds one lazily; both mark it to survive scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Text; // StringBuilder

using LitJson;

public class FontManager : MonoBehaviour
{
	private static FontManager _instance;

	[SerializeField] private List<Font> dynamicfontList = new List<Font>();
	[SerializeField] private List<Font> unicodefontList = new List<Font>();

	private static Font defaultFont;

	public static FontManager Instance
	{
		get
		{
			if ( _instance == null )
			{
				_instance = FindObjectOfType<FontManager>( );
				DontDestroyOnLoad( _instance.gameObject );
			}

			return _instance;
		}
	}

	private void Awake()
	{
		// Awake registers the first copy as _instance; any later copy is destroyed.
		if( _instance != null && _instance != this )
		{
			Destroy( this.gameObject );
			return;
		}

		if( _instance == null )
		{
			_instance = this;
			DontDestroyOnLoad( this.gameObject );
		}
	}

	/// <summary>
	/// A null name returns the first dynamic font when the list has one; a non-null name needs an
	/// exact match with a non-null entry.
	/// </summary>
	public Font GetDynamicFont( string name )
	{
		if( name == null && dynamicfontList.Count > 0 )
		{
			return dynamicfontList[0];
		}

		if( name != null )
		{
			for( int i = 0, c = dynamicfontList.Count; i < c; ++i )
			{
				if( dynamicfontList[i] != null && dynamicfontList[i].name == name )
				{
					return dynamicfontList[i];
				}
			}
		}

		// A name not found in the dynamic list, or an empty dynamic list, falls through to one
		// shared empty Font created on demand.
		if( defaultFont == null )
		{
			defaultFont = new Font();
		}

		return defaultFont;
	}

	public Font GetFont()
	{
		return GetDynamicFont( null );
	}

	public Font GetUnicodeFont()
	{
		// The lookup name ends in the GetDefaultFontSize value. An empty list gives null, and a
		// missing name falls back to the first entry.
		string fontFullName = "AuctionGothic_Bold_" + GetDefaultFontSize( );

		for( int i = 0, c = unicodefontList.Count; i < c; ++i )
		{
			if( unicodefontList[i].name == fontFullName )
			{
				return unicodefontList[i];

			}
		}

		if(unicodefontList.Count == 0)
		{
			return null;
		}

		if(CSUtils.IsDebug())
		{
			Debug.Log("CriticalError UnicodeFont does not exist " + fontFullName);
		}
	
		return unicodefontList[0];
	}

	/// <summary>
	/// Width bands: below 820 gives 10, 820 to 1000 gives 12, and anything wider gives 14; e.g.
	/// 1024 gives 14.
	/// </summary>
	public static int GetDefaultFontSize()
	{
		int width = Screen.currentResolution.width;
		int fontSize = 10;

		if (width < 820)
		{
			fontSize = 10;
		}
		else if (width <= 1000)
		{
			fontSize = 12;
		}
		else {
			fontSize = 14;
		}
		
		return fontSize;
	}
}
