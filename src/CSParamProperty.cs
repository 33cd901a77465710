/// <summary>
/// Stores one params array and reads typed values back from it through CSParam, with one GetValue
/// overload for each CSParam pattern.
/// </summary>
public class CSParamProperty
{
	private string _msgSystemID;

	private object[] _param;

	public string MsgSystemID
	{
		get
		{
			return this._msgSystemID;
		}
		set
		{
			this._msgSystemID = value;
		}
	}

	public CSParamProperty()
	{
	}

	~CSParamProperty()
	{
		this._param = null;
		this._msgSystemID = null;
	}

	/// <summary>
	/// Keeps the array reference as given. Until Set is called, _param is null, and every GetValue
	/// logs an error and returns false.
	/// </summary>
	public void Set(params object[] arg)
	{
		this._param = arg;
	}

	/// <summary>
	/// Each overload reads from index 0 again. So GetValue(out long) followed by GetValue(out
	/// string) both look at the first element, and the second call fails if that element is a long.
	/// </summary>
	public bool GetValue(out long par1)
	{
		return CSParam.GetValue(out par1, this._param);
	}

	public bool GetValue(out long par1, out long par2)
	{
		return CSParam.GetValue(out par1, out par2, this._param);
	}

	public bool GetValue(out long par1, out long par2, out long par3)
	{
		return CSParam.GetValue(out par1, out par2, out par3, this._param);
	}

	public bool GetValue(out long par1, out long par2, out long par3, out long par4)
	{
		return CSParam.GetValue(out par1, out par2, out par3, out par4, this._param);
	}

	public bool GetValue(out string par1)
	{
		return CSParam.GetValue(out par1, this._param);
	}

	public bool GetValue(out string par1, out string par2)
	{
		return CSParam.GetValue(out par1, out par2, this._param);
	}

	public bool GetValue(out string par1, out string par2, out string par3)
	{
		return CSParam.GetValue(out par1, out par2, out par3, this._param);
	}

	public bool GetValue(out long par1, out string par2)
	{
		return CSParam.GetValue(out par1, out par2, this._param);
	}

	public bool GetValue(out long par1, out long par2, out string par3)
	{
		return CSParam.GetValue(out par1, out par2, out par3, this._param);
	}

	public bool GetValue(out long par1, out string par2, out string par3)
	{
		return CSParam.GetValue(out par1, out par2, out par3, this._param);
	}

	/// <summary>
	/// Succeeds only when the first element is a bool.
	/// </summary>
	public bool GetValue(out bool par1)
	{
		return CSParam.GetValue(out par1, this._param);
	}
}
