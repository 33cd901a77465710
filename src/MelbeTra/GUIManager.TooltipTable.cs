/*
 * Builds the lookup table that decides which tooltip opens for each hoverable box in the game's
 * windows. Every entry maps a string key to a delegate that receives the hosting BitWindow and the
 * hovered BitBox. The key joins a window index with a box name, as in "5554_PIC_Weapon". Most
 * delegates pass the box straight to one of GUIManager's Open* helpers, sometimes with an extra
 * selector number, command ID or enum value. A few first read data from the window or the player's
 * items, or rewrite the box's VarkeyValue, before opening a tooltip. The table is cleared first,
 * so calling the method again rebuilds the same entries rather than stacking new ones.
 */
using System;
using UnityEngine;

namespace MelbeTra
{
    public partial class GUIManager
    {
        /// <summary>
        /// Fills m_toolTipHandler with one delegate per special box key; this method only registers
        /// handlers and opens no tooltip itself.
        /// </summary>
        private void InitToolTipBoxSpecial()
        {
            // Clearing first drops any handlers left from an earlier call, so each key below ends
            // up with exactly the delegate written here.
            m_toolTipHandler.Clear();

            // GuildHouseUI
            m_toolTipHandler["5554_PIC_Weapon"] = delegate(BitWindow window, BitBox box)
            {
                // Reads the key of the row currently selected in the window's "5554_TXT_General"
                // table. All twelve 5554_PIC_* handlers read this same table, so together they
                // describe the equipment of one selected entry and differ only in the item type
                // they pass.
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                // The item type picks which equipped slot of the selected entry the tooltip shows;
                // the box is passed only so the tooltip can be placed against it.
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_WEAPON, box);
            };
            m_toolTipHandler["5554_PIC_Armor"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                // The Armor picture maps to ITEM_TYPE_CLOTH, not to a type named after armor; keep
                // this pairing if the enum or the box names change.
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_CLOTH, box);
            };
            m_toolTipHandler["5554_PIC_Horse"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_HORSE, box);
            };
            m_toolTipHandler["5554_PIC_Jewelry"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                // The Jewelry picture maps to ITEM_TYPE_RING, so the jewelry slot is treated as
                // the ring item type.
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_RING, box);
            };
            m_toolTipHandler["5554_PIC_Helmet"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_HELMET, box);
            };
            m_toolTipHandler["5554_PIC_Cape"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_CAPE, box);
            };
            m_toolTipHandler["5554_PIC_Gem_01"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                // The first gem slot uses ITEM_TYPE_GEM with no number, while slots 02 to 06 use
                // GEM2 to GEM6. A loop that builds the enum name from the slot number would get
                // slot 01 wrong.
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_GEM, box);
            };
            m_toolTipHandler["5554_PIC_Gem_02"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_GEM2, box);
            };
            m_toolTipHandler["5554_PIC_Gem_03"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_GEM3, box);
            };
            m_toolTipHandler["5554_PIC_Gem_04"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_GEM4, box);
            };
            m_toolTipHandler["5554_PIC_Gem_05"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_GEM5, box);
            };
            m_toolTipHandler["5554_PIC_Gem_06"] = delegate(BitWindow window, BitBox box)
            {
                long idx = window.GetSelectedKeyValueInTable("5554_TXT_General");
                OpenItemTooltipOnCMD(idx, LanvoTra.ItemType.ITEM_TYPE_GEM6, box);
            };
            m_toolTipHandler["5362_BOX_ReqGem"] = delegate(BitWindow window, BitBox box)
            {
                // The required-gem box uses OpenGemItemTooltip, while the result, change-result
                // and myth-slot boxes below use the EID variant, so these two groups of boxes must
                // carry data in the form their helper expects.
                OpenGemItemTooltip(box);
            };
            m_toolTipHandler["5362_BOX_ResultItem"] = delegate(BitWindow window, BitBox box)
            {
                // ResultItem, ChangeResultItem and MythSlot share one helper, so a change to
                // OpenGemItemEIDTooltip affects all three boxes.
                OpenGemItemEIDTooltip(box);
            };
            m_toolTipHandler["5362_BOX_ChangeResultItem"] = delegate(BitWindow window, BitBox box)
            {
                OpenGemItemEIDTooltip(box);
            };
            m_toolTipHandler["5362_BOX_MythSlot"] = delegate(BitWindow window, BitBox box)
            {
                OpenGemItemEIDTooltip(box);
            };


            // StructureInfoUI
            m_toolTipHandler["5129_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // The structure-info question box and the three tax question boxes below all open
                // through OpenBuildingTooltipOnDec. Whatever tells their tooltips apart must come
                // from the box passed in.
                OpenBuildingTooltipOnDec(box);
            };

            //tax ui
            m_toolTipHandler["5561_BOX_PeopleLevyQuestion"] = delegate(BitWindow window, BitBox box)
            {
                OpenBuildingTooltipOnDec(box);
            };
            m_toolTipHandler["5561_BOX_StipendQuestion"] = delegate(BitWindow window, BitBox box)
            {
                OpenBuildingTooltipOnDec(box);
            };
            m_toolTipHandler["5561_BOX_VassalTaxQuestion"] = delegate(BitWindow window, BitBox box)
            {
                OpenBuildingTooltipOnDec(box);
            };

            // CorpsBattleRewardUI
            m_toolTipHandler["5322_PIC_WinItem"] = delegate(BitWindow window, BitBox box)
            {
                // The battle reward picture opens an ID-based item tooltip through the
                // PVE-specific helper, not through OpenIDItemTooltip.
                OpenIDItemTooltipOfPVE(box);
            };

            // CorpsAreaRewardUI
            m_toolTipHandler["5292_BOX_Reward_01"] = delegate(BitWindow window, BitBox box)
            {
                // The three area-reward boxes each use their own helper: the base gear reward,
                // then the first and second additional gear rewards.
                OpenCorpsRewardGear(box);
            };
            m_toolTipHandler["5292_BOX_Reward_02_Item"] = delegate(BitWindow window, BitBox box)
            {
                OpenCorpsRewardAddGear(box);
            };
            m_toolTipHandler["5292_BOX_Reward_03_Item"] = delegate(BitWindow window, BitBox box)
            {
                OpenCorpsRewardAddGear2(box);
            };

            // CorpChangeUI
            m_toolTipHandler["5554_PIC_Card_CMD_1"] = delegate(BitWindow window, BitBox box)
            {
                // The left command ID comes from GuiUtil.MixLeftCMDID, not from the box. The
                // tooltip therefore follows whatever that shared value holds when the pointer
                // enters, whichever card the box currently shows.
                OpenEIDCmdInfo(box, GuiUtil.MixLeftCMDID);
            };
            m_toolTipHandler["5554_PIC_Card_CMD_2"] = delegate(BitWindow window, BitBox box)
            {
                // Same as the left card, but reads GuiUtil.MixRightCMDID; the two card boxes
                // differ only in which shared ID they read.
                OpenEIDCmdInfo(box, GuiUtil.MixRightCMDID);
            };
            m_toolTipHandler["5554_BOX_DetailQuestion"] = delegate(BitWindow window, BitBox box)
            {
                // The detail-question boxes of the corps-change window and of the command-info
                // window both call OpenTLTCmdDetailInfo, so both show the same detail tooltip.
                OpenTLTCmdDetailInfo(box);
            };
            //index:6006 카드관리UI. (index : 5516 TLT_CardInfo쓰지 말고 TLT_CmdInfo사용해 주세요.)
            m_toolTipHandler["5516_BOX_Question2"] = delegate(BitWindow window, BitBox box)
            {
                // This box belongs to the card management window and uses its own 6006 variant of
                // the command detail tooltip.
                OpenTLTCmdDetailInfo6006(box);
            };
            m_toolTipHandler["5554_BOX_MixQuestion"] = delegate(BitWindow window, BitBox box)
            {
                // The mix question box shows mixing buff information rather than the command
                // detail used by the neighboring question box.
                OpenTLTCmdMixBuffInfo(box);
            };

            // CmdInfoUI
            m_toolTipHandler["5374_BOX_DetailQuestion"] = delegate(BitWindow window, BitBox box)
            {
                OpenTLTCmdDetailInfo(box);
            };

            // CorpsTacticsUI
            m_toolTipHandler["5325_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // The tactics window's question box opens the compete description tooltip, keyed
                // only by the hovered box.
                OpenCompeteTooltipOnDec(box);
            };

            // TradeStuffRegistrationCityListUI
            m_toolTipHandler["5577_BOX_GoodsData"] = delegate(BitWindow window, BitBox box)
            {
                // The goods box in the trade registration city list opens the registration tooltip
                // built from the hovered box.
                OpenTLTTradeRegistration(box);
            };

            // CorpsWarCompensationUI
            m_toolTipHandler["5564_BOX_CompenCountryQ"] = delegate(BitWindow window, BitBox box)
            {
                // The country and guild compensation question boxes use separate helpers, so the
                // two tooltips can show different data.
                OpenTLTCwarCompensationCountry(box);
            };
            m_toolTipHandler["5564_BOX_CompenGuildQ"] = delegate(BitWindow window, BitBox box)
            {
                OpenTLTCwarCompensationGuild(box);
            };

            // GuildWarMenuUI
            m_toolTipHandler["5161_BOX_GWarHelpQ"] = delegate(BitWindow window, BitBox box)
            {
                // The guild war menu help box and the reward window's help box both open the same
                // 5585 manual tooltip.
                Open_5585_TLT_GWarManual(box);
            };

            // GuildWarRewardUI
            m_toolTipHandler["5580_BOX_RewardHelpQ"] = delegate(BitWindow window, BitBox box)
            {
                Open_5585_TLT_GWarManual(box);
            };
            m_toolTipHandler["5580_BOX_RewardGuildQ"] = delegate(BitWindow window, BitBox box)
            {
                // The guild-reward question opens the 5586 reward tooltip, unlike the help box in
                // the same window.
                Open_5586_TLT_GWarReward(box);
            };

            // DungeonInfoUI
            m_toolTipHandler["5523_BOX_CompensationQ"] = delegate(BitWindow window, BitBox box)
            {
                // The dungeon info and hard-mode info compensation boxes pass the box unchanged,
                // so the helper reads whatever VarkeyValue the box already carries.
                Open_5341_TLT_DunCompensationInfo(box);
            };

            // DungeonHardModeInfoUI
            m_toolTipHandler["5525_BOX_CompensationQ"] = delegate(BitWindow window, BitBox box)
            {
                Open_5341_TLT_DunCompensationInfo(box);
            };

            // DungeonHardModeSelectUI
            m_toolTipHandler["5526_BOX_CompensationQ"] = delegate(BitWindow window, BitBox box)
            {
                // In the hard-mode select window the dungeon is known only by the window's
                // VarkeyValue, which is treated here as a channel ID.
                long varkey = window.VarkeyValue;
                // Converts that channel ID into the dungeon ID that the shared compensation helper
                // expects to find on the box.
                long dungeonid = GetChannelIDToDungeonID(varkey);
                // The dungeon ID is written into the box before the call so the shared helper can
                // read it the same way it does for the two windows above. The write stays on the
                // box after the tooltip opens, and it is redone on every hover.
                box.VarkeyValue = dungeonid;

                Open_5341_TLT_DunCompensationInfo(box);
            };

            // ShadowCommandInfo
            m_toolTipHandler["5555_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // The shadow command question box opens the public shadow command info tooltip for
                // the hovered box.
                Open_5351_TLT_PubShadowCmdInfo(box);
            };

            m_toolTipHandler["5523_BOX_RankComQ"] = delegate(BitWindow window, BitBox box)
            {
                // This second question box in the dungeon info window opens the private dungeon
                // tooltip, not the compensation tooltip used by the other 5523 question box.
                Open_5383_TLT_PrivateDunInfo(box);
            };

            // CommuntyChannelUI
            m_toolTipHandler["5554_BOX_SupportQuestion"] = delegate(BitWindow window, BitBox box)
            {
                // The support question box in the community channel window opens the 5354 support
                // description tooltip.
                Open_5354_TLT_SupportDesc(box);
            };

            // ReCommendInfoUI
            m_toolTipHandler["5593_BOX_CompenIntrodQ"] = delegate(BitWindow window, BitBox box)
            {
                // The four question boxes of the recommendation window share one helper. Each
                // passes a different ReCommendTooltipType value, which is all that tells the four
                // tooltips apart.
                Open_5355_TLT_RecommendDesc(box, ReCommendTooltipType.CompenIntrod);
            };
            m_toolTipHandler["5593_BOX_CompensRecommQ"] = delegate(BitWindow window, BitBox box)
            {
                Open_5355_TLT_RecommendDesc(box, ReCommendTooltipType.CompensRecomm);
            };
            m_toolTipHandler["5593_BOX_IntroductionQ"] = delegate(BitWindow window, BitBox box)
            {
                Open_5355_TLT_RecommendDesc(box, ReCommendTooltipType.Introduction);
            };
            m_toolTipHandler["5593_BOX_RecommUserQ"] = delegate(BitWindow window, BitBox box)
            {
                Open_5355_TLT_RecommendDesc(box, ReCommendTooltipType.RecommUser);
            };

            //GAgitDecomposeUI
            m_toolTipHandler["5596_BOX_AgitDecomposeQ"] = delegate(BitWindow window, BitBox box)
            {
                box.VarkeyValue = 2; //5가지 속성 다 더해주도록 리셋
                // Because VarkeyValue is overwritten just before the call, the property tooltip
                // always opens in mode 2 for this box, whatever value the window gave it.
                Open_5385_TLT_GAgitPropertyInfo(box);
            };
            m_toolTipHandler["5596_BOX_SlotItem"] = delegate(BitWindow window, BitBox box)
            {
                // The decompose window's slot item uses the same gem EID tooltip as the gem result
                // boxes above.
                OpenGemItemEIDTooltip(box);
            };
            m_toolTipHandler["5597_BOX_SlotItemOver"] = delegate(BitWindow window, BitBox box)
            {
                // The slot-item-over box in window 5597 has a helper of its own, named after this
                // box.
                Open_ItemEIDTooltipBy5597_BOX_SlotItemOver(box);
            };

            //GDungeonHallUI
            m_toolTipHandler["5510_BOX_GDungeonQ"] = delegate(BitWindow window, BitBox box)
            {
                // The three question boxes of the guild dungeon hall each open their own tooltip:
                // dungeon info, compensation and buffs.
                Open_5391_TLT_GDunInfo(box);
            };
            m_toolTipHandler["5510_BOX_CompensationQ"] = delegate(BitWindow window, BitBox box)
            {
                Open_5392_TLT_GDunCompensInfo(box);
            };
            m_toolTipHandler["5510_BOX_GDunBuffQ"] = delegate(BitWindow window, BitBox box)
            {
                Open_5393_TLT_GDunBuffInfo(box);
            };

            //GAgitAssetScrollUI
            m_toolTipHandler["5700_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // The asset scroll window's question box opens the roulette info tooltip.
                Open_5386_TLT_GAgitRouletteInfo(box);
            };

            //5158_EventAccountInfoUI
            m_toolTipHandler["5158_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // This helper takes no box, so the event account tooltip does not depend on the
                // hovered box or any value it carries.
                Open_5387_TLT_EventAccount();
            };

            //GAgitBldListUI
            m_toolTipHandler["5511_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // The question boxes of windows 5511, 5512, 5513, 5705 and 5517 all open the same
                // building info tooltip, so any difference must come from each box's own values.
                Open_5384_TLT_GAgitBldInfo(box);
            };
            m_toolTipHandler["5512_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                Open_5384_TLT_GAgitBldInfo(box);
            };
            m_toolTipHandler["5513_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                Open_5384_TLT_GAgitBldInfo(box);
            };
            m_toolTipHandler["5705_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                Open_5384_TLT_GAgitBldInfo(box);
            };
            m_toolTipHandler["5517_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                Open_5384_TLT_GAgitBldInfo(box);
            };

            //GAgitGuildWarUI
            m_toolTipHandler["5515_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // The guild war window's question box and sum-reward box open separate info and
                // reward tooltips.
                Open_5394_TLT_GAWarInfo(box);
            };
            m_toolTipHandler["5515_BOX_SumReward"] = delegate(BitWindow window, BitBox box)
            {
                Open_5395_TLT_GAWarReward(box);
            };

            //index:6015 GAgitMaterialResolutionUI
            m_toolTipHandler["5516_BOX_Material5"] = delegate(BitWindow window, BitBox box)
            {
                // Material5 and MaterialOver5 in window 5516 make the identical call with
                // MATID_05, so both boxes show the fifth material the same way.
                Open_IDItemTooltip_GaResolution(box, GaResolutionValueType.MATID_05);
            };

            //GAgitMaterialUI
            m_toolTipHandler["5361_BOX_MaterialCmdCol0"] = delegate(BitWindow window, BitBox box)
            {
                // The plain material command column uses the Chowol helper, while the R, A and EV
                // columns below share the Revival_Awake helper.
                Open_5364_TLT_IDCmdInfo_Chowol(box);
            };
            m_toolTipHandler["5361_BOX_RMaterialCmdCol0"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_Revival_Awake(box);
            };
            m_toolTipHandler["5361_BOX_AMaterialCmdCol0"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_Revival_Awake(box);
            };
            m_toolTipHandler["5361_BOX_EVMaterialCmdCol0"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_Revival_Awake(box);
            };
            m_toolTipHandler["5516_BOX_MaterialOver1"] = delegate(BitWindow window, BitBox box)
            {
                // Slots 1 to 4 of window 5516 pass their slot number to the resolution helper. The
                // fifth slot is handled separately as an item through
                // Open_IDItemTooltip_GaResolution with MATID_05.
                Open_5364_TLT_IDCmdInfo_GaResolution(box, 1);
            };
            m_toolTipHandler["5516_BOX_MaterialOver2"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_GaResolution(box, 2);
            };
            m_toolTipHandler["5516_BOX_MaterialOver3"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_GaResolution(box, 3);
            };
            m_toolTipHandler["5516_BOX_MaterialOver4"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_GaResolution(box, 4);
            };
            m_toolTipHandler["5516_BOX_Material1"] = delegate(BitWindow window, BitBox box)
            {
                // Here the command ID comes from the box's own VarKeyName, so each of these four
                // material boxes shows the command that was last written into it.
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["5516_BOX_Material2"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["5516_BOX_Material3"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["5516_BOX_Material4"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["5516_BOX_MaterialOver5"] = delegate(BitWindow window, BitBox box)
            {
                Open_IDItemTooltip_GaResolution(box, GaResolutionValueType.MATID_05);
            };

            // index:6019 AgitAssetSummonUI
            m_toolTipHandler["5802_BOX_Material5"] = delegate(BitWindow window, BitBox box)
            {
                // Windows 5802 and 6010 repeat window 5516's material layout: slots 1 to 4 as
                // commands and slot 5 as an item. Both use the MosSpecial helpers instead of the
                // GaResolution ones.
                Open_IDItemTooltip_MosSpecial(box, GaResolutionValueType.MATID_05);
            };
            m_toolTipHandler["5802_BOX_MaterialOver1"] = delegate(BitWindow window, BitBox box)
            {
                // Passes the slot number, as the 5516 version does; only the helper differs.
                Open_5364_TLT_IDCmdInfo_MosSpecial(box, 1);
            };
            m_toolTipHandler["5802_BOX_MaterialOver2"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_MosSpecial(box, 2);
            };
            m_toolTipHandler["5802_BOX_MaterialOver3"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_MosSpecial(box, 3);
            };
            m_toolTipHandler["5802_BOX_MaterialOver4"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_MosSpecial(box, 4);
            };
            m_toolTipHandler["5802_BOX_Material1"] = delegate(BitWindow window, BitBox box)
            {
                // Same VarKeyName-based command lookup as the 5516 material boxes.
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["5802_BOX_Material2"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["5802_BOX_Material3"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["5802_BOX_Material4"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["5802_BOX_MaterialOver5"] = delegate(BitWindow window, BitBox box)
            {
                Open_IDItemTooltip_MosSpecial(box, GaResolutionValueType.MATID_05);
            };

            // index:6020 AgitAssetPieceUI
            m_toolTipHandler["6010_BOX_Material5"] = delegate(BitWindow window, BitBox box)
            {
                // Window 6010 uses exactly the same handlers as window 5802 for its fifth material
                // slot.
                Open_IDItemTooltip_MosSpecial(box, GaResolutionValueType.MATID_05);
            };
            m_toolTipHandler["6010_BOX_MaterialOver1"] = delegate(BitWindow window, BitBox box)
            {
                // Slots 1 to 4 of window 6010 pass their slot number to the MosSpecial command
                // helper, as window 5802 does.
                Open_5364_TLT_IDCmdInfo_MosSpecial(box, 1);
            };
            m_toolTipHandler["6010_BOX_MaterialOver2"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_MosSpecial(box, 2);
            };
            m_toolTipHandler["6010_BOX_MaterialOver3"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_MosSpecial(box, 3);
            };
            m_toolTipHandler["6010_BOX_MaterialOver4"] = delegate(BitWindow window, BitBox box)
            {
                Open_5364_TLT_IDCmdInfo_MosSpecial(box, 4);
            };
            m_toolTipHandler["6010_BOX_Material1"] = delegate(BitWindow window, BitBox box)
            {
                // Same VarKeyName-based command lookup as in windows 5516 and 5802.
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["6010_BOX_Material2"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["6010_BOX_Material3"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["6010_BOX_Material4"] = delegate(BitWindow window, BitBox box)
            {
                OpenEIDCmdInfo(box, box.VarKeyName);
            };
            m_toolTipHandler["6010_BOX_MaterialOver5"] = delegate(BitWindow window, BitBox box)
            {
                Open_IDItemTooltip_MosSpecial(box, GaResolutionValueType.MATID_05);
            };

            //GAgitReliquaryUI
            m_toolTipHandler["5705_BOX_SlotItem"] = delegate(BitWindow window, BitBox box)
            {
                // The reliquary slot boxes in windows 5705 and 5517 use OpenItemTooltip_Both, and
                // their piece-over boxes use the piece item helper.
                OpenItemTooltip_Both(box);
            };
            m_toolTipHandler["5705_BOX_CarvePieceItemOver"] = delegate(BitWindow window, BitBox box)
            {
                // The carve piece box in 5705 and the piece box in 5517 share this helper, so both
                // show the piece item the same way.
                OpenTooltip_ItemID_AgitPieceIte(box);
            };
            m_toolTipHandler["5517_BOX_SlotItem"] = delegate(BitWindow window, BitBox box)
            {
                OpenItemTooltip_Both(box);
            };
            m_toolTipHandler["5517_BOX_PieceItemOver"] = delegate(BitWindow window, BitBox box)
            {
                OpenTooltip_ItemID_AgitPieceIte(box);
            };

            //GAgitRaidInfoUI
            m_toolTipHandler["5518_BOX_BossInfoQ"] = delegate(BitWindow window, BitBox box)
            {
                // The raid info question box opens the raid reward tooltip.
                Open_5388_TLT_RaidReward(box);
            };

            // GAgitAlchemyUI --> index 6003 SalsaAlchemyUI
            m_toolTipHandler["6003_BOX_BossInfoQ"] = delegate(BitWindow window, BitBox box)
            {
                // Selector 15 goes to the 6017 skill book tooltip, not to
                // Open_5403_TLT_SkillBookCmd, which in this method only receives selectors 1 to
                // 14.
                Open_6017_TLT_SkillBookCmd(box, 15);
            };

            // Index:6021 GAgitBoxReinforceUI
            m_toolTipHandler["5554_BOX_DetailResol"] = delegate(BitWindow window, BitBox box)
            {
                // The reinforce window's detail box opens the EID command resolution tooltip.
                Open_5401_TLT_EIDCmdResol(box);
            };

            // 5402 SkillBook
            m_toolTipHandler["5402_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // Each question box picks its text through the number passed to
                // Open_5403_TLT_SkillBookCmd. In this method each of 1 to 14 is used, and 9 is
                // shared by the two dungeon-condition boxes. Reusing a number makes two boxes show
                // the same tooltip.
                Open_5403_TLT_SkillBookCmd(box, 1);
            };

            m_toolTipHandler["5518_BOX_RankQuestion"] = delegate(BitWindow window, BitBox box)
            {
                // The rank question in the raid info window reuses the skill book helper with
                // selector 2.
                Open_5403_TLT_SkillBookCmd(box, 2);
            };
            //5405 SmithyUI
            m_toolTipHandler["5405_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                Open_5403_TLT_SkillBookCmd(box, 3);
            };
            // index 5361 GAgitMaterialUI
            m_toolTipHandler["5361_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // Questions 1 to 4 of window 5361 use selectors 4, 7, 8 and 10, not consecutive
                // numbers, so the box suffix cannot be turned into the selector by arithmetic.
                Open_5403_TLT_SkillBookCmd(box, 4);
            };
            m_toolTipHandler["5361_BOX_Question2"] = delegate(BitWindow window, BitBox box)
            {
                Open_5403_TLT_SkillBookCmd(box, 7);
            };
            m_toolTipHandler["5361_BOX_Question3"] = delegate(BitWindow window, BitBox box)
            {
                Open_5403_TLT_SkillBookCmd(box, 8);
            };
            m_toolTipHandler["5361_BOX_Question4"] = delegate(BitWindow window, BitBox box)
            {
                Open_5403_TLT_SkillBookCmd(box, 10);
            };
            
            m_toolTipHandler["5570_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // Selector 11 is used only by window 5570's question box.
                Open_5403_TLT_SkillBookCmd(box, 11);
            };
            //index 6005 CMD재련.
            m_toolTipHandler["5361_BOX_Question5"] = delegate(BitWindow window, BitBox box)
            {
                // Question5 of window 5361 breaks the pattern of the other 5361 questions and
                // opens the 6005 command reinforce tooltip instead of a skill book selector.
                Open_6005_TLT_CMDReinforceInfo(box);
            };
            //5597 EventSkillBook
            m_toolTipHandler["5597_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // The event skill book window's question box uses selector 12.
                Open_5403_TLT_SkillBookCmd(box, 12);
            };
            //5523 Semi Dungeon Half Condition check.
            //5524 Semi Dungeon Simple Condition check.
            m_toolTipHandler["5523_BOX_DungeonOpenConTooltip"] = delegate(BitWindow window, BitBox box)
            {
                // Both semi-dungeon condition boxes pass selector 9 and therefore show the same
                // tooltip, even though the comment above tells a half check from a simple check.
                Open_5403_TLT_SkillBookCmd(box, 9);
            };
            m_toolTipHandler["5524_BOX_DungeonOpenConTooltip"] = delegate(BitWindow window, BitBox box)
            {
                Open_5403_TLT_SkillBookCmd(box, 9);
            };
            // 5361 GAgitMaterial UI
            m_toolTipHandler["5361_BOX_MaterialOver1"] = delegate(BitWindow window, BitBox box)
            {
                // All sixteen material-over boxes of window 5361, across the plain, R, A and EV
                // variants, call the same item info helper, so what they show depends only on the
                // box's own values.
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_MaterialOver2"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_MaterialOver3"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_MaterialOver4"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };

            // 5361 RevicalMaterial UI
            m_toolTipHandler["5361_BOX_RMaterialOver1"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_RMaterialOver2"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_RMaterialOver3"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_RMaterialOver4"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };


            // 5361 AwakeRevitalMaterial UI
            m_toolTipHandler["5361_BOX_AMaterialOver1"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_AMaterialOver2"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_AMaterialOver3"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_AMaterialOver4"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };

            // 5361 EVRevitalMaterial UI
            m_toolTipHandler["5361_BOX_EVMaterialOver1"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_EVMaterialOver2"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_EVMaterialOver3"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };
            m_toolTipHandler["5361_BOX_EVMaterialOver4"] = delegate(BitWindow window, BitBox box)
            {
                Open_5370_TLT_IDItemInfo(box);
            };

            // Smithy 해체 Material UI
            m_toolTipHandler["5930_BOX_MaterialOver1"] = delegate(BitWindow window, BitBox box)
            {
                // Looks up the player's item by the EID held in the box's VarkeyValue. If no item
                // is found, nothing further happens and no tooltip opens.
                LanvoTra.PlayerData.ItemComponent itemData = CSPlayer.Instance.GetItemByEID(0, (long)box.VarkeyValue);
                if (itemData != null)
                {
                    // The item's ID is the row key for the "Item" CSV table read below.
                    long itemID = itemData.GetID();
                    // The column name depends on IsReviveMode and on this box's slot number. For
                    // example, MaterialOver1 reads ITEM_REVIVE_MATITEM_1 in revive mode and
                    // ITEM_TSEND_MATITEM_1 otherwise.
                    string idxStr = (IsReviveMode) ? "ITEM_REVIVE_MATITEM_1" : "ITEM_TSEND_MATITEM_1";
                    // The value read from that column becomes the ID shown in the item info
                    // tooltip, so the tooltip describes the required material, not the hovered
                    // item.
                    long idIndex = CSVDataParser.Instance.GetCSVIntData("Item", idxStr, itemID);

                    string tltPath = "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
                    // Opens the 5370 item info template directly with the material ID from the CSV
                    // table. The other numeric arguments are identical in all four smithy
                    // handlers.
                    AddTooltip(box, tltPath, 0, idIndex, 20, 10, false);
                }
            };
            m_toolTipHandler["5930_BOX_MaterialOver2"] = delegate(BitWindow window, BitBox box)
            {
                // Same lookup as slot 1. The item must still exist by EID when the pointer enters,
                // or no tooltip opens.
                LanvoTra.PlayerData.ItemComponent itemData = CSPlayer.Instance.GetItemByEID(0, (long)box.VarkeyValue);
                if (itemData != null)
                {
                    long itemID = itemData.GetID();
                    // Slot 2 reads the _2 column. In revive mode, for example, the material shown
                    // is the value of ITEM_REVIVE_MATITEM_2 in the item's row.
                    string idxStr = (IsReviveMode) ? "ITEM_REVIVE_MATITEM_2" : "ITEM_TSEND_MATITEM_2";
                    long idIndex = CSVDataParser.Instance.GetCSVIntData("Item", idxStr, itemID);

                    string tltPath = "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
                    AddTooltip(box, tltPath, 0, idIndex, 20, 10, false);
                }
            };
            m_toolTipHandler["5930_BOX_MaterialOver3"] = delegate(BitWindow window, BitBox box)
            {
                // Slot 3 follows the same steps, reading the _3 columns.
                LanvoTra.PlayerData.ItemComponent itemData = CSPlayer.Instance.GetItemByEID(0, (long)box.VarkeyValue);
                if (itemData != null)
                {
                    long itemID = itemData.GetID();
                    string idxStr = (IsReviveMode) ? "ITEM_REVIVE_MATITEM_3" : "ITEM_TSEND_MATITEM_3";
                    long idIndex = CSVDataParser.Instance.GetCSVIntData("Item", idxStr, itemID);

                    string tltPath = "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
                    AddTooltip(box, tltPath, 0, idIndex, 20, 10, false);
                }
            };
            m_toolTipHandler["5930_BOX_MaterialOver4"] = delegate(BitWindow window, BitBox box)
            {
                // The fourth slot checks the mode first and reads only the revive column. Outside
                // revive mode this handler does nothing, so the box shows no tooltip.
                if(IsReviveMode == true)
                {
                    LanvoTra.PlayerData.ItemComponent itemData = CSPlayer.Instance.GetItemByEID(0, (long)box.VarkeyValue);
                    if (itemData != null)
                    {
                        long itemID = itemData.GetID();
                        // Only ITEM_REVIVE_MATITEM_4 is read; this handler reads no TSEND column
                        // for slot 4.
                        long idIndex = CSVDataParser.Instance.GetCSVIntData("Item", "ITEM_REVIVE_MATITEM_4", itemID);

                        string tltPath = "CompulsoryGUI/TooltipUI/5370_TLT_IDItemInfo";
                        AddTooltip(box, tltPath, 0, idIndex, 20, 10, false);
                    }
                }
            };

            // 5366 AwakenMaterial UI
            m_toolTipHandler["5366_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                // The awaken material window and the revitalize summon window use selectors 5 and
                // 6.
                Open_5403_TLT_SkillBookCmd(box, 5);
            };

            // 5602 RevitalizeSummon UI
            m_toolTipHandler["5602_BOX_Question"] = delegate(BitWindow window, BitBox box)
            {
                Open_5403_TLT_SkillBookCmd(box, 6);
            };

            // index : 5480, 5482. GuildWarCampUI.
            m_toolTipHandler["5480_BOX_BuffOver"] = delegate(BitWindow window, BitBox box)
            {
                // The buff boxes of windows 5480 and 5482 share the battle buff helper, so both
                // camp views show buffs the same way.
                Open_5398_TLT_BattleBuffInfo(box);
            };
            m_toolTipHandler["5482_BOX_BuffOver"] = delegate(BitWindow window, BitBox box)
            {
                Open_5398_TLT_BattleBuffInfo(box);
            };
            // index : 5402. SkillBook
            m_toolTipHandler["5402_BOX_ItemGrade"] = delegate(BitWindow window, BitBox box)
            {
                // The grade box shows an item tooltip only when VarKeyName is 2 and VarkeyValue is
                // positive. For any other values, including a zero or negative VarkeyValue,
                // nothing opens.
                if (box.VarKeyName == 2 && box.VarkeyValue > 0)
                {
                    OpenIDItemTooltip(box);
                }
            };
            m_toolTipHandler["5573_BOX_FormQuestion"] = delegate(BitWindow window, BitBox box)
            {
                // The form question box of window 5573 opens the 6011 form tooltip.
                Open_6011_TLT_AVFormTooltip(box);
            };
            m_toolTipHandler["5361_BOX_Question6"] = delegate(BitWindow window, BitBox box)
            {
                // Questions 6 and 7 of window 5361 take selectors 13 and 14, continuing the skill
                // book numbering used above.
                Open_5403_TLT_SkillBookCmd(box, 13);
            };
            m_toolTipHandler["5361_BOX_Question7"] = delegate(BitWindow window, BitBox box)
            {
                Open_5403_TLT_SkillBookCmd(box, 14);
            };
            m_toolTipHandler["6010_BOX_Question_Form"] = delegate(BitWindow window, BitBox box)
            {
                // The formation question in window 6010 opens the 6016 formation tooltip, separate
                // from that window's material handlers.
                Open_6016_TLT_FORMATION_PLUS(box);
            };
        }
    }
}
