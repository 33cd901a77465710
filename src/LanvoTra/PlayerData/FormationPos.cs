/*
 * Holds one formation's key/value data, where slot i's commander ID is stored under the key
 * GetEnum_Fin_Pos_Cmd(i) returns. A positive value marks an occupied slot. The first, random and
 * membership checks scan the first nine slots; IsHavingAllCommander scans fifteen.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra.PlayerData
{
    public class FormationPos : InventoryBase
    {
        public FormationPos()
        {
        }

        public override void Update(long var, long Val, out bool IsNew)
        {
            base.Update(var, Val, out IsNew);
        }

        public override void UpdateDataPair(List<VarDataPair> DataList)
        {
            base.UpdateDataPair(DataList);
        }
        // 9명까지 군주 있는지 체크
        public long GetFirstCMDID()
        {
            // If no slot is positive, the value read from slot 8 is returned: zero, or
            // GlobalVar.ErrorValue when that key is absent.
            long CMDID = 0;
            for (int i = 0; i < 9; ++i)
            {
                CMDID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));

                if (CMDID > 0)
                {
                    return CMDID;
                }
            }

            return CMDID;
        }

        // 9명까지 군주 있는지 체크, 50% 확률
        public long GetRandomCMDID()
        {
            long CMDID = 0;
            for (int i = 0; i < 9; ++i)
            {
                CMDID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));

                // Random.Range(0, 100) excludes 100, so each occupied slot passes at 50/100 and
                // earlier slots are favoured. With two occupied slots, the first is chosen half
                // the time and the second a quarter; otherwise slot 8's value is returned.
                if (CMDID > 0 && UnityEngine.Random.Range(0, 100) < 50)
                {
                    return CMDID;
                }
            }

            return CMDID;
        }

        // 9명까지 군주 있는지 체크
        public bool IsHavingCommander(long CommanderID)
        {
            long CMDID = 0;
            for (int i = 0; i < 9; ++i)
            {
                CMDID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));

                if (CMDID > 0 && CMDID == CommanderID)
                {
                    return true;
                }
            }

            return false;
        }
        // 단장까지 체크
        public bool IsHavingAllCommander(long CommanderID)
        {
            // Also covers slots 9 to 14, beyond the nine scanned above.
            for (int i = 0; i < 15; ++i)
            {
                long CMDID = GetVarValue(CSVDataParser.Instance.GetEnum_Fin_Pos_Cmd(i));

                if (CMDID > 0 && CMDID == CommanderID)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
