/*
 * Groups battle buff effect fields (AE_Field) into display categories (BBuffinfoType) and turns
 * buff data into icon paths and display strings. A lazily created singleton fills the
 * category-to-field dictionary once, on first access to Instance. That dictionary then drives
 * lookups in both directions: from a field to its category, and from a category to its field list.
 * The string builders read values from CSV tables, commander stats or a battle object's buff,
 * format each value by its unit rule, and join lines with "{N}". GetSupportorBuf computes
 * support-commander buff amounts from commander stats, and GetStringNameOfSupprotBuff formats what
 * it returns.
 */
using UnityEngine;
using LanvoTra;
using System.Collections;
using System.Collections.Generic;

///  @brief : 버프 담당 매니져.
///  @시간 : 2014-12-05
public class CSBuffBasicManager
{
    static CSBuffBasicManager _instance = null;

    /// <summary>
    /// Maps each display category to its fields. The first entry of each list is the category's
    /// primary field returned by GetFieldByBuffType, so the order inside each Add method matters.
    /// Dictionary.Add throws on a repeated key, which is why Init clears the map first.
    /// </summary>
    private Dictionary<BTLBuff.BBuffinfoType, List<BTLBuff.AE_Field>> _aeBuffTypeToFiledDic = new Dictionary<BTLBuff.BBuffinfoType, List<BTLBuff.AE_Field>>();

    /// <summary>
    /// Whether the battle buff panel is shown; starts true and is switched off during
    /// initialisation on mobile.
    /// </summary>
    private bool _isBattleBuffView = true;

