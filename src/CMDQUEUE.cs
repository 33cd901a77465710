using System.Collections.Generic;
using UnityEngine;

/// <summary>Parameters of one delayed command.</summary>
public class CMDPARAM
{
    public CMDQUEUE.CMDID_TYPE CMDID;
    public long par1;
    public long par2;
    public long par3;
    public string strPar1;
    public float time; // when it is due (Time.time)
}

/// <summary>
/// Commands held back for a while (CSPlayer.m_CMDQueue): AddCommand queues one, CheckCommand runs
/// those that are due each frame, DeleteCommandS drops the pending ones of a kind for one target.
/// </summary>
public class CMDQUEUE
{
    public enum CMDID_TYPE
    {
        CMDID_DELETEGUI,
        CMDID_UPDATEPOSITION_BATTLEICON,
        CMDID_DELETE_BATTLE_STATEICON,
    }

    private List<CMDPARAM> _list = new List<CMDPARAM>();

    public void AddCommand(float delay, CMDPARAM param)
    {
        param.time = Time.time + delay;
        _list.Add(param);
    }

    public void DeleteCommandS(CMDID_TYPE type, long par1)
    {
        _list.RemoveAll(p => p.CMDID == type && p.par1 == par1);
    }

    public void CheckCommand(CSPlayer player)
    {
        float now = Time.time;
        for (int i = 0; i < _list.Count; )
        {
            CMDPARAM p = _list[i];
            if (p.time > now) { ++i; continue; }
            _list.RemoveAt(i);
            switch (p.CMDID)
            {
                case CMDID_TYPE.CMDID_DELETEGUI:
                    MelbeTra.GUIManager.Instance.DeleteGUIObject(p.strPar1, 0f);
                    break;
                case CMDID_TYPE.CMDID_UPDATEPOSITION_BATTLEICON:
                    CSBattleObjectMgr.Instance.m_Battledata.UpdateBattleIconPosition(p.par1, p.par2, p.par3);
                    break;
                case CMDID_TYPE.CMDID_DELETE_BATTLE_STATEICON:
                    CSBattleObjectMgr.Instance.DeleteBattleStateIcon(p.par1);
                    break;
            }
        }
    }
}
