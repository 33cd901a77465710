/*
 * Component that keeps a name string and a long key on a GameObject through plain setters and
 * getters; the name is null until it is set.
 */
using UnityEngine;

public class CSUIEffectContents : MonoBehaviour 
{
    private string m_strName = null;
    private long m_keyValue;

    public void SetStrName(string a_strName )
    {
        m_strName = a_strName;
    }

    public string GetStrName()
    {
        return m_strName;
    }

    public void SetKeyValue(long keyValue)
    {
        m_keyValue = keyValue;
    }

    public long GetKeyValue()
    {
        return m_keyValue;
    }
}
