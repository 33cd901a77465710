/*
 * Lists the skills banned for a boss position. It reads the TPOS_BATTLE_BANSKILL ID of the
 * TroopsPosition row, then columns BS_1 to BS_15 of that BanSkill row, and adds each positive
 * skill ID as a grid cell. Each cell's name label shows the first space-separated word of the
 * skill's ASK_NAME. InitUI stores the IDs and triggers the rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CSG46_12 : UIManager2
{
    private long m_BossTposID;
    private long m_BossLevel;

    protected override void OnDestroy()
    {
        Release();
    }

    public override void OnBackButton()
    {
        base.OnBackButton();
    }

    protected override void InitUIManager()
    {
        // 스페셜처리
        SpecialControlHandler.Add("g46_12_0_1_0_Label", new UIManager2.ProcessSpecialControlFn(Onxxx_TitleLabel));

        SpecialControlHandler.Add("g46_12_0_2_0_0_0_0_1_Name", new UIManager2.ProcessSpecialControlFn(Onxxx_BanSkillName));

        InitButtonHandler();
    }

    protected void InitButtonHandler()
    {
    }

    public void UpdateList()
    {
        GameObject gridObj = GetGameObject("g46_12_0_2_0_0_0_Grid");

        if (gridObj == null)
            return;

        UIReuseGrid grid = gridObj.GetComponent<UIReuseGrid>();
        if (grid == null)
            return;

        if (!grid.IsInit())
        {
            grid.InitData(null);
        }

        grid.ClearItem(false);


        // A value of 0 or less leaves the grid cleared, skips UpdateAllCellData, and still resets
        // the scroll position.
        long banSkillMeta = CSVDataParser.Instance.GetCSVIntData("TroopsPosition", "TPOS_BATTLE_BANSKILL", m_BossTposID);

        if (banSkillMeta > 0L)
        {
            // i runs from 0 to 14, so the columns read are BS_1 to BS_15. Zero entries are
            // skipped, so the cells stay contiguous even when some columns are empty.
            for (int i = 0; i < 15; i++)
            {
                long banSkill = CSVDataParser.Instance.GetCSVIntData("BanSkill", "BS_" + (i + 1), banSkillMeta);

                if (banSkill > 0L)
                {
                    UIReuseContentsData item = new UIReuseContentsData();
                    item.SetKeyValue(banSkill);

                    grid.AddItem(item, false);
                }
            }

            grid.UpdateAllCellData();
        }

        UIReuseScrollView scrollView = grid.gameObject.GetComponentInParent<UIReuseScrollView>();
        if (scrollView)
        {
            scrollView.ResetPosition();
        }
    }

    #region SpecialControlFn
    private string Onxxx_TitleLabel(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> xxxPar)
    {
        resultType = ScriptNameType.StringName;

        string value = CSUtils.GetLocalString("CSG46_12__1");

        return value;
    }

    private string Onxxx_BanSkillName(GameObject cgo, long KeyVar, long keyValue, out ScriptNameType resultType, List<long> par1)
    {
        resultType = ScriptNameType.StringName;

        string value = string.Empty;

        if (keyValue > 0L)
        {
            // A null name leaves the label empty.
            string banSkillKoreaName = CSVDataParser.Instance.GetKoreanName("Skill_Active", "ASK_NAME", keyValue);

            if (banSkillKoreaName != null)
            {
                // A single-word name is shown whole, and otherwise only the text before the first
                // space is kept: "Fire Ball" becomes "Fire". A leading space gives an empty first
                // word and therefore an empty label.
                string[] banSkillKoreaNameTmp = banSkillKoreaName.Split(' ');

                if (banSkillKoreaNameTmp.Length <= 1)
                {
                    value = banSkillKoreaName;
                }
                else
                {
                    value = banSkillKoreaNameTmp[0];
                }
            }
        }

        return value;
    }
    #endregion




    public void InitUI(long a_BossTposID, long a_BossLevel = 1)
    {
        m_BossTposID = a_BossTposID;
        m_BossLevel = a_BossLevel;

        UpdateList();
    }
}