    public static CSBuffBasicManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CSBuffBasicManager();
                // The instance is assigned before Init runs, and Init reads GlobalConfig.Instance,
                // so the first Instance access also touches that singleton.
                _instance.Init_CSBuffBasicManager();
            }

            return CSBuffBasicManager._instance;
        }
    }

    /// <summary>
    /// Each AddBBuffType method builds one category's list and adds it. The percentage categories
    /// put the percentage field first so it becomes the primary field, followed by the flat field
    /// and one related field.
    /// </summary>
    void AddBBuffType_PER_PATK()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_PER_PATK);
        list.Add(BTLBuff.AE_Field.CAE_PATK);
        list.Add(BTLBuff.AE_Field.CAE_PPASS);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._PER_PATK, list);
    }

    void AddBBuffType_PER_TATK()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_PER_TATK);
        list.Add(BTLBuff.AE_Field.CAE_TATK);
        list.Add(BTLBuff.AE_Field.CAE_TPASS);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._PER_TATK, list);
    }

    void AddBBuffType_PER_PDEF()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_PER_PDEF);
        list.Add(BTLBuff.AE_Field.CAE_PDEF);
        list.Add(BTLBuff.AE_Field.CAE_PDOD);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._PER_PDEF, list);
    }

    void AddBBuffType_PER_TDEF()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_PER_TDEF);
        list.Add(BTLBuff.AE_Field.CAE_TDEF);
        list.Add(BTLBuff.AE_Field.CAE_TDOD);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._PER_TDEF, list);
    }

    /// <summary>
    /// Single-field categories: the field is both the only member and the primary field.
    /// </summary>
    void AddBBuffType_SPD()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_SPD);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._SPD, list);
    }

    void AddBBuffType_HIT()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_HIT);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._HIT, list);
    }

    void AddBBuffType_CRI()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_CRI);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._CRI, list);
    }

    /// <summary>
    /// CAE_CATK, CAE_CCATK and CAE_CCRI also appear in the _TDMG_COR list, so a reverse lookup of
    /// those fields returns whichever of the two categories the dictionary enumerates first.
    /// </summary>
    void AddBBuffType_PDMG_COR()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_PDMG_COR);
        list.Add(BTLBuff.AE_Field.CAE_CATK);
        list.Add(BTLBuff.AE_Field.CAE_CCATK);
        list.Add(BTLBuff.AE_Field.CAE_CCRI);
        list.Add(BTLBuff.AE_Field.CAE_CPPASS);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._PDMG_COR, list);
    }

    void AddBBuffType_TDMG_COR()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        list.Add(BTLBuff.AE_Field.CAE_TDMG_COR);
        list.Add(BTLBuff.AE_Field.CAE_CATK);
        list.Add(BTLBuff.AE_Field.CAE_CCATK);
        list.Add(BTLBuff.AE_Field.CAE_CCRI);
        list.Add(BTLBuff.AE_Field.CAE_CTPASS);
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._TDMG_COR, list);
    }

    /// <summary>
    /// GetBattleBuffType returns _TACTICS for the TACICS kind without searching, but a NORMAL
    /// lookup can also match these fields here. GetBattleAeField hands out this list.
    /// </summary>
    void AddBBuffType_TACTICS()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();

        list.Add(BTLBuff.AE_Field.CAE_DROP_ITEM_PRO);
        list.Add(BTLBuff.AE_Field.CAE_DROP_EXP_PRO);
        list.Add(BTLBuff.AE_Field.CAE_TBTL_LEN);
        list.Add(BTLBuff.AE_Field.CAE_REF_ASPE);
        list.Add(BTLBuff.AE_Field.CAE_TBTL_ASPE);

        list.Add(BTLBuff.AE_Field.CAE_ACT);
        list.Add(BTLBuff.AE_Field.CAE_CURE);
        list.Add(BTLBuff.AE_Field.CAE_GRD);

        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._TACTICS, list);
    }

    void AddBBuffType_SPECIAL()
    {
        List<BTLBuff.AE_Field> list = new List<BTLBuff.AE_Field>();
        // Adds every enum value from CAE_PER_PATK upward while its integer value is below 32, so
        // this list depends on the numeric layout of AE_Field and can overlap the other
        // categories' fields.
        for (BTLBuff.AE_Field field = BTLBuff.AE_Field.CAE_PER_PATK; (int)field < 32; ++field )
        {
            list.Add(field);
        }
        _aeBuffTypeToFiledDic.Add(BTLBuff.BBuffinfoType._SPECIAL, list);
    }

    /// <summary>
    /// Called once from Instance. The Clear makes a repeated call rebuild the map instead of
    /// throwing on duplicate keys.
    /// </summary>
    private void Init_CSBuffBasicManager()
    {
        _aeBuffTypeToFiledDic.Clear();
        AddBBuffType_PER_PATK();
        AddBBuffType_PER_TATK();
        AddBBuffType_PER_PDEF();
        AddBBuffType_PER_TDEF();
        AddBBuffType_SPD();
        AddBBuffType_HIT();
        AddBBuffType_CRI();
        AddBBuffType_PDMG_COR();
        AddBBuffType_TDMG_COR();
        AddBBuffType_TACTICS();
        AddBBuffType_SPECIAL();

        // 20150402 모바일은 기본적으로 
        // 버프정보를 보여주지 않는다.
        if (GlobalConfig.Instance.IsMobile())
        {
            // Goes through the property setter, so the field's default of true is overridden only
            // on mobile.
            IsBattleBuffView = false;
        }
    }

    /// <summary>
    /// cae_buff_divd is cast to KindOfBuff. TACICS and SPECIAL map straight to their categories,
    /// while NORMAL searches the dictionary for the first list containing the field. A NORMAL field
    /// found in no list, or any other kind value, yields DEFAULT.
    /// </summary>
    public BTLBuff.BBuffinfoType GetBattleBuffType(BTLBuff.AE_Field field, long cae_buff_divd)
    {
        switch ((BTLBuff.KindOfBuff)cae_buff_divd)
        {
            case BTLBuff.KindOfBuff.NORMAL:
                {
                    // _SPECIAL is in the dictionary too, so a NORMAL field in its numeric range
                    // can match _SPECIAL if that entry is reached first; the result follows the
                    // dictionary's enumeration order.
                    IDictionaryEnumerator enumerator = _aeBuffTypeToFiledDic.GetEnumerator();
                    while (enumerator.MoveNext()) // 여러가지 AE버프 타입을 돌면서..
                    {
                        BTLBuff.BBuffinfoType type = (BTLBuff.BBuffinfoType)enumerator.Key;
                        if (this._aeBuffTypeToFiledDic[type].Contains(field))
                        {
                            return type;
                        }
                    }
                }
                break;
            case BTLBuff.KindOfBuff.TACICS:
                return BTLBuff.BBuffinfoType._TACTICS;
            case BTLBuff.KindOfBuff.SPECIAL:
                return BTLBuff.BBuffinfoType._SPECIAL;
        }
        return BTLBuff.BBuffinfoType.DEFAULT;
    }

    /// <summary>
    /// Returns a category's primary field, e.g. _PER_PATK gives CAE_PER_PATK and _PDMG_COR gives
    /// CAE_PDMG_COR. _SPECIAL and any type not in the dictionary give CAE_END.
    /// </summary>
    public BTLBuff.AE_Field GetFieldByBuffType(BTLBuff.BBuffinfoType type)
    {
        if (type != BTLBuff.BBuffinfoType._SPECIAL)
        {
            if (this._aeBuffTypeToFiledDic.ContainsKey(type))
            {
                List<BTLBuff.AE_Field> fieldList = this._aeBuffTypeToFiledDic[type];
                return fieldList[0];
            }
        }
        return BTLBuff.AE_Field.CAE_END;
    }

    /// <summary> 서포터 버프리스트 데이터 값으로 AE_Field리스트 얻기 </summary>
    public List<BTLBuff.AE_Field> GetBattleAeField(BTLBuff.BBuffinfoType type)
    {
        // The returned list is the dictionary's own instance, so a caller that changes it changes
        // the mapping for every later lookup. An unknown type gives null.
        if(this._aeBuffTypeToFiledDic.ContainsKey(type))
        {
            return _aeBuffTypeToFiledDic[type];
        }
        return null;
    }

    /// <summary>
    /// Returns a resource path for each listed category. _SPECIAL, DEFAULT and any other value give
    /// null, so callers must handle a null path.
    /// </summary>
    public string GetIconOfBBuffinfoType(BTLBuff.BBuffinfoType type)
    {
        switch (type)
        {
            case BTLBuff.BBuffinfoType._PER_PATK: return "CompulsoryImg/AE/BUFF_PATK";
            case BTLBuff.BBuffinfoType._PER_TATK: return "CompulsoryImg/AE/BUFF_TATK";
            case BTLBuff.BBuffinfoType._PER_PDEF: return "CompulsoryImg/AE/BUFF_PDEF";
            case BTLBuff.BBuffinfoType._PER_TDEF: return "CompulsoryImg/AE/BUFF_TDER";
            case BTLBuff.BBuffinfoType._SPD: return "CompulsoryImg/AE/BUFF_SPD";
            case BTLBuff.BBuffinfoType._HIT: return "CompulsoryImg/AE/BUFF_HIT";
            case BTLBuff.BBuffinfoType._CRI: return "CompulsoryImg/AE/BUFF_CRI";
            case BTLBuff.BBuffinfoType._PDMG_COR: return "CompulsoryImg/AE/BUFF_PDMG_COR";
            case BTLBuff.BBuffinfoType._TDMG_COR: return "CompulsoryImg/AE/BUFF_TDMG_COR";
            case BTLBuff.BBuffinfoType._TACTICS: return "CompulsoryImg/AE/BUFF_TACTICS";
        }
		return null;
    }

    /// <summary> AE필드의 값이 1/1000%인지? (ex> 명중,회피,치명) </summary>
    private bool IsBufPermillageValue(BTLBuff.AE_Field field)
    {
        // Fields stored in thousandths. GetStringOfSupprotBuffValue shows them as value / 1000 *
        // 100 percent, e.g. 250 gives "25%" and 125 gives "12.5%". Fields that are in neither this
        // list nor the absolute list are printed as the raw value plus "%".
        if (field == BTLBuff.AE_Field.CAE_CRI) return true;
        if (field == BTLBuff.AE_Field.CAE_CATK) return true;
        if (field == BTLBuff.AE_Field.CAE_PDOD) return true;
        if (field == BTLBuff.AE_Field.CAE_TDOD) return true;
        if (field == BTLBuff.AE_Field.CAE_HIT) return true;
        if (field == BTLBuff.AE_Field.CAE_CURE) return true;
        if (field == BTLBuff.AE_Field.CAE_PPASS) return true;
        if (field == BTLBuff.AE_Field.CAE_TPASS) return true;
        if (field == BTLBuff.AE_Field.CAE_CCRI) return true;
        if (field == BTLBuff.AE_Field.CAE_CCATK) return true;
        if (field == BTLBuff.AE_Field.CAE_CPPASS) return true;
        if (field == BTLBuff.AE_Field.CAE_CTPASS) return true;        
        
        return false;
    }

    /// <summary> AE필드의 값이 그냥 절대값인지? (ex> 물리/마법/능력/피해/자폭력... 반타...) </summary>
    private bool IsBufAbsoluteValue(BTLBuff.AE_Field field)
    {
        // Fields stored as plain numbers and shown without a percent sign. This check runs before
        // the permillage check, so a field in both lists would be shown as absolute.
        if (field == BTLBuff.AE_Field.CAE_PATK) return true;
        if (field == BTLBuff.AE_Field.CAE_PDEF) return true;
        if (field == BTLBuff.AE_Field.CAE_TATK) return true;
        if (field == BTLBuff.AE_Field.CAE_TDEF) return true;
        if (field == BTLBuff.AE_Field.CAE_SPD) return true;
        if (field == BTLBuff.AE_Field.CAE_GRD) return true;
        if (field == BTLBuff.AE_Field.CAE_PDMG_COR) return true;
        if (field == BTLBuff.AE_Field.CAE_TDMG_COR) return true;
        if (field == BTLBuff.AE_Field.CAE_TBTL_ASPE) return true;
        if (field == BTLBuff.AE_Field.CAE_TBTL_LEN) return true;
        if (field == BTLBuff.AE_Field.CAE_ACT) return true;
        if (field == BTLBuff.AE_Field.CAE_MAX_FORCE) return true;

        return false;
    }

    /// <summary> 서포터 버프값 얻기 , 명중은 1/1000, 기타 수치는 1/100단위 </summary>
    public string GetStringOfSupprotBuffValue(BTLBuff.AE_Field field, long value)
    {
        //10이면 1이다
        if (IsBufAbsoluteValue(field)) { return value.ToString(); }

        //10이면 1%, 1000이면 100%
        if (IsBufPermillageValue(field)) { return (((float)value / 1000) * 100).ToString() + "%"; }

        //10이면 0.1%, 1000이면 10%
        return value.ToString() + "%";
    }

    /// <summary> AE필드를 상황에 따라서 증감치인가 증감율인가를 컨버팅해준다 </summary>
    private string GetStringOfConvetingAePpID(BTLBuff.AE_Field field)
    {
        // Percentage fields are renamed to their flat counterpart before the name lookup, so
        // CAE_PER_PATK is shown with CAE_PATK's name; every other field keeps its own.
        if (field == BTLBuff.AE_Field.CAE_PER_PATK) { field = BTLBuff.AE_Field.CAE_PATK; }
        else if (field == BTLBuff.AE_Field.CAE_PER_PDEF) { field = BTLBuff.AE_Field.CAE_PDEF; }
        else if (field == BTLBuff.AE_Field.CAE_PER_TATK) { field = BTLBuff.AE_Field.CAE_TATK; }
        else if (field == BTLBuff.AE_Field.CAE_PER_TDEF) { field = BTLBuff.AE_Field.CAE_TDEF; }
        else { }

        // The field's integer value is the row key in the AEProperty table.
        return CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (long)field);
    }

    /// <summary> 서포터 AE전용 버프이름스트링 불러온다 </summary>
    public string GetString_NameOfAEPowerList(long AEID, int index, out bool isSignal)
    {
        // 시그널 초기화
        isSignal = true;
        // index is 1-based. cur_index is raised before each comparison, so an index of 0 or below
        // never matches, and the method returns null after scanning everything.
        int cur_index = 0;

        // 필드값을 돌면서 ~
        for (BTLBuff.AE_Field field = BTLBuff.AE_Field.CAE_PATK; field < BTLBuff.AE_Field.CAE_END; ++field)
        {
            // beta = 커맨더 AE에 있는 필드값을 검출한다
            long beta = CSVDataParser.Instance.GetCSVIntData("AE_Commander", field.ToString(), AEID);

            // 만약 값있으면
            if (beta != 0L && beta != GlobalVar.ErrorValue)
            {
                // 현재필드인덱스 ++
                cur_index++;

                // 커맨더 전투창에서 호출한 버프필드인덱스랑 동일하면
                if (cur_index == index)
                {
                    // 스트링 인트 얻어오고
                    string valueStr = string.Empty;

                    // 값이 마이너스이면 {signal = false}
                    if (beta < 0L)
                    {
                        // A negative value already carries its minus sign from ToString, so no
                        // sign is added; isSignal tells the caller the value is negative.
                        isSignal = false;
                    }
                    // + 이면
                    else
                    {
                        // Only positive values reach here, because zero was skipped earlier. They
                        // get an explicit plus, e.g. a CAE_HIT value of 50 becomes "+5%".
                        valueStr = "+";
                    }

                    valueStr += this.GetStringOfSupprotBuffValue(field, beta);
                    // Example: if the AE_Commander row has non-zero CAE_PATK and CAE_HIT, index 1
                    // returns the PATK line and index 2 the HIT line, counting in AE_Field enum
                    // order.
                    return this.GetStringOfConvetingAePpID(field) + " " + valueStr;
                }
            }
        } // for이펙트

        // 커맨더가 가지고 있는 패시브 스킬 ID를 얻어옴
        long beta_1 = CSVDataParser.Instance.GetCSVIntData("AE_Commander", "CAE_CMD_SET_PSKILLID", AEID);

        // 패시브스킬하고 스탭스킬이 있으면
        if (beta_1 != 0L && beta_1 != GlobalVar.ErrorValue) 
        {
            // The passive skill, when set, counts as one entry after all field entries, so in the
            // example above it would be index 3; isSignal stays true for it.
            cur_index++;

            if(cur_index == index)
            {
                string result = CSVDataParser.Instance.GetKoreanName("Skill_Passive", "PSK_NAME", beta_1);
                // A string-table prefix followed by the passive skill's name from the
                // Skill_Passive table.
                return StringManager.Instance.GetString_KR(3941022) + result;
            }
        }
        // Reached when index is larger than the number of non-zero entries.
        return null;
    }
    
    ///  @brief : 서포트 커맨더 버프(아이템 4번까지에 보너스가 들어간다.)
    /// @PlusValue1 : Buff1에 들어가는 능력치 값.
    /// @PlusValue2 : Buff2에 들어가는 능력치 값.
    public long GetSupportorBuf(int Position, LanvoTra.PlayerData.Commander commander, out long PlusType1, out long PlusValue1, out long PlusType2, out long PlusValue2)
    {//@Position : 버프를 줄 위치, @out : 버프의 능력구분[AE_KIND_BUFF], @out : 증가력[AE_VAL_TYPE]
        // If commander is null or Position is not 10 to 15, the method returns AEID 0 with all
        // outputs 0, so 0 means no support buff.
        long AEID = 0; //AEID
        PlusType1 = 0; //버프1	능력치	
        PlusValue1 = 0; //버프1	능력치	
        PlusType2 = 0; //버프2	능력치
        PlusValue2 = 0; //버프2	수치

        if (commander != null)
        {
            float STR = commander.GetVarValue((int)LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_STR);
            // The value read from CV_STA is held in DEX and used wherever DEX appears below.
            float DEX = commander.GetVarValue((int)LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_STA);
            float WIS = commander.GetVarValue((int)LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_WIS);
            float LEADING = commander.GetVarValue((int)LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_BRV);
            float LEVEL = commander.GetVarValue((int)LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_LV);
            float TENDENCY = commander.GetVarValue((int)LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CV_TENDENCY);

            //스킬보너스 반영
            float SkillBonus = commander.GetVarValue((int)LanvoTra.PlayerData.EN_COMMANDER_VALUE_TYPE.CVENHANCE_TEXCH); //스킬보정(만렙기준 +10%)
            // A positive skill correction adds ten times its value to LEADING before any formula
            // uses it, e.g. a correction of 1 adds 10.
            if (SkillBonus > 0)
                LEADING += 10 * SkillBonus;

            float BuffNum1 = 5;	//버프제수 증가력 보정계수 분자
            float pover = 3.45f; //버프제곱수(4일떄 반응이 끝나단수약 찍어내는 보정)
            float BuffNum2 = 5.5f; //버프제수 증가력 보정계수 분모
            //성향에따른 레벨 보정
            float BuffNum3 = 0.25f; //버프레벨가중치
            float BuffNum4 = 2f; //버프레벨보정가중치
            // Level tiers: level 9 gives 0.2/3, level 8 gives 0.17/3.5, and level 7 or below gives
            // 0.15/4. Any other level, whether above 9 or a non-integer between 7 and 9, keeps
            // 0.25/2. BuffNum3 scales LEADING in the main formula, and BuffNum4 divides LEADING
            // squared in the Position 13 and 15 formulas.
            if (LEVEL == 9L)
            {
                BuffNum3 = 0.2f; //버프레벨가중치
                BuffNum4 = 3f; //버프레벨보정가중치
            }
            else if (LEVEL == 8L)
            {
                BuffNum3 = 0.17f; //버프레벨가중치
                BuffNum4 = 3.5f; //버프레벨보정가중치
            }
            else if (LEVEL <= 7L)
            {
                BuffNum3 = 0.15f; //버프레벨가중치
                BuffNum4 = 4; //버프레벨보정가중치
            }

            float BuffNum5 = STR + DEX + WIS;
            float BuffNum6 = 1 + LEADING * BuffNum3;
            float BuffNum7 = LEVEL;
            // result = (5 * (STR+DEX+WIS) * (1 + LEADING * BuffNum3) + LEVEL^3.45) / 5.5. Example:
            // STR=DEX=WIS=10, LEADING=2, LEVEL=10 gives 5*30*1.5 = 225; 10^3.45 ≈ 2818.4; the sum
            // 3043.4 / 5.5 ≈ 553.3, which the long casts below store as 553.
            float result = (BuffNum1 * BuffNum5 * BuffNum6 + Mathf.Pow(BuffNum7, pover)) / BuffNum2;

            // Position picks the AE ID, the two EN_AE_KIND_BUFF codes and the formula that fills
            // the values. The long casts truncate toward zero.
            switch (Position)//공c,체c,지c,리c,통c
            {
                case 10:			//공(병력)
                    AEID = (long)SGDefine.EN_AE_ID.COMMANDER_SUPPORT_BUFF_ATTACKER; //AEID 공격형지휘관 4001
                    PlusType2 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_PATK; //버프2 능력치 공
                    PlusType1 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_PPASS; //버프1	능력치 관통
                    PlusValue1 = (long)result; //버프1	수치	
                    PlusValue2 = (long)result; //버프2	수치

                    break;
                case 11:			//체(병력)
                    AEID = (long)SGDefine.EN_AE_ID.COMMANDER_SUPPORT_BUFF_ENDURANCE; //AEID 내구형지휘관 4011
                    PlusType1 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_PDMG_COR;//버프1	능력치 전투데미지보정
                    PlusType2 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_TDMG_COR;//버프2 능력치 전투데미지보정
                    // Halved before truncation, so the 553.3 example gives 276 for both damage
                    // corrections.
                    result = result / 2; //증가값을 절반만 적용첨(이거이거 구림! 기획딴에 perfect 케이스만 적용한듯하니)
                    PlusValue1 = (long)result; //버프1	수치	
                    PlusValue2 = (long)result; //버프2	수치

                    break;
                case 12:			//지(병력)
                    AEID = (long)SGDefine.EN_AE_ID.COMMANDER_SUPPORT_BUFF_SITING; //AEID 시징형지휘관 4021
                    PlusType1 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_PDEF; //버프1	능력치 물방
                    PlusType2 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_TDEF; //버프2 능력치 마방
                    PlusValue1 = (long)result; //버프1	수치	
                    PlusValue2 = (long)result; //버프2	수치

                    break;
                case 13:			//리(AE)
                    AEID = (long)SGDefine.EN_AE_ID.COMMANDER_SUPPORT_BUFF_LEADING; //AEID 리딩형지휘관 4051
                    PlusType1 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_TBTL_ASPE;//버프1	전투결과가중치
                    PlusType2 = 0;//버프2	
                    //1:리딩형지휘관 발동시 인연득수 증가(성급가중치(3성 150 ~ 9성 30000) * (SUM(#STRlv, #DEXlv, #WISlv)/10 + #Lv/3) * 2)
                    float n_bonus_earth1 = 10; //분모(순수 6개 대가중치 합을 나누어줌)
                    float n_bonus_earth2 = 3; //분모(지휘관 능력치 + 레벨에 의한 4제곱근 합(6렙에 무너짐, 6렙까지는 지선만)을 나누어줌)
                    float n_bonus_earth3 = 2; //승수(베이스의 승수)
                    float n_bonus_earth4 = BuffNum5 / n_bonus_earth1;
                    float n_bonus_earth5 = (Mathf.Pow(LEVEL, 2) + Mathf.Pow(LEADING, 2) / BuffNum4) / n_bonus_earth2;
                    // (STR+DEX+WIS)/10 * ((LEVEL^2 + LEADING^2 / BuffNum4) / 3) * 2. Example:
                    // STR=DEX=WIS=10, LEVEL=10, LEADING=2, BuffNum4=2 gives 3 * (102/3) * 2 = 204.
                    // Only one buff is set; PlusType2 and PlusValue2 stay 0.
                    float n_bonus_earth6 = n_bonus_earth4 * n_bonus_earth5 * n_bonus_earth3;
                                                  
                    PlusValue1 = (long)n_bonus_earth6;
                    PlusValue2 = 0; //0으로 셋팅										
                    break;
                case 14:			//통(병력AE)
                    AEID = (long)SGDefine.EN_AE_ID.COMMANDER_SUPPORT_BUFF_COMAND_FULLBUFF; //AEID 통솔형지휘관 4061
                    PlusType1 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_ACT;//버프1	능력치 행동력
                    PlusType2 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_HIT;//버프2	능력치	명중률
                    float power_pre = 60; //주력 보정치
                    float power_sub = 1; //보조력 보정치
                    float power_base = 10; //기본(잡역) 보정치
                    // power_num1 weights STR by 60 and power_num2 weights DEX by 60; WIS gets 10
                    // in both.
                    float power_num1 = STR * power_pre + DEX * power_sub + WIS * power_base;
                    float power_num2 = STR * power_sub + DEX * power_pre + WIS * power_base;
                    float power_num3 = LEVEL * (1 + LEADING) + TENDENCY;
                    float power_result1 = (power_num1 / 5 + power_num3 * 2) / 10;
                    // Example: STR=DEX=WIS=10, LEVEL=10, LEADING=2, TENDENCY=0 gives num1 = num2 =
                    // 710 and num3 = 30, so each result is (142 + 60) / 10 = 20.2, stored as 20.
                    float power_result2 = (power_num2 / 5 + power_num3 * 2) / 10;
                    PlusValue1 = (long)power_result1;
                    PlusValue2 = (long)power_result2;
                    break;
                case 15:			//통(AE)
                    AEID = (long)SGDefine.EN_AE_ID.COMMANDER_SUPPORT_BUFF_COMAND_SPECIFICBATTLE; //AEID 통솔형지휘관 4081
                    PlusType1 = (int)SGDefine.EN_AE_KIND_BUFF.CAE_TBTL_ASPE;//버프1	전투결과가중치
                    PlusType2 = 0;//버프2	
                    //리딩형지휘관 발동시 인연득수 증가(성급가중치(3성 150 ~ 9성 30000) * (SUM(#STRlv, #DEXlv, #WISlv)/10 + #Lv/3) * 2)
                    float n_bonus_subject1 = 10; //분모(순수 6개 대가중치 합을 나누어줌)
                    float n_bonus_subject2 = 3; //분모(지휘관 능력치 + 레벨에 의한 4제곱근 합(6렙에 무너짐, 6렙까지는 지선만)을 나누어줌)
                    float n_bonus_subject3 = 2; //승수(베이스의 승수)

                    float n_bonus_subject4 = BuffNum5 / n_bonus_subject1;
                    float n_bonus_subject5 = (Mathf.Pow(LEVEL, 2 ) + Mathf.Pow(LEADING, 2 ) / BuffNum4) / n_bonus_subject2;
                    // Same formula as Position 13 with the same inputs, so it gives the same
                    // value; only the AE ID differs.
                    float n_bonus_subject6 = n_bonus_subject4 * n_bonus_subject5 * n_bonus_subject3;

                    PlusValue1 = (long)n_bonus_subject6;
                    PlusValue2 = 0; //0으로 셋팅						
                    break;
                default:
                    break;
            }
        }
        return AEID;
    }
    /// <summary>
    /// Builds the text for a support position: a header string, then one "{N}"-separated line per
    /// buff with a positive value. The buff codes from GetSupportorBuf are matched against each
    /// field's code from GetEnumAEFiled.
    /// </summary>
    public string GetStringNameOfSupprotBuff(int position, LanvoTra.PlayerData.Commander commander)
    {
        long Buff1;
        long Buff2;
        long Buff1Value, Buff2Value;

        // 정보를 지역변수에 초기화한다.
        GetSupportorBuf(position, commander, out Buff1, out Buff1Value, out Buff2, out Buff2Value);
        string result = LanvoTra.StringManager.Instance.GetString_KR(3900720);
        string resultBuff1 = null;
        string resultBuff2 = null;
        for (BTLBuff.AE_Field field = BTLBuff.AE_Field.CAE_PATK; field < BTLBuff.AE_Field.CAE_END; ++field)
        {
            long oField = CSVDataParser.Instance.GetEnumAEFiled(field);
            // Because of the else-if, a field matched by Buff1 is not checked against Buff2. If
            // several fields share a code, the last matching field in enum order overwrites the
            // line. Zero or negative values and unmatched codes add no line, so an invalid
            // position yields only the header.
            if (Buff1Value > 0 && Buff1 == oField)
            {
                resultBuff1 = LanvoTra.StringManager.Instance.GetString_KR(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (int)field);
                // The plus sign is fixed because only positive values reach this branch; the
                // number is formatted by the field's unit rule.
                resultBuff1 += " +" + GetStringOfSupprotBuffValue(field, Buff1Value);
            }
            else if (Buff2Value > 0 && Buff2 == oField)
            {
                resultBuff2 = LanvoTra.StringManager.Instance.GetString_KR(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (int)field);
                resultBuff2 += " +" + GetStringOfSupprotBuffValue(field, Buff2Value);
            }
        }
        if (resultBuff1 != null)
            result += "{N}" + resultBuff1;
        if (resultBuff2 != null)
            result += "{N}" + resultBuff2;
        return result;
    }
    
    /// <summary>
    /// isLeft of 1 picks the left commander, and any other value the right. Returns null if that
    /// battle object or the buff is not found. Otherwise the text is built like
    /// GetStringNameOfSupprotBuff, but from the buff's stored AE codes and values and with a
    /// different header.
    /// </summary>
    public string GetStringNameOfRaidBuff(long buffID, long isLeft)
    {
        CSBattleObject RaidCommanderBattleObject = null;
        if (isLeft == 1)
        {
            RaidCommanderBattleObject = CSBattleObjectMgr.Instance.GetBattleObject(CSBattleObjectMgr.Instance.LeftCommanderID);
        }
        else
        {
            RaidCommanderBattleObject = CSBattleObjectMgr.Instance.GetBattleObject(CSBattleObjectMgr.Instance.RightCommanderID);
        }

        if (RaidCommanderBattleObject == null) { return null; }
        LanvoTra.PlayerData.CSBuff buff = RaidCommanderBattleObject.Find_Buff(buffID);
        if (buff != null)
        {
            long Buff1 = buff.GetVarValue((int)SGDefine.EN_BUFF_REF_ATTR_TYPE.RBT_AE_ID1);
            long Buff1Value = buff.GetVarValue((int)SGDefine.EN_BUFF_REF_ATTR_TYPE.RBT_AE_ID1_VALUE);
            long Buff2 = buff.GetVarValue((int)SGDefine.EN_BUFF_REF_ATTR_TYPE.RBT_AE_ID2);
            long Buff2Value = buff.GetVarValue((int)SGDefine.EN_BUFF_REF_ATTR_TYPE.RBT_AE_ID2_VALUE);
            string result = LanvoTra.StringManager.Instance.GetString_KR(3900911);
            string resultBuff1 = null;
            string resultBuff2 = null;
            for (BTLBuff.AE_Field field = BTLBuff.AE_Field.CAE_PATK; field < BTLBuff.AE_Field.CAE_END; ++field)
            {
                long oField = CSVDataParser.Instance.GetEnumAEFiled(field);
                // Same matching rules as GetStringNameOfSupprotBuff: only positive values count,
                // Buff1 has priority for a field, and the last match wins.
                if (Buff1Value > 0 && Buff1 == oField)
                {
                    resultBuff1 = LanvoTra.StringManager.Instance.GetString_KR(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (int)field);
                    resultBuff1 += " +" + GetStringOfSupprotBuffValue(field, Buff1Value);
                }
                else if (Buff2Value > 0 && Buff2 == oField)
                {
                    resultBuff2 = LanvoTra.StringManager.Instance.GetString_KR(3900727) + CSVDataParser.Instance.GetKoreanName("AEProperty", "AP_KORNAME", (int)field);
                    resultBuff2 += " +" + GetStringOfSupprotBuffValue(field, Buff2Value);
                }
            }
            if (resultBuff1 != null)
                result += "{N}" + resultBuff1;
            if (resultBuff2 != null)
                result += "{N}" + resultBuff2;
            return result;
        }
        return null;
    }

    //버프창을 보여줄지말지
    public bool IsBattleBuffView
    {
        get { return _isBattleBuffView; }
        set { _isBattleBuffView = value; }
    }
}
