/*
 * Aggregates every buff of one BBuffinfoType. UpdateBuff adds each contribution to a per-field
 * grand total and forwards it to the BBuff for that buff ID, creating entries on first sight.
 * Reset zeroes totals and counts but keeps the entries so a recalculation can refill them; IsClean
 * then reports whether any buff got a hit, and Clean drops buffs that got none.
 * GetString_ToBuffProperty builds paired header and value text, listing each field's total
 * followed by every buff's detail line. The key lists mirror the dictionaries, so output follows
 * their order, which Sort_TotalValue can rearrange.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

using System.Text;


using LanvoTra;

namespace BTLBuff
{
    //버프 메인 클래스
    public class BBuffInfo
    {


        /// <summary>
        /// Set by the first IsClean call; nothing here sets it back to false.
        /// </summary>
        private bool _isInit;
        private BBuffinfoType _bbuffInfoType = BBuffinfoType.DEFAULT;

        private Dictionary<AE_Field, long> _dic_TotalValue = new Dictionary<AE_Field, long>();			//전체 합계
        private List<AE_Field> _list_Key_TotalValue = new List<AE_Field>();		//_dic_TotalValue의 키 리스트

        private Dictionary<long, BBuff> _dic_Buff = new Dictionary<long, BBuff>();		//소속 하위클래스 리스트
        private List<long> _list_Key_Buff = new List<long>();					//_dic_Buff의 키 리스트

        public BBuffInfo(BBuffinfoType type)
        {
            _bbuffInfoType = type;
        }


        public long GetTotlaValueByBuffType()
        {
            // For these two types the result is the number of distinct buff IDs, not a summed
            // value.
            if (_bbuffInfoType == BBuffinfoType._PDMG_COR || _bbuffInfoType == BBuffinfoType._TDMG_COR)
            {
                //피해감소 혹은 대인전 버프수치
                return _dic_Buff.Count;
            }

            long value = 0;
            // Other types report the total of their single mapped field, or 0 when that field has
            // never been updated.
            AE_Field field = CSBuffBasicManager.Instance.GetFieldByBuffType(_bbuffInfoType);
            if (_list_Key_TotalValue.Contains(field))
            {
                value = _dic_TotalValue[field];
            }
            return value;
        }

        //해당 버프타입에 해당하는 버프상세들을 문자열로 출력하는것
        public string GetString_TotlaValueByBuffType()
        {
            // Returns a count label; for example, three buff IDs give "x3".
            if (_bbuffInfoType == BBuffinfoType._TACTICS)
            {
                return "x" + _dic_Buff.Count;
            }


            long value = 0;
            AE_Field field = CSBuffBasicManager.Instance.GetFieldByBuffType(_bbuffInfoType);
            if (_list_Key_TotalValue.Contains(field))
            {
                value = _dic_TotalValue[field];
            }
            return CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(field, value);
        }

        /// <summary>
        /// 스트링팁으로 정보를 벤다.
        /// </summary>
        /// <param name="strHeadB">StrHeadB.</param>
        /// <param name="strValueB">StrValueB.</param>
        /// <param name="fontsize">Fontsize.</param>
        public void GetString_ToBuffProperty(ref StringBuilder strHeadB, ref StringBuilder strValueB, int fontsize)
        {
            bool firtLoop = false;

            //전체해당되는 버프 리스트를 가져온다.
            for (int i = 0, f = _list_Key_TotalValue.Count; i < f; i++)
            {
                AE_Field field = _list_Key_TotalValue[i];

                // Separates field blocks with a blank line; the first block gets none.
                if (firtLoop)
                {
                    strHeadB.Append("\n\n");
                    strValueB.Append("\n\n");
                }

                strHeadB.Append("<size=");
                strHeadB.Append(fontsize);
                strHeadB.Append(">");
                
                strValueB.Append("<size=");
                strValueB.Append(fontsize);
                strValueB.Append(">");



                strHeadB.Append(CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (long)field));
                strValueB.Append(CSBuffBasicManager.Instance.GetStringOfSupprotBuffValue(field, _dic_TotalValue[field]));



                strHeadB.Append("</size>");
                strValueB.Append("</size>");

                // After the field total, each buff appends its own detail line for this field, in
                // buff insertion order.
                for (int j = 0, g = _list_Key_Buff.Count; j < g; j++)
                {
                    _dic_Buff[_list_Key_Buff[j]].GetStringBuffProperty(_bbuffInfoType, field, ref strHeadB, ref strValueB);
                }
                firtLoop = true;
            }
        }

        public bool IsClean()
        {
            // Origin values are snapshotted only once per instance, and only for the buffs present
            // at that first call.
            if (!_isInit)
            {
                //값 세팅
                for (int i = 0, f = _list_Key_Buff.Count; i < f; i++)
                {
                    _dic_Buff[_list_Key_Buff[i]].Set_CSBuffValue_Origin();
                }
                _isInit = true;
            }


            // Returns false as soon as any buff has a nonzero TotalCount; with no buffs at all the
            // result is true.
            for (int i = 0, f = _list_Key_Buff.Count; i < f; i++)
            {
                if (_dic_Buff[_list_Key_Buff[i]].TotalCount > 0)
                {
                    return false;
                }
            }
            return true;
        }

        private void UpdateBuffDic(long fin_btl_bo_ae_id, long originValue, AE_Field field)
        {
            if (!_list_Key_Buff.Contains(fin_btl_bo_ae_id))
            {
                _list_Key_Buff.Add(fin_btl_bo_ae_id);
                _dic_Buff.Add(fin_btl_bo_ae_id, new BBuff(fin_btl_bo_ae_id, field, originValue));
            }
            else
            {
                _dic_Buff[fin_btl_bo_ae_id].UpdateBBuff(field, originValue);
            }
        }

        public void UpdateBuff(long fin_btl_bo_ae_id, AE_Field field, long cae_buff_type, long originValue)
        {

            if (_list_Key_TotalValue.Contains(field))
            {
                // The key list and the dictionary are updated together, so lookups in
                // _dic_TotalValue by list entries always find a value.
                _dic_TotalValue[field] += originValue;
            }
            else
            {
                _list_Key_TotalValue.Add(field);
                _dic_TotalValue.Add(field, originValue);
            }

            UpdateBuffDic(fin_btl_bo_ae_id, originValue, field);
        }

        public void Sort_TotalValue()
        {
            // Moves each present field to the tail, in the type's order; for example, [B, X, A]
            // with order [A, B] becomes [X, A, B], so unlisted fields stay in front.
            List<AE_Field> aeFieldList = CSBuffBasicManager.Instance.GetBattleAeField(this._bbuffInfoType);
            for (int i = 0, f = aeFieldList.Count; i < f; i++)
            {
                AE_Field mField = aeFieldList[i];
                if (_list_Key_TotalValue.Contains(mField))
                {
                    _list_Key_TotalValue.Remove(mField);
                    _list_Key_TotalValue.Add(mField);

                    long totalValue = _dic_TotalValue[mField];
                    // The dictionary entry is removed and re-added alongside the list move; the
                    // output loops read the list order.
                    _dic_TotalValue.Remove(mField);
                    _dic_TotalValue.Add(mField, totalValue);
                }
            }
        }

        public void Reset()
        {
            for (int i = 0, f = _list_Key_TotalValue.Count; i < f; i++)
            {
                _dic_TotalValue[_list_Key_TotalValue[i]] = 0;
            }

            for (int i = 0, f = _list_Key_Buff.Count; i < f; i++)
            {
                _dic_Buff[_list_Key_Buff[i]].Reset();
            }


        }

        public void Clean()
        {
            // Walks backwards so that removing the current key from _list_Key_Buff does not shift
            // entries not yet visited.
            for (int i = _list_Key_Buff.Count - 1, d = 0; i >= d; i--)
            {
                long _key_buffIndex = _list_Key_Buff[i];
                if (_dic_Buff[_key_buffIndex].TotalCount == 0)
                {
                    _dic_Buff[_key_buffIndex].AllClear();
                    _dic_Buff[_key_buffIndex] = null;

                    _dic_Buff.Remove(_key_buffIndex);
                    _list_Key_Buff.Remove(_key_buffIndex);
                }
            }
        }

        public void AllClear()
        {
            _list_Key_TotalValue.Clear();
            _dic_TotalValue.Clear();
            // Totals are emptied, but Clean keeps any buff whose TotalCount is still above zero.
            Clean();
        }

        public List<long> GetList_Buff()
        {
            // Returns the internal key list itself, so callers see later changes; when there are
            // no buffs the result is null rather than an empty list.
            if (_list_Key_Buff.Count > 0)
                return _list_Key_Buff;
            return null;
        }
    }


}
