/*
 * Data holder for a dialog's source event ID, quest ID and one parameter, all set to zero on
 * construction.
 */
using UnityEngine;

public class DialogBasicInfo  
{
    public long sourceEventID;
    public long QuestID;
    public long Par1;
    
    public DialogBasicInfo()
    {
        sourceEventID = 0L;
        QuestID = 0L;
        Par1 = 0L;
    }
}
