/*
 * Reads typed values in order from a params object array. The private readers check the element at
 * a shared index, convert it, and advance the index on success. The public GetValue overloads
 * chain the readers from index 0 with &&, so the first missing or mistyped element stops the read
 * and leaves later outputs at their defaults. The list and array helpers pull up to five longs the
 * same way.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class CSParam
{
	/// <summary>
	/// Accepts only a boxed long or int, widening an int to long. Any other type, such as a boxed
	/// short, fails with an error log and leaves index unchanged.
	/// </summary>
	private static bool GetLongValue(ref int index, out long par1, params object[] arg)
	{
		par1 = 0L;
		if (arg == null)
		{
			Debug.LogError(" Failed Get Long Value : arg is null");
			return false;
		}
		if (arg.Length > index)
		{
			if (arg[index].GetType() == typeof(long))
			{
				par1 = (long)arg[index];
				// index moves only on success, so after a failed read it still points at the
				// element that failed.
				index++;
				return true;
			}
			if (arg[index].GetType() == typeof(int))
			{
				par1 = (long)((int)arg[index]);
				index++;
				return true;
			}
			Debug.LogError(string.Concat(new object[]
			{
				" Failed Get Long Value : No Same Type = ",
				arg[index].GetType(),
				" index = ",
				index,
				" length = ",
				arg.Length
			}));
		}
		else if (CSUtils.IsDebug())
		{
			// Running past the end logs only in debug builds; in other builds it returns false
			// silently.
			Debug.LogWarning(" Failed Get Long Value : Over Index = " + arg.Length);
		}
		return false;
	}

	/// <summary>
	/// Uses an is-check, so a null element fails with "(null)" in the log instead of throwing.
	/// </summary>
	private static bool GetStringValue(ref int index, out string par1, params object[] arg)
	{
		par1 = null;
		if (arg == null)
		{
			Debug.LogError(" Failed Get String Value : arg is null");
			return false;
		}
		if (arg.Length > index)
		{
			if (arg[index] is string)
			{
				par1 = (string)arg[index];
				index++;
				return true;
			}
			Debug.LogError(" Failed Get String Value : No Same Type = " + ((arg[index] != null) ? arg[index].GetType().ToString() : "(null)"));
		}
		else if (CSUtils.IsDebug())
		{
			Debug.LogWarning(" Failed Get String Value : Over Index = " + arg.Length);
		}
		return false;
	}

	/// <summary>
	/// Accepts only an element whose exact type is bool.
	/// </summary>
	private static bool GetBooleanValue(ref int index, out bool par1, params object[] arg)
	{
		par1 = false;
		if (arg == null)
		{
			Debug.LogError(" Failed Get Boolean Value : arg is null");
			return false;
		}
		if (arg.Length > index)
		{
			if (arg[index].GetType() == typeof(bool))
			{
				par1 = (bool)arg[index];
				index++;
				return true;
			}
			Debug.LogError(" Failed Get Boolean Value : No Same Type = " + arg[index].GetType());
		}
		else if (CSUtils.IsDebug())
		{
			Debug.LogWarning(" Failed Get Boolean Value : Over Index = " + arg.Length);
		}
		return false;
	}

	public static bool GetValue(out long par1, params object[] arg)
	{
		int num = 0;
		par1 = 0L;
		return CSParam.GetLongValue(ref num, out par1, arg);
	}

	public static bool GetValue(out long par1, out long par2, params object[] arg)
	{
		int num = 0;
		par1 = 0L;
		par2 = 0L;
		// If the first read fails, the second read is skipped and par2 stays 0.
		return CSParam.GetLongValue(ref num, out par1, arg) && CSParam.GetLongValue(ref num, out par2, arg);
	}

	public static bool GetValue(out long par1, out long par2, out long par3, params object[] arg)
	{
		int num = 0;
		par1 = 0L;
		par2 = 0L;
		par3 = 0L;
		return CSParam.GetLongValue(ref num, out par1, arg) && CSParam.GetLongValue(ref num, out par2, arg) && CSParam.GetLongValue(ref num, out par3, arg);
	}

	public static bool GetValue(out long par1, out long par2, out long par3, out long par4, params object[] arg)
	{
		int num = 0;
		par1 = 0L;
		par2 = 0L;
		par3 = 0L;
		par4 = 0L;
		return CSParam.GetLongValue(ref num, out par1, arg) && CSParam.GetLongValue(ref num, out par2, arg) && CSParam.GetLongValue(ref num, out par3, arg) && CSParam.GetLongValue(ref num, out par4, arg);
	}

	public static bool GetValue(out string par1, params object[] arg)
	{
		int num = 0;
		par1 = null;
		return CSParam.GetStringValue(ref num, out par1, arg);
	}

	public static bool GetValue(out string par1, out string par2, params object[] arg)
	{
		int num = 0;
		par1 = null;
		par2 = null;
		return CSParam.GetStringValue(ref num, out par1, arg) && CSParam.GetStringValue(ref num, out par2, arg);
	}

	public static bool GetValue(out string par1, out string par2, out string par3, params object[] arg)
	{
		int num = 0;
		par1 = null;
		par2 = null;
		par3 = null;
		return CSParam.GetStringValue(ref num, out par1, arg) && CSParam.GetStringValue(ref num, out par2, arg) && CSParam.GetStringValue(ref num, out par3, arg);
	}

	public static bool GetValue(out long par1, out string par2, params object[] arg)
	{
		int num = 0;
		par1 = 0L;
		par2 = null;
		return CSParam.GetLongValue(ref num, out par1, arg) && CSParam.GetStringValue(ref num, out par2, arg);
	}

	public static bool GetValue(out long par1, out long par2, out string par3, params object[] arg)
	{
		int num = 0;
		par1 = 0L;
		par2 = 0L;
		par3 = null;
		return CSParam.GetLongValue(ref num, out par1, arg) && CSParam.GetLongValue(ref num, out par2, arg) && CSParam.GetStringValue(ref num, out par3, arg);
	}

	public static bool GetValue(out long par1, out string par2, out string par3, params object[] arg)
	{
		int num = 0;
		par1 = 0L;
		par2 = null;
		par3 = null;
		return CSParam.GetLongValue(ref num, out par1, arg) && CSParam.GetStringValue(ref num, out par2, arg) && CSParam.GetStringValue(ref num, out par3, arg);
	}

	public static bool GetValue(out bool par1, params object[] arg)
	{
		int num = 0;
		par1 = false;
		return CSParam.GetBooleanValue(ref num, out par1, arg);
	}

	/// <summary>
	/// Appends up to five longs from the start of arg without clearing list first. It stops at the
	/// first element that is not a long or int, and items added before that stay in the list. A
	/// null or empty arg clears list instead.
	/// </summary>
	public static void GetValueList(ref List<long> list, params object[] arg)
	{
		if (arg != null && arg.Length > 0)
		{
			int num = 0;
			long item;
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
		}
		else
		{
			list.Clear();
		}
	}

	/// <summary>
	/// Works like the list overload above but starts reading at index count. For example, count 2
	/// with arg {1, 2, 3} appends only 3.
	/// </summary>
	public static void GetValueList(ref List<long> list, int count, params object[] arg)
	{
		if (arg != null && arg.Length > 0)
		{
			int num = count;
			long item;
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
			if (!CSParam.GetLongValue(ref num, out item, arg))
			{
				return;
			}
			list.Add(item);
		}
		else
		{
			list.Clear();
		}
	}

	/// <summary>
	/// Allocates count slots and fills them with the first longs of arg, at most five and at most
	/// count. For count 3 and arg {5, 6, 7, 8}, param becomes {5, 6, 7}. Slots past a failed read,
	/// or past the fifth, stay null.
	/// </summary>
	public static void GetValueArray(out object[] param, int count, params object[] arg)
	{
		if (arg != null && arg.Length > 0)
		{
			param = new object[count];
			int num = 0;
			long num2;
			if (num >= count)
			{
				return;
			}
			if (!CSParam.GetLongValue(ref num, out num2, arg))
			{
				return;
			}
			// The reader has already advanced num, so num - 1 is the slot for the value just read.
			param[num - 1] = num2;
			if (num >= count)
			{
				return;
			}
			if (!CSParam.GetLongValue(ref num, out num2, arg))
			{
				return;
			}
			param[num - 1] = num2;
			if (num >= count)
			{
				return;
			}
			if (!CSParam.GetLongValue(ref num, out num2, arg))
			{
				return;
			}
			param[num - 1] = num2;
			if (num >= count)
			{
				return;
			}
			if (!CSParam.GetLongValue(ref num, out num2, arg))
			{
				return;
			}
			param[num - 1] = num2;
			if (num >= count)
			{
				return;
			}
			if (!CSParam.GetLongValue(ref num, out num2, arg))
			{
				return;
			}
			param[num - 1] = num2;
		}
		else
		{
			param = null;
		}
	}

	/// <summary>
	/// Splits arg at count: the first count longs go to param, and up to five longs after them are
	/// appended to list. For example, count 2 with {1, 2, 3} gives param {1, 2} and list {3}.
	/// </summary>
	public static void GetValueArrayAndList(out object[] param, ref List<long> list, int count, params object[] arg)
	{
		if (arg != null && arg.Length > 0)
		{
			CSParam.GetValueArray(out param, count, arg);
			CSParam.GetValueList(ref list, count, arg);
		}
		else
		{
			param = null;
			list.Clear();
		}
	}
}
