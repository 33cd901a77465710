/*
 * Keeps a buff's current count and value pair; once Set_OriginValue snapshots it, IsChange reports
 * whether either half has moved since, and before any snapshot IsChange returns false.
 */
using UnityEngine;

public class CSBuffValue
{
    //변경 이전 값
    public CSPairStruct OriginValue;
    //변경 이후 값
    public CSPairLong CurValue;

    public CSBuffValue(long count, long value)
    {
        CurValue = new CSPairLong(count, value);
    }

    public void Set_OriginValue()
    {
        OriginValue = new CSPairStruct(CurValue.Key, CurValue.Value);                
    }

    public bool IsChange()
    {
        if (OriginValue == null)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("OriginValue is null");
            }
            return false;
        }

        if (OriginValue.Key == CurValue.Key && OriginValue.Value == CurValue.Value)
        {
            return false;
        }

        return true;
    }
}
