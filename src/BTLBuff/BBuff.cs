/*
 * Tracks what one buff ID contributes to each AE_Field. Every UpdateBBuff call raises a per-field
 * count, adds to a per-field sum and raises a whole-buff total. The owner zeroes counts and sums
 * between recalculations and snapshots origin values through Set_CSBuffValue_Origin. It then asks
 * each buff, one field at a time, to append its tooltip lines through GetStringBuffProperty.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;


using LanvoTra;

namespace BTLBuff
{
    //버프 하나단위 (버프이름, 버프타입, 버프상세리스트)
    public class BBuff
    {
        private long _buffID;            //버프디테일아이디
        /// <summary>
        /// Number of UpdateBBuff calls since construction or the last Reset, across all fields; the
        /// owner treats zero as a buff with no hits.
        /// </summary>
        private int _totalCount;           //하위정보 토탈숫자
        private Dictionary<AE_Field, CSBuffValue> _dic_Value = new Dictionary<AE_Field, CSBuffValue>();      //하위정보딕셔너리
        /// <summary>
        /// Fields in first-seen order, kept in step with the _dic_Value keys so that loops visit
        /// fields in a stable order.
        /// </summary>
        private List<AE_Field> _list_Key_Value = new List<AE_Field>();         //리스트값

        //생성자
        public BBuff(long buffID , AE_Field field , long originVlaue)
        {
            _buffID = buffID;
            // The constructor counts as the first update, so a new buff starts with TotalCount 1.
            UpdateBBuff(field, originVlaue);
        }

        public int TotalCount
        {
            get{return _totalCount;}
        }

        ~BBuff()
        {
            AllClear();
            _dic_Value = null;
            _list_Key_Value = null;
        }

        public void AllClear()
        {
            _list_Key_Value.Clear();
            _dic_Value.Clear();
        }

        public void UpdateBBuff(AE_Field field, long originVlaue)
        {
            if (_dic_Value.ContainsKey(field))
            {
                // CurValue.Key is the hit count and CurValue.Value the running sum; for example,
                // updates of 5 and then 7 on one field leave Key 2 and Value 12.
                _dic_Value[field].CurValue.Key++;
                _dic_Value[field].CurValue.Value += originVlaue;
            }
            else
            {
                _list_Key_Value.Add(field);
                _dic_Value.Add(field, new CSBuffValue(1L,originVlaue));
            }

            _totalCount++;
        }

        public void Reset()
        {
            // Zeroes counts and sums but keeps every field entry, so later updates reuse the
            // existing CSBuffValue objects and their origin snapshot.
            for (int i = 0, f = _list_Key_Value.Count; i < f; i++)
            {
                AE_Field _key_valueIndex = _list_Key_Value[i];
                _dic_Value[_key_valueIndex].CurValue.Key = 0;
                _dic_Value[_key_valueIndex].CurValue.Value = 0;
            }
            _totalCount = 0;
        }

        public void Set_CSBuffValue_Origin()
        {
            for (int i = 0, f = _list_Key_Value.Count; i < f; i++)
            {
                _dic_Value[_list_Key_Value[i]].Set_OriginValue();
            }
        }

        //특정 해당하는 값으로만 디테일하게 스트링으로 가져온다.
        public void GetStringBuffProperty(BBuffinfoType type, AE_Field parField, ref StringBuilder strHeadB, ref StringBuilder strValueB)
        {
            List<AE_Field> aeFieldList = CSBuffBasicManager.Instance.GetBattleAeField(type);

            for (int x = 0, f = aeFieldList.Count; x < f; x++)
            {
                AE_Field mField = aeFieldList[x];
                // Only parField passes, so output is written only when parField is among the
                // fields listed for this buff type and this buff holds it.
                if (mField != parField)
                    continue;


                if (_list_Key_Value.Contains(mField))
                {
                    strHeadB.Append("\n · ");
                    strValueB.Append("\n ");

                    CSBuffValue value = _dic_Value[mField];
                
                    long getTotalCount = value.CurValue.Key;
                    long getYieldValues = value.CurValue.Value;

                    // The color tag wraps the entry only when IsChange returns true; a positive
                    // sum picks the first tag, and zero or a negative sum picks the second.
                    bool isChangeValue = value.IsChange();

                    if (isChangeValue)
                    {
                        if (getYieldValues > 0)
                        {
                            strHeadB.Append("<color=#00ae48ff>");
                            strValueB.Append("<color=#00ae48ff>");
                        }
                        else
                        {
                            strHeadB.Append("<color=#b2153cff>");
                            strValueB.Append("<color=#b2153cff>");
                        }
                    }


                    strHeadB.Append(CSVDataParser.Instance.GetKoreanName("AE_Commander", "CAE_NAME", _buffID));
                    // The count suffix appears only for repeated hits; for example, Key 2 gives
                    // the name followed by "(2)".
                    if (getTotalCount > 1)
                    {
                        strHeadB.Append("(");
                        strHeadB.Append(getTotalCount);
                        strHeadB.Append(")");
                    }

                    strValueB.Append(CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(mField, getYieldValues));


                    if (isChangeValue)
                    {
                        strHeadB.Append("</color>");
                        strValueB.Append("</color>");
                    }
                  

                }
            }
        }
    }
}
