/*
 * Serialized per-control content keys: a key name, a key value and a list of long parameters, kept
 * hidden from the Inspector but still saved with the object.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UIContents : MonoBehaviour
{
    [SerializeField]
    [HideInInspector]
    private long m_keyName = 0L;        // 이미지, 텍스트, ...

    [SerializeField]
    [HideInInspector]
    private long m_keyValue = 0L;       // 스트링테이블 키 값, 이미지 키 값 등등

    [SerializeField]
    [HideInInspector]
    private List<long> m_xxxPar = new List<long>();  // parameterized keyValue

    public void SetKeyName(long keyName)
    {
        m_keyName = keyName;
    }

    public long GetKeyname()
    {
        return m_keyName;
    }

    public void SetKeyValue(long keyValue)
    {
        m_keyValue = keyValue;
    }

    public long GetKeyValue()
    {
        return m_keyValue;
    }

    public void SetParams(List<long> xxxParams)
    {
        // Keeps the caller's list itself rather than a copy, so later changes to that list show up
        // here.
        m_xxxPar = xxxParams;
    }

    public List<long> GetParams()
    {
        return m_xxxPar;
    } 

    public long GetParam(int index)
    {
        // An out-of-range index returns -1; for example, with two parameters, index 2 or -1 gives
        // -1, which cannot be told apart from a stored -1.
        if ( m_xxxPar.Count <= index || index < 0 )
        {
            return -1;
        }

        return m_xxxPar[index];
    }
}
