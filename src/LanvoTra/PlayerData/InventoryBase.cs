/*
 * Stores an object's values in a dictionary from long keys to long values. For keys with a
 * registered partner at key + 10000, it also keeps the previous value there. Update handles that
 * shadow copy, and UpdateDataPair feeds a batch through the virtual Update so subclass overrides
 * run for each pair. The getters return GlobalVar.ErrorValue for absent keys.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanvoTra.PlayerData
{
    public class InventoryBase
    {
        public Dictionary<long, long> varDataHashTable = new Dictionary<long, long>();
        /// <summary>
        /// Offset from a key to its previous-value key, e.g. 22105 pairs with 32105.
        /// </summary>
        public static readonly long _OLD_VAR_DIFF = 10000;

        public InventoryBase()
        {

        }

        public virtual void Clear()
        {
            varDataHashTable.Clear();
        }

        /// <summary>
        /// Writes directly, skipping the previous-value handling; IsNew is true only when the key
        /// was absent.
        /// </summary>
        public void UpdateVar(long key, long value, out bool IsNew)
        {
            if (varDataHashTable.ContainsKey(key))
            {
                varDataHashTable[key] = value;
                IsNew = false;
            }
            else
            {
                varDataHashTable.Add(key, value);
                IsNew = true;
            }
        }

        public virtual void Update(long Var, long Value, out bool IsNew)
        {
            // The first time a key is seen, it is stored; if CSVDataParser knows key + 10000, the
            // same value goes there too, so old equals new, and IsNew then comes from that second
            // write. Later updates copy the current value into an existing shadow before
            // overwriting: 5 then 6 leaves shadow 5, key 6 and IsNew false.
            if (IsHavingVar(Var) == false)
            {
                UpdateVar(Var, Value, out IsNew);
                if (CSVDataParser.Instance.IsHavingEnumByInt((Var + _OLD_VAR_DIFF)))
                {
                    UpdateVar((Var + _OLD_VAR_DIFF), Value, out IsNew);
                }
            }
            else
            {
                // 이전 값 보존
                if (IsHavingVar(Var + _OLD_VAR_DIFF))
                {
                    long OldValue = -1;

                    if (GetData(Var, out OldValue))
                    {
                        UpdateVar(Var + _OLD_VAR_DIFF, OldValue, out IsNew);
                    }
                }

                UpdateVar(Var, Value, out IsNew);
            }
        }

        public virtual void UpdateDataPair(List<VarDataPair> DataList)
        {
            for (int i = 0; i < DataList.Count; ++i)
            {
                VarDataPair DataPair = DataList[i];
                bool IsNew;

                // The IsNew result of each pair is discarded.
                Update(DataPair.Var, DataPair.Value, out IsNew);
            }
        }

        public virtual bool IsHavingVar(long var)
        {
            if (varDataHashTable.ContainsKey(var) == true)
            {
                return true;
            }

            return false;
        }

        public virtual long GetVarValue(long key)
        {
            long val = GlobalVar.ErrorValue;
            if (varDataHashTable.ContainsKey(key))
            {
                return varDataHashTable[key];
            }

            return val;
        }

        public virtual bool GetData(long key, out long val)
        {
            val = GlobalVar.ErrorValue;
            if (varDataHashTable.ContainsKey(key))
            {
                val = varDataHashTable[key];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Like GetData, but removes the key; its previous-value key, if any, stays.
        /// </summary>
        public virtual bool PopData(long key, out long val)
        {
            val = GlobalVar.ErrorValue;
            if (varDataHashTable.ContainsKey(key))
            {
                val = varDataHashTable[key];
                varDataHashTable.Remove(key);
                return true;
            }

            return false;
        }

        public virtual void PrintData()
        {
            foreach (KeyValuePair<long, long> entry in varDataHashTable)
            {
                // The debug check runs per entry, so outside debug the loop still walks the table
                // but logs nothing.
                if (CSUtils.IsDebug())
                {
                    Debug.Log("Key, Value : " + entry.Key + " " + entry.Value);
                }
            }
        }
    }
}
