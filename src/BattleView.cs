/*
 * Runs the on-screen side of a turn-based battle. It loads effect prefabs and places them at fixed
 * screen slots, and moves commander sprites with iTween and LeanTween. It also queues animations,
 * effects, moves and camera shakes through SGTimer by the names of the functions to call, and
 * loads, shows or hides commander sprites with their soldier children. Most delays and durations
 * are multiplied by CSBattleObjectMgr.Instance.BattleAccParameter, so a skill's whole sequence
 * speeds up or slows down together. The virtual OnView* hooks each report a duration through an
 * out parameter. OnSkillUseAniComplete ends a skill through RequestNextAttack, which resets
 * sprites and reports completion to the server.
 */
using PlayerData = LanvoTra.PlayerData;
using System.Collections;
using UnityEngine;
using LanvoTra;
using MelbeTra;
using UnityEngine.UI;

public class BattleView : MonoBehaviour
{
    /// <summary>
    /// Pixel offset added to x targets on the right side of the field. For example, 660f + 95f
    /// gives 755f in BSMeleeMove1st_Type1, so changing it shifts all of those targets at once.
    /// </summary>
    protected static float XIndent = 95.0f;
    /// <summary>
    /// Added to the camera's pixel x target when a left-side commander acts: 760 + 30 = 790, which
    /// is then converted with GetXLength.
    /// </summary>
    public static float XTransformIndent = 30.0f;
    /// <summary>
    /// Passed to the camera managers as cameraZ. The left side uses it as is (-4.5) and the right
    /// side negates it (4.5).
    /// </summary>
    public static float CameraXMaxPos = -4.5f;
    protected static float YIndent = 22.0f;

    /// <summary>
    /// Shake amplitude passed as "y" to BSCameraShakeRsv. A GOOD hit uses 0.03 and a CRITICAL hit
    /// doubles it to 0.06.
    /// </summary>
    protected static float CameraShakePos = 0.03f;

    /// <summary>
    /// Shared y coordinate for every effect placed by BSEffect.
    /// </summary>
    protected static float EffectYPos = 40.0f;

    /// <summary>
    /// Object holding the audio source started by the last PlayEffectSoundMelee. It is deleted
    /// before a new one starts and when a melee attack begins, but the reference itself is not
    /// cleared here.
    /// </summary>
    GameObject lastMoveEffectSound = null;

    public CSEventController GEvent() { return CSEventController.Instance; }

    public GameObject MakeEffect(string eftName)
    {
        // Always registers the new instance with BattleViewForDesign.
        return MakeEffect(eftName, true);
    }

    /// <summary>
    /// Resolves a prefab path, instantiates it and optionally registers it with BattleViewForDesign
    /// under that path. Returns null when the prefab does not load, so callers must check the
    /// result.
    /// </summary>
    public GameObject MakeEffect(string eftName, bool IsAddManager)
    {
        GameObject prefab = null;

        // Paths under StartView/ or SmartStartView/ are taken as given and loaded through
        // NoLoadBundle. Every other name is prefixed with "Effect/" and converted for the platform
        // first.
        if(eftName.Contains("StartView/") || eftName.Contains("SmartStartView/"))
        {
            prefab = ResourceMgr.Instance.NoLoadBundle(eftName, typeof(GameObject)) as GameObject;
        }
        else
        {
            eftName = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + eftName);
            prefab = ResourceMgr.Instance.Load(eftName, typeof(GameObject)) as GameObject;
        }

        if(prefab != null)
        {
            GameObject go = Instantiate(prefab) as GameObject;
            // The instance is named after the resolved path, which is the same key passed to
            // AddEffect.
            go.name = eftName;

            if(IsAddManager)
                BattleViewForDesign.Instance.AddEffect(eftName, go);

            // Lets the sound controller adjust any audio carried by the new effect.
            CSSoundController.Instance.UpdateSoundVolume(go);

            return go;
        }

        if(CSUtils.IsDebug())
        {
            Debug.Log("Load Failed " + eftName);
        }
        return null;
    }

    /// <summary>
    /// Builds the skill effect for one side of an attack. Type "damage" reads the hit column of the
    /// Skill_Active row for SkillID, and any other Type reads the launch column. The prefab is then
    /// resolved like MakeEffect, adjusted for the attacker's side, registered and returned, or null
    /// on failure.
    /// </summary>
    public GameObject BSMakeEffect(long SkillID, long AttackerID, string Type)
    {        
        string eftName = string.Empty;
        bool bSpecial = false;        

        if(Type == "damage")
        {
            eftName = CSVDataParser.Instance.GetCSVData("Skill_Active", CSVDataParser.Instance.GetSkill_EffectPath("ASK_EFT_HIT"), SkillID);
        }
        else
        {
            eftName = CSVDataParser.Instance.GetCSVData("Skill_Active", CSVDataParser.Instance.GetSkill_EffectPath("ASK_EFT_LAUNCH"), SkillID);
        }

        // Attackers not on the left get the mirrored asset: "X" becomes "X_R". Names containing
        // MoveDust_01 keep their plain name, while bSpecial is still set for them.
        if(!CSBattleObjectMgr.Instance.m_Battledata.IsLeftCommander(AttackerID))
        {
            bSpecial = true;
            if(eftName.Contains("MoveDust_01") == false)
                eftName += "_R";
        }

        eftName = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + eftName);

        GameObject prefab = ResourceMgr.Instance.Load(eftName, typeof(GameObject)) as GameObject;

        if(prefab != null)
        {
            GameObject go = Instantiate(prefab) as GameObject;

            if (go != null)
            {
                // Gathers every legacy ParticleRenderer in the instance's hierarchy. The loop
                // below edits them per child object.
                Component[] pr = go.GetComponentsInChildren(typeof(ParticleRenderer));

                foreach (Component rnd in pr)
                {
                    ParticleRenderer re = rnd.GetComponentInChildren(typeof(ParticleRenderer)) as ParticleRenderer;

                    if (re != null)
                    {
                        // Renderers whose object name contains "Blood" have every colour key's RGB
                        // set to zero, keeping each alpha value. The array is then written back
                        // through the colorAnimation property.
                        if (rnd.name.Contains("Blood"))
                        {
                            ParticleAnimator pa = rnd.GetComponentInChildren(typeof(ParticleAnimator)) as ParticleAnimator;

                            if (pa != null)
                            {
                                Color[] colors = pa.colorAnimation;

                                for (int i = 0; i < colors.Length; i++)
                                {
                                    colors[i].r = 0.0f;
                                    colors[i].g = 0.0f;
                                    colors[i].b = 0.0f;
                                }
                                pa.colorAnimation = colors;
                            }
                        }

                        // For right-side attackers, the renderer named TextureSource is mirrored
                        // horizontally: offset x of 1 with scale x of -1 maps each u to 1 - u.
                        if (bSpecial && re.name == "TextureSource")
                        {
                            re.material.mainTextureOffset = new Vector2(1, 0);
                            re.material.mainTextureScale = new Vector2(-1, 1);
                        }
                    }
                }

                // On the CHINA server type, colour animation is switched off on every animator
                // found. This applies only when the platform-converted path equals the Butcher_Hit
                // path exactly.
                if (GlobalConfig.Instance.GetServerType() == ServerType.CHINA)
                {
                    if (eftName == "Battle/Attack/Butcher/Butcher_Hit")
                    {
                        foreach (Component rnd in pr)
                        {
                            ParticleAnimator pa = rnd.GetComponentInChildren
                                (typeof(ParticleAnimator)) as ParticleAnimator;

                            if (pa != null)
                                pa.doesAnimateColor = false;
                        }
                    }
                }

                // BSEffect later schedules deletion through DeleteEffectInBattle using this name.
                go.name = eftName;

                BattleViewForDesign.Instance.AddEffect(eftName, go);

                CSSoundController.Instance.UpdateSoundVolume(go);

                return go;
            }
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("이펙트 생성 실패  " + SkillID + "  " + eftName);
            }
        }

        return null;
    }

    // 이펙트를 만들고 PlayTime 값에 따라 자동삭제 한다. Switch 로 위치세팅 한다.
    public void BSEffect(SkillUSE_TMSG lmsg, float PlayTime, string Type, long Switch)
    {   
        // All three ids come from the skill message. Only Type and Switch come from the caller.
        long AttackerID = lmsg.GetIntPar("AttackerID");
        long SkillID = lmsg.GetIntPar("SkillID");
        long TargetID = lmsg.GetIntPar("TargetID");

        GameObject eft_go;

        // Only "damage" selects the hit effect. Every other Type value is treated as "cast".
        if (Type == "damage")
        {
            eft_go = BSMakeEffect(SkillID, AttackerID, "damage");
        }
        else
        {
            eft_go = BSMakeEffect(SkillID, AttackerID, "cast");
        }

        // Returns before scheduling, because no effect name exists to delete.
        if(eft_go == null)
        {            
            if (CSUtils.IsDebug())
            {
                Debug.Log("이팩트 만들기 실패" + SkillID.ToString() + " " + AttackerID.ToString());
            }
            return;
        }

        // A self-targeted skill ignores the requested Switch. It is placed at slot 1 for a left
        // commander and slot 4 for a right one.
        if(AttackerID == TargetID)
        {
            if(IsLeftCommander(AttackerID))
                Switch = 1;
            else
                Switch = 4;
        }

        // Slot 1 is a fixed world x of -1. Slots 2, 3, 4, 11 and 12 are pixel x values 114, 721,
        // 849, 330 and 470, converted by GetXLength. All slots share y EffectYPos and z 4.
        if (Switch == 1){ eft_go.transform.position = new Vector3(-1f, EffectYPos, 4f); }
        else if (Switch == 2) { eft_go.transform.position = new Vector3(MainScreenController.GetXLength(114f), EffectYPos, 4f); }
        else if(Switch == 3){ eft_go.transform.position = new Vector3(MainScreenController.GetXLength(721f), EffectYPos, 4f); }
        else if(Switch == 4){ eft_go.transform.position = new Vector3(MainScreenController.GetXLength(849f), EffectYPos, 4f); }
        
        else if(Switch == 11){ eft_go.transform.position = new Vector3(MainScreenController.GetXLength(330f), EffectYPos, 4f); }
        else if (Switch == 12) { eft_go.transform.position = new Vector3(MainScreenController.GetXLength(470f), EffectYPos, 4f); }

        else
        {
            // Any other Switch value is logged and falls back to pixel x 864 + 95 = 959.
            if (CSUtils.IsDebug())
            {
                Debug.Log("이펙트 위치 스위치는 1 ~ 4 여야 하는데!... " + Switch);
            }
            eft_go.transform.position = new Vector3(MainScreenController.GetXLength(864 + XIndent), EffectYPos, 4f);
        }
        
        // Schedules removal after PlayTime seconds, looked up by the effect's path-based name.
        // PlayTime is used exactly as passed.
        SGTimer.ReserveFunctions(PlayTime, "DeleteEffectInBattle", CSPlayer.Hash(
              "EffectName", eft_go.name));
    }

    
    public void PlayAnimation(long cmd_id, string aniName)
    {
        // Index 0 of the key is always the commander sprite, so this never targets a soldier
        // child.
        CSCharacterObjectInfoManager.Instance.PlayAnimation(GetKeyName(0, cmd_id), aniName);
    }



#region Action

    public void CommanderOnlyMoveTo(long cmd_id, Hashtable args)
    {
        // Moves the commander with the arguments unchanged, without the screen scaling that
        // CommanderMoveTo applies. Logs and returns when no sprite exists under the key.
        string new_key_name = GetKeyName(0, cmd_id);

        GameObject commanderSprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(new_key_name);
        
        if(commanderSprite == null)
        {   
            if (CSUtils.IsDebug())
            {
                Debug.Log(" 장수 이동 시켰는데 스프라이트가 없잖아~!~~" + cmd_id.ToString());
            }
            return;
        }
        iTween.MoveTo(commanderSprite, args);
    }

    /// <summary>
    /// Same as CommanderOnlyMoveTo except that "x" is scaled by CurScaleFactorX before moving. For
    /// example, pixel 755 with a factor of 1.5 becomes 1132.5.
    /// </summary>
    public void CommanderMoveTo(long cmd_id, Hashtable args)
    {
        GameObject commanderSprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmd_id));

        if (commanderSprite == null)
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log(" 장수 이동 시켰는데 스프라이트가 없잖아~!~~" + cmd_id.ToString());
            }
            return;
        }

        // Writes back into the caller's Hashtable, so passing the same table twice scales x twice.
        // "x" must be a boxed float; an int or double value makes this unboxing cast throw.
        args["x"] = (float)args["x"] * MainScreenController.CurScaleFactorX;
        iTween.MoveTo(commanderSprite, args);
    }

    /// <summary>
    /// No null check and no scaling here. The sprite must exist and x must already be in final
    /// units.
    /// </summary>
    public void CommanderMoveToOneLine(long cmd_id, Hashtable args)
    {
        GameObject commanderSprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmd_id));
        iTween.MoveTo(commanderSprite, args);
    }

    public void CommanderRotateTo(long cmd_id, Hashtable args)
    {
        // No null check, unlike the two move helpers above.
        GameObject commanderSprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmd_id));
        iTween.RotateTo(commanderSprite, args);
    }



#endregion

    /// <summary>
    /// Removes the last melee movement sound if one was recorded. The field keeps pointing at the
    /// removed object.
    /// </summary>
    public void DeleteLastMoveEffectSound()
    {
        if(lastMoveEffectSound != null)
        {
            CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound, 0f);
        }
    }

    /// <summary>
    /// Starts the sound for a commander's melee advance, chosen by the commander's FIN_TMOS value.
    /// For example, 61 falls in 60..62 and plays EFT_Attack_Womans, while unlisted values fall back
    /// to EFT_Attack_Mans. If the commander is not found, the previous sound is still removed and
    /// none is started.
    /// </summary>
    void PlayEffectSoundMelee(long cmd_id)
    {
        string eftName;

        if (lastMoveEffectSound != null)
        {
            CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound, 0f);
        }

        long cmdMos = 0;
        PlayerData.Commander cmd = CSPlayer.Instance.GetCommander(cmd_id);
        if (cmd != null)
        {
            cmdMos = cmd.GetVarValue((long)PlayerData.VariableType.FIN_TMOS);

            if (cmdMos == 32)
            {
                eftName = "CompulsorySound/BattleSound/EFT_Attack_Tiger";
            }
            else if (cmdMos == 35 || cmdMos == 36)
            {
                eftName = "CompulsorySound/BattleSound/EFT_Footstep_Normal_02";
            }
            else if ((60 <= cmdMos && cmdMos <= 62))
            {
                eftName = "CompulsorySound/BattleSound/EFT_Attack_Womans";
            }
            else if (cmdMos == 15 || cmdMos == 16)
            {
                eftName = "CompulsorySound/BattleSound/EFT_Footstep_Horse_03";
            }
            else if (cmdMos == 45 || cmdMos == 46)
            {
                eftName = "CompulsorySound/BattleSound/EFT_Footstep_Wagon_01";
            }
            else if (cmdMos == 51)
            {
                eftName = "CompulsorySound/BattleSound/EFT_Attack_Panda";
            }
            else if (cmdMos == 101)
            {
                eftName = "CompulsorySound/BattleSound/EFT_Attack_Pigs";
            }
            else
            {
                eftName = "CompulsorySound/BattleSound/EFT_Attack_Mans";
            }
            // The field is updated only when an AudioSource was created. Otherwise it keeps the
            // reference removed just above.
            AudioSource aud = CSSoundController.Instance.AddAudioSource(null, eftName, true);
            if(aud != null)
            {
                lastMoveEffectSound = aud.gameObject;
            }            
        }
    }

    /// <summary>
    /// 1차 : 우측으로 이동 후 이동모션
    /// </summary>
    public void BSMeleeMove1st_Type1(long Key, out float FinMoveTime)
    {
        // FinMoveTime is the unscaled sum 1.5 + 0.3 = 1.8, while the tween below uses both times
        // multiplied by BattleAccParameter.
        float moveTime = 1.5f;
        float delayTime = 0.3f;

        FinMoveTime = moveTime + delayTime;

        float cameraX, spriteX, cameraZ;

        // A left attacker runs right to pixel 755 with the camera heading to 790. A right attacker
        // runs to 90 with the camera at 75. The camera's z parameter flips sign with the side.
        if(IsLeftCommander(Key))
        {
            spriteX = 660f + XIndent;
            cameraX = 760f + XTransformIndent;
            cameraZ = CameraXMaxPos;
        }
        else
        {
            spriteX = 90f;
            cameraX = 75f;
            cameraZ = -CameraXMaxPos;
            
        }

        // The sprite target stays in pixel units here, because CommanderMoveTo applies
        // CurScaleFactorX itself.
        CommanderMoveTo(Key, iTween.Hash("x", spriteX, "time", moveTime * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeInQuad",
            "delay", delayTime * CSBattleObjectMgr.Instance.BattleAccParameter));
        PlayAnimation(Key, "Move_01");

        // Only the camera x is converted from pixels. The camera's y of -18 and z of -10 are
        // fixed.
        cameraX = MainScreenController.GetXLength(cameraX);

        Vector3 cameraDestination = new Vector3(cameraX, -18.0f, -10f);
        // The camera receives the unscaled moveTime and delayTime, unlike the sprite tween.
        CSCameraManager.Instance.Move_BSMeleeMove1st_Type1(cameraDestination, cameraZ, moveTime, delayTime);

        // The previous movement sound is removed inside this call before the new one starts.
        PlayEffectSoundMelee(Key);
    }


    public void BSMeleeMove2nd_Type1(long Key, out float FinMoveTime)
    {
        // Second melee step, totalling 0.6 unscaled. A left attacker inches from 755 to 775, and a
        // right attacker is sent to 90 again.
        float moveTime = 0.3f;
        float delayTime = 0.3f;      

        FinMoveTime = moveTime + delayTime;

        float spriteX;

        if (IsLeftCommander(Key))
        {
            spriteX = 680f + XIndent;
        }
        else
        {
            spriteX = 90f;
        }

        CommanderMoveTo(Key, iTween.Hash("x", spriteX, "time", moveTime * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "linear",
                                         "delay", delayTime * CSBattleObjectMgr.Instance.BattleAccParameter));
        PlayAnimation(Key, "Move_01");

        PlayEffectSoundMelee(Key);
    }

    public void BSRangeMove1st_Type1(long AttackerID, long TargetID, long SkillID, out float FinMoveTime)
    {
        // ASK_PROJECTILE chooses the animation pair. Only NO_PROJECTILE uses the RangeAtk pair;
        // every other value uses the TacticAtk pair.
        long ask_projectile = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_PROJECTILE", SkillID);

        float moveTime = 1.5f;
        float delayTime = 0.3f;

        FinMoveTime = moveTime + delayTime;

        long position = 0;

        string castAni, actAni;
        Vector3 cameraDestination;
        float cameraZ = 0;
        
        // Slot 1 or 4 places the cast effect on the attacker's own side.
        if (IsLeftCommander(AttackerID))
        {
            position = 1;
            
            cameraDestination = new Vector3(MainScreenController.GetXLength(760.0f + XTransformIndent)
                , -18.0f, -10f);
            cameraZ = CameraXMaxPos;
        }
        else
        {
            position = 4;
            cameraDestination = new Vector3(MainScreenController.GetXLength(70.0f), -18.0f, -10f);
            cameraZ = -CameraXMaxPos;
        }

        if (ask_projectile == EnumASK_PROJECTILE.NO_PROJECTILE)
        {
            castAni = "RangeAtkCast_01";
            actAni = "RangeAtkAct_01";
        }
        else
        {
            castAni = "TacticAtkCast_01";
            actAni = "TacticAtkAct_01";
        }
        
        // The cast animation starts at once; 0 stays 0 whatever the speed factor.
        SGTimer.ReserveFunctions(0.0f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", 
            CSPlayer.Hash("Ani", castAni, "ID", AttackerID));

        // At (0.3 + 0.25) scaled, the cast effect appears for (1.5 - 0.25) scaled, so it ends as
        // the move window closes.
        SGTimer.ReserveFunctions((delayTime + 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "BSEffectRsv", 
            CSPlayer.Hash("SkillID", SkillID, "AttackerID", AttackerID, "TargetID", TargetID, "time", (moveTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "type", "cast", "position", position));

        // The act animation starts together with the cast effect.
        SGTimer.ReserveFunctions((delayTime + 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", 
            CSPlayer.Hash("Ani", actAni, "ID", AttackerID));



        // The camera is given the 1.8-second window before the extra delay is added.
        CSCameraManager.Instance.Move_BSRangeMove1st_Type1(cameraDestination, cameraZ, FinMoveTime);

        // 캐스트모션이 0.25 지연되므로, 그만큼 이동시킴.
        FinMoveTime = FinMoveTime + 0.25f;
    }

    public void BSRangeMove2nd_Type1(long AttackerID, long TargetID, long SkillID, out float FinMoveTime)
    {
        float moveTime = 0f;
        float delayTime = 0.6f;

        // Reports (0 + 0.6) multiplied by BattleAccParameter. This method returns an already
        // scaled value, unlike the first-step methods.
        FinMoveTime = (moveTime + delayTime) * CSBattleObjectMgr.Instance.BattleAccParameter;
        
    }

    public void BSSuportMove1st_Type1(long AttackerID, long TargetID, long SkillID, out float FinMoveTime)
    {
        // Support cast: the cast animation and cast effect start at once, and the effect lasts
        // (1.75 - 0.1) scaled. The act animation follows at that same 1.65 mark, and FinMoveTime
        // is 1.75 unscaled.
        long position = 0;
        float moveTime = 1.75f;
        float delayTime = 0f;

        FinMoveTime = moveTime + delayTime;

        if (IsLeftCommander(AttackerID))
        {
            position = 1;            
        }
        else
        {
            position = 4;            
        }

        SGTimer.ReserveFunctions(0.0f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", 
            CSPlayer.Hash("Ani", "TacticAtkCast_01", "ID", AttackerID));

        SGTimer.ReserveFunctions(0.0f * CSBattleObjectMgr.Instance.BattleAccParameter, "BSEffectRsv", 
            CSPlayer.Hash("SkillID", SkillID, "AttackerID", AttackerID, "TargetID", TargetID, "time", (moveTime - 0.1f)
            * CSBattleObjectMgr.Instance.BattleAccParameter, "type", "cast", "position", position));

        SGTimer.ReserveFunctions((moveTime - 0.1f) * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", 
            CSPlayer.Hash("Ani", "TacticAtkAct_01", "ID", AttackerID));        
    }

    public void BSSuportMove2nd_Type1(long AttackerID, out float FinMoveTime)
    {
        float moveTime = 0f;
        float delayTime = 0.5f;

        // Reports 0.5 unscaled and plays the act animation at (0.5 - 0.25) scaled.
        FinMoveTime = moveTime + delayTime;

        SGTimer.ReserveFunctions((delayTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", 
            CSPlayer.Hash("Ani", "TacticAtkAct_01", "ID", AttackerID));
    }


    public void BSMeleeAtk_Type1(long AttackerID, float PlayTime)
    {
        // The attack begins by silencing the advance sound left by PlayEffectSoundMelee.
        CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound, 0f);

        float spriteX;
        float returnX;
        // The return to the rest position starts 0.25 before PlayTime ends. For example, PlayTime
        // 1.0 gives a delay of 0.75, which BSMeleeAtk_Return scales.
        float HitTime = PlayTime - 0.25f;

        // A left attacker lunges to 805 and then to 810. A right attacker lunges to 40 and then to
        // 35.
        if (IsLeftCommander(AttackerID))
        {
            spriteX = 710f + XIndent;
            returnX = spriteX + 5;
        }
        else
        {
            spriteX = 40f;
            returnX = spriteX - 5;
        }

        CommanderMoveTo(AttackerID, iTween.Hash("x", spriteX, "time", 0.25f * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype",
                                                "easeOutQuad"));
        PlayAnimation(AttackerID, "MeleeAtkCast_01");

        // The reserved move uses the key TargetID to carry the attacker's id, because
        // CommanderMoveToRsv names the moved commander that way.
        SGTimer.ReserveFunctions(0.25f * CSBattleObjectMgr.Instance.BattleAccParameter, "CommanderMoveToRsv", CSPlayer.Hash("TargetID", AttackerID, "x", returnX, "time", 0.2f * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype",
                                                              "easeOutQuad"));
        SGTimer.ReserveFunctions(0.25f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", CSPlayer.Hash("Ani", "MeleeAtkAct_01", "ID", AttackerID));

        BSMeleeAtk_Return(AttackerID, HitTime);
    }

    public void BSMeleeAtk_Type2(long AttackerID, long TargetID, float PlayTime)
    {
        CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound, 0f);

        float spriteX;
        float HitTime = PlayTime - 0.25f;
        // Knockback grows with the target's missing force. With a ratio of 31, a left attacker
        // drives to 95 + 765 + 62 = 922.
        long etcDamageRatio = BSEtcDamageRatio(TargetID);

        if (IsLeftCommander(AttackerID))
        {
            spriteX = 765f + XIndent + etcDamageRatio * 2;
        }
        else
        {
            spriteX = 40 - etcDamageRatio * 2;
        }

        // A single slower lunge of 1.25 scaled with the splash animation. The return is then
        // handed to BSMeleeAtk_Return at PlayTime - 0.25.
        CommanderMoveTo(AttackerID, iTween.Hash("x", spriteX, "time", 1.25f * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));
        PlayAnimation(AttackerID, "SplashAtkInst_01");

        BSMeleeAtk_Return(AttackerID, HitTime - 0.0f);
    }

    public void BSMeleeAtk_Type3(long AttackerID, long TargetID, float PlayTime)
    {
        CSSoundController.Instance.DeleteAudioSource(lastMoveEffectSound, 0f);

        float moveX;
        float returnX;

        // Runs past the target, off to 1145 or -250. At (PlayTime - 0.1) scaled it snaps instantly
        // (time 0) back to 695 or 200, without using BSMeleeAtk_Return.
        if (IsLeftCommander(AttackerID))
        {
            moveX = 1050f + XIndent;
            returnX = 600f + XIndent;
        }
        else
        {
            moveX = -250f;
            returnX = 200f;
        }

        CommanderMoveTo(AttackerID, iTween.Hash("x", moveX, "time", 1.25f * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));
        PlayAnimation(AttackerID, "SplashAtkInst_01");

        SGTimer.ReserveFunctions((PlayTime - 0.1f) * CSBattleObjectMgr.Instance.BattleAccParameter, "CommanderMoveToRsv", CSPlayer.Hash("TargetID", AttackerID, "x", returnX, "time", 0f * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "linear"));
    }


    public void BSMeleeAtk_Return(long AttackerID, float ReturnDelay)
    {
        // After ReturnDelay, moves the attacker back over 0.25 scaled to pixel 595 (left) or 300
        // (right) and plays Move_01.
        float resetX;
        int rotate_default = 180;
        int rotate_camera = 0;

        if (IsLeftCommander(AttackerID))
        {
            resetX = 500f + XIndent;
        }
        else
        {
            resetX = 300f;
        }

        resetX = MainScreenController.GetXLength(resetX);

        CommanderMoveTo(AttackerID, iTween.Hash("x", resetX, "time", 0.25f * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype",
                                                "linear", "delay", ReturnDelay * CSBattleObjectMgr.Instance.BattleAccParameter));
        SGTimer.ReserveFunctions(ReturnDelay,
            "PlayAnimation", CSPlayer.Hash("Ani", "Move_01", "ID", AttackerID));

        // Two instant turns: first to y 180 at ReturnDelay, then back to 0 0.2 later (both
        // scaled). The sprite faces the other way only during that short walk-back.
        CommanderRotateTo(AttackerID, iTween.Hash("y", rotate_default, "delay", ReturnDelay * CSBattleObjectMgr.Instance.BattleAccParameter, "time", 0.0f * CSBattleObjectMgr.Instance.BattleAccParameter));
        CommanderRotateTo(AttackerID, iTween.Hash("y", rotate_camera, "delay", (ReturnDelay + 0.2f) * CSBattleObjectMgr.Instance.BattleAccParameter, "time", 0.0f * CSBattleObjectMgr.Instance.BattleAccParameter));
    }
    

    public void BSAvoid(long TargetID, float MoveTime)
    {
        // After 0.2 scaled, the target slides to pixel 0 (left side) or 895 (right side) over
        // MoveTime scaled while playing Avoid_01.
        float moveX;

        if (IsLeftCommander(TargetID))
        {
            moveX = 0f;
        }
        else
        {
            moveX = 800f + XIndent;
        }

        moveX = MainScreenController.GetXLength(moveX);

        SGTimer.ReserveFunctions(0.2f * CSBattleObjectMgr.Instance.BattleAccParameter, "CommanderMoveToRsv", CSPlayer.Hash("TargetID", TargetID, "x", moveX, "time", MoveTime * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));
        SGTimer.ReserveFunctions(0.2f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", CSPlayer.Hash("Ani", "Avoid_01", "ID", TargetID));
    }

    

    public void BSMeleeHit_Type1(long AttackerID, long TargetID, long SkillID, float PlayTime)
    {
        float movePosition;
        long position;
        // Knockback distance is one pixel per ratio point. For example, a ratio of 11 pushes a
        // left target to 20 - 11 = 9 and a right target to 825 + 11 = 836.
        long etcDamageRatio = BSEtcDamageRatio(TargetID);
        long curGuardState = CSBattleObjectMgr.Instance.CurGuardState;

        if (IsLeftCommander(TargetID))
        {
            movePosition = 20f - etcDamageRatio;
            position = 1;
        }
        else
        {
            movePosition = 730f + XIndent + etcDamageRatio;
            position = 4;
        }

        // The hit effect is placed at the target's own slot (1 or 4) after 0.25 scaled and lasts
        // 1.0 scaled.
        SGTimer.ReserveFunctions(0.25f * CSBattleObjectMgr.Instance.BattleAccParameter, "BSEffectRsv", CSPlayer.Hash("SkillID", SkillID, "AttackerID", AttackerID, "TargetID", TargetID, "time", 1.0f * CSBattleObjectMgr.Instance.BattleAccParameter, "type", "damage", "position", position));
        SGTimer.ReserveFunctions(0.3f * CSBattleObjectMgr.Instance.BattleAccParameter, "CommanderMoveToRsv", CSPlayer.Hash("TargetID", TargetID, "x", movePosition, "time", 0.5f * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));

        // CurGuardState values 3, 4 and 5 play Guard_01; every other value plays Damage_01. Either
        // starts at 0.2 scaled.
        if (curGuardState == 3 || curGuardState == 4 || curGuardState == 5)
        {
            SGTimer.ReserveFunctions(0.2f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", CSPlayer.Hash("Ani", "Guard_01", "ID", TargetID));
        }
        else
        {
            SGTimer.ReserveFunctions(0.2f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", CSPlayer.Hash("Ani", "Damage_01", "ID", TargetID));
        }

        // Only GOOD and CRITICAL shake the camera, CRITICAL with twice the amplitude. Other
        // success types get no shake.
        if (CSBattleObjectMgr.Instance.CurSkillSuccessType == EnumSuccessType.GOOD)
            SGTimer.ReserveFunctions(0.3f * CSBattleObjectMgr.Instance.BattleAccParameter,
            "BSCameraShakeRsv", CSPlayer.Hash("y", CameraShakePos, "time", (PlayTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));

        else if (CSBattleObjectMgr.Instance.CurSkillSuccessType == EnumSuccessType.CRITICAL)
            SGTimer.ReserveFunctions(0.3f * CSBattleObjectMgr.Instance.BattleAccParameter,
            "BSCameraShakeRsv", CSPlayer.Hash("y", CameraShakePos * 2.0f, "time", (PlayTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));
    }

    public void BSMeleeHit_Type2(long AttackerID, long TargetID, long SkillID, float PlayTime)
    {
        float movePosition;
        long position;
        long etcDamageRatio = BSEtcDamageRatio(TargetID);
        long curGuardState = CSBattleObjectMgr.Instance.CurGuardState;

        if (IsLeftCommander(TargetID))
        {
            // Same sequence as Type1, but with knockback doubled (ratio 11 gives 20 - 22 = -2) and
            // every step scheduled earlier.
            movePosition = 20f - etcDamageRatio * 2;            
            position = 1;
        }
        else
        {
            movePosition = 730f + XIndent + etcDamageRatio * 2;
            position = 4;
        }

        SGTimer.ReserveFunctions(0.1f * CSBattleObjectMgr.Instance.BattleAccParameter , "BSEffectRsv", 
            CSPlayer.Hash("SkillID", SkillID, "AttackerID", AttackerID, "TargetID", TargetID, 
            "time", 1.15f * CSBattleObjectMgr.Instance.BattleAccParameter, "type", "damage", "position", position));

        SGTimer.ReserveFunctions(0.15f * CSBattleObjectMgr.Instance.BattleAccParameter, "CommanderMoveToRsv", 
            CSPlayer.Hash("TargetID", TargetID, "x", movePosition, "time", 0.75f * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "linear"));

        if (curGuardState == 3 || curGuardState == 4 || curGuardState == 5)
        {
            SGTimer.ReserveFunctions(0.05f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", 
                CSPlayer.Hash("Ani", "Guard_01", "ID", TargetID));
        }
        else
        {
            SGTimer.ReserveFunctions(0.05f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation",
                CSPlayer.Hash("Ani", "Damage_01", "ID", TargetID));
        }

        if (CSBattleObjectMgr.Instance.CurSkillSuccessType == EnumSuccessType.GOOD)
            SGTimer.ReserveFunctions(0.15f * CSBattleObjectMgr.Instance.BattleAccParameter,
                "BSCameraShakeRsv", CSPlayer.Hash("y", CameraShakePos, "time", (PlayTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));

        else if (CSBattleObjectMgr.Instance.CurSkillSuccessType == EnumSuccessType.CRITICAL)
            SGTimer.ReserveFunctions(0.15f * CSBattleObjectMgr.Instance.BattleAccParameter,
                "BSCameraShakeRsv", CSPlayer.Hash("y", CameraShakePos * 2.0f, "time", (PlayTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));
    }

    public void BSRangeHit_Type1(long AttackerID, long TargetID, long SkillID, out float FinPlayTime)
    {
        // FinPlayTime is 1.5 unscaled. The hit effect and the target reaction start immediately,
        // the shake at 0.25 scaled, and Stand_01 at 1.25 scaled.
        float moveTime = 1.5f;
        float delayTime = 0.0f;
        long position;
        long curGuardState = CSBattleObjectMgr.Instance.CurGuardState;

        FinPlayTime = moveTime + delayTime;

        if (IsLeftCommander(TargetID))
        {
            position = 1;
        }
        else
        {
            position = 4;
        }

        if (CSBattleObjectMgr.Instance.CurSkillSuccessType == EnumSuccessType.GOOD)
            SGTimer.ReserveFunctions((delayTime + 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter,
           "BSCameraShakeRsv", CSPlayer.Hash("y", CameraShakePos, "time", (moveTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));

        else if (CSBattleObjectMgr.Instance.CurSkillSuccessType == EnumSuccessType.CRITICAL)
            SGTimer.ReserveFunctions((delayTime + 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter,
           "BSCameraShakeRsv", CSPlayer.Hash("y", CameraShakePos * 2.0f, "time", (moveTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "easetype", "easeOutQuad"));

        // The damage effect lasts (1.5 - 0.25) scaled, ending when Stand_01 is played.
        SGTimer.ReserveFunctions(delayTime * CSBattleObjectMgr.Instance.BattleAccParameter, "BSEffectRsv", 
            CSPlayer.Hash("SkillID", SkillID, "AttackerID", AttackerID, "TargetID", TargetID, "time", 
            (moveTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "type", "damage", "position", position));

        if (curGuardState == 3 || curGuardState == 4 || curGuardState == 5)
        {
            SGTimer.ReserveFunctions(delayTime * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", 
                CSPlayer.Hash("Ani", "Guard_01", "ID", TargetID));
        }
        else
        {
            SGTimer.ReserveFunctions(delayTime * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation",
                CSPlayer.Hash("Ani", "Damage_01", "ID", TargetID));
        }
        SGTimer.ReserveFunctions((FinPlayTime - 0.25f) * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation",
            CSPlayer.Hash("Ani", "Stand_01", "ID", TargetID));
    }

    public void BSSelfHit_Type1(long AttackerID, long TargetID, long SkillID, float PlayTime)
    {
        long position;

        // The damage effect is placed on the attacker's own slot, since the attacker is also the
        // recipient.
        if (IsLeftCommander(AttackerID))
        {
            position = 1;
        }
        else
        {
            position = 4;
        }

        // Cast animation first; the effect and the act animation follow together at 0.5 scaled,
        // and the pose returns to Stand_01 at 1.25 scaled.
        SGTimer.ReserveFunctions(0.0f * CSBattleObjectMgr.Instance.BattleAccParameter, "PlayAnimation", 
            CSPlayer.Hash("Ani", "TacticAtkCast_01", "ID", AttackerID));

        SGTimer.ReserveFunctions(0.5f * CSBattleObjectMgr.Instance.BattleAccParameter, "BSEffectRsv", 
            CSPlayer.Hash("SkillID", SkillID, "AttackerID", AttackerID, "TargetID", TargetID, "time", 1.0f * CSBattleObjectMgr.Instance.BattleAccParameter, 
            "type", "damage", "position", position));

        SGTimer.ReserveFunctions(0.5f * CSBattleObjectMgr.Instance.BattleAccParameter,
            "PlayAnimation", CSPlayer.Hash("Ani", "TacticAtkAct_01", "ID", AttackerID));

        SGTimer.ReserveFunctions(1.25f * CSBattleObjectMgr.Instance.BattleAccParameter,
            "PlayAnimation", CSPlayer.Hash("Ani", "Stand_01", "ID", AttackerID));
    }

    public void BSSelfHit_Type2(long AttackerID, long TargetID, long SkillID, float PlayTime)
    {
        long position;

        if (IsLeftCommander(AttackerID))
        {
            position = 1;
        }
        else
        {
            position = 4;
        }

        // Same timeline as BSSelfHit_Type1, but plays Guard_01 instead of the act animation at
        // 0.5.
        SGTimer.ReserveFunctions(0.0f * CSBattleObjectMgr.Instance.BattleAccParameter,
            "PlayAnimation", CSPlayer.Hash("Ani", "TacticAtkCast_01", "ID", AttackerID));

        SGTimer.ReserveFunctions(0.5f * CSBattleObjectMgr.Instance.BattleAccParameter,
            "BSEffectRsv", CSPlayer.Hash("SkillID", SkillID, "AttackerID", AttackerID, "TargetID", TargetID,
            "time", 1.0f * CSBattleObjectMgr.Instance.BattleAccParameter, "type", "damage", "position", position));

        SGTimer.ReserveFunctions(0.5f * CSBattleObjectMgr.Instance.BattleAccParameter,
            "PlayAnimation", CSPlayer.Hash("Ani", "Guard_01", "ID", AttackerID));

        SGTimer.ReserveFunctions(1.25f * CSBattleObjectMgr.Instance.BattleAccParameter,
            "PlayAnimation", CSPlayer.Hash("Ani", "Stand_01", "ID", AttackerID));
    }


    public void BSSuportHit_Type1(long AttackerID, long TargetID, long SkillID, float PlayTime)
    {
        long position;

        // Slots 2 and 3 sit nearer the centre than slots 1 and 4: pixel 114 for a left target and
        // 721 for a right one.
        if (IsLeftCommander(TargetID))
        {
            position = 2;
        }
        else
        {
            position = 3;
        }

        SGTimer.ReserveFunctions(0.0f, "BSEffectRsv", CSPlayer.Hash("SkillID", SkillID, "AttackerID", AttackerID, "TargetID", TargetID, "time", 1.0f * CSBattleObjectMgr.Instance.BattleAccParameter, "type", "damage", "position", position));
    }


    public void BSRetreat(long TargetID, float PlayTime)
    {
        float moveX;
        int lastRotate;

        // After 0.25 scaled, the commander turns instantly to face away (180 for left, 0 for
        // right). It then runs off screen to pixel -200 or 1095 over 0.75 scaled.
        if (IsLeftCommander(TargetID))
        {
            lastRotate = 180;
            moveX = -200f;
        }
        else
        {
            lastRotate = 0;
            moveX = 1000f + XIndent;
        }

        moveX = MainScreenController.GetXLength(moveX);

        CommanderMoveTo(TargetID, iTween.Hash("x", moveX, "time", 0.75f * CSBattleObjectMgr.Instance.BattleAccParameter,
                                              "easetype", "easeInQuad", "delay", 0.25f * CSBattleObjectMgr.Instance.BattleAccParameter));

        CommanderRotateTo(TargetID, iTween.Hash("y", lastRotate, "time", 0.0f * CSBattleObjectMgr.Instance.BattleAccParameter, "delay", 0.25f * CSBattleObjectMgr.Instance.BattleAccParameter));

         SGTimer.ReserveFunctions(0.25f * CSBattleObjectMgr.Instance.BattleAccParameter,
                                              "PlayAnimation", CSPlayer.Hash("Ani", "Move_01", "ID", TargetID));
    }


    public long BSEtcDamageRatio(long Key)
    {
        long ratio;
        // Both values come from player info 0 for the given commander key.
        long Max_Force = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(Key, EnumPlayerInfo.MAX_FORCE);
        long Cur_Force = CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(Key, EnumPlayerInfo.CUR_FORCE);
        ratio = Max_Force - Cur_Force;

        // Full or overfull force gives 0, meaning no extra displacement.
        if (ratio <= 0)
            return 0;

        // Integer arithmetic: missing force is scaled to 0..60, then 1 is added. For example, max
        // 1000 and current 400 give 600 * 60 / 1000 + 1 = 37, and a current force of 0 gives 61.
        long etcDamageRatio = (ratio * 60 / Max_Force) + 1;
        return etcDamageRatio;
    }


    public void BSCameraShake(Hashtable args)
    {
        // Receives the hash built by the hit methods: amplitude "y", "time" and "easetype".
        CSCameraManager.Instance.Move_Shake(args);
    }

    public bool IsLeftCommander(long cmd_id)
    {
        // The side test used by every method here to mirror positions, slots and camera direction.
        return CSBattleObjectMgr.Instance.m_Battledata.IsLeftCommander(cmd_id);
    }

    public GameObject MakeEffectLaunch(long SkillID)
    {
        string eftName = string.Empty;

        // Skill id 2 never loads an effect. Instead it flips GlobalConfig.IsFromAssetBundle and
        // returns null, so each such call toggles the flag again.
        if(SkillID == 2)
        {
            GlobalConfig.Instance.IsFromAssetBundle = !GlobalConfig.Instance.IsFromAssetBundle;
            return null;
        }

        eftName = CSVDataParser.Instance.GetCSVData("Skill_Active", CSVDataParser.Instance.GetSkill_EffectPath("ASK_EFT_LAUNCH"), SkillID);

        // Writes the current IsFromAssetBundle value to the chat log before loading.
        CSChatManager.Instance.ChatLog("IsFromAssetBundle:" + GlobalConfig.Instance.IsFromAssetBundle.ToString());

        // The launch effect is resolved like BSMakeEffect, but without the right-side suffix or
        // particle edits.
        eftName = UIPathInfo.Instance.GetConvertPathByPlatfrom("Effect/" + eftName);

        GameObject prefab = ResourceMgr.Instance.Load(eftName, typeof(GameObject)) as GameObject;

        if (prefab != null)
        {
            GameObject go = Instantiate(prefab) as GameObject;

            if (go != null)
            {
                go.name = eftName;

                BattleViewForDesign.Instance.AddEffect(eftName, go);

                CSSoundController.Instance.UpdateSoundVolume(go);

                return go;
            }
        }
        else
        {
            if (CSUtils.IsDebug())
            {
                Debug.Log("이펙트 생성 실패  " + SkillID + "  " + eftName);
            }
        }

        return null;
    }




    /// <summary>
    /// 군주 스프라이트 처리부분.
    /// </summary>
    #region 군주 스프라이트 처리부분.
    /// <summary>
    /// 새로운 이름 형식으로 ex> cmd_00_1
    /// </summary>
    protected string GetKeyName(long index, long cmd_id)
    {
        // Index 0 is the commander sprite, and indices 1 through MOSBattleObjectCount - 1 are its
        // soldier children. Every sprite lookup in this class goes through this key.
        return SpritePositionInfoMgr.Instance.GetKeyName(index, cmd_id);
    }


    public SpritePositionInfoMgr.SpritePositionInfo GetSpritePositionInfo(long index, CSBattleObjectMgr.PositionType positionType)
    {
        // Position data is looked up per sprite index and side, so soldiers each get their own
        // offset.
        return SpritePositionInfoMgr.Instance.GetSpritePositionInfo(index, positionType);
    }
    
    public void LoadBattleSrpiteAll(long cmd_ID, bool isLeft)
    {
        // Uses the Default enter type, so the sprites end up hidden after loading.
        if (isLeft)
        {
            LoadBattleSrpite(cmd_ID, CSBattleObjectMgr.PositionType.Left, CSBattleObjectMgr.EnterBattleObjectType.Default);
        }
        else
        {
            LoadBattleSrpite(cmd_ID, CSBattleObjectMgr.PositionType.Right, CSBattleObjectMgr.EnterBattleObjectType.Default);
        }
    }

    /// <summary>
    /// 전투씬 스프라이트만을 생성한다.
    /// </summary>
    public void LoadBattleSrpite(long cmd_id, CSBattleObjectMgr.PositionType positionType,
        CSBattleObjectMgr.EnterBattleObjectType enterType)
    {   
        // A negative id is only logged in debug builds; loading still continues with it.
        if(cmd_id < 0 && CSUtils.IsDebug())
        {
            Debug.Log("LoadBattleSrpite " + cmd_id.ToString() + " " + positionType.ToString());
        }

        SpritePositionInfoMgr.SpritePositionInfo posInfo = GetSpritePositionInfo(0, positionType);

        // The CSV sprite name is passed to the local map controller, which decides the final name
        // from side and id.
        string sprName = CSVDataParser.Instance.GetCSVData("Commander", "CMD_SPR", cmd_id);
        sprName = CSLocalMapViewController.Instance.CmdSpriteName(sprName, positionType, cmd_id);

        string new_key_name = GetKeyName(0, cmd_id);

        // An existing sprite under the key is reused. Only a new one is created and registered as
        // a battle commander sprite, so repeated loads do not duplicate it.
        GameObject new_sprite_object = CSCharacterObjectInfoManager.Instance.FindSpriteObject(new_key_name);
        if (new_sprite_object == null)
        {   
            new_sprite_object = CSCharacterObjectInfoManager.Instance.AddSpriteObject(
                sprName, new_key_name, posInfo, false, MainScreenController.CurScaleFactorX);
            CSCharacterObjectInfoManager.Instance.AddBattleCmdSprite(new_key_name);
        }

        if (new_sprite_object == null)
            return;

        CSObjectSprite objectSprite = new_sprite_object.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
        if (objectSprite == null)
            return;
        // Init runs on every load, reused or new. The dead-effect key depends only on the side.
        objectSprite.Init(cmd_id, new_key_name, positionType, CSBattleObjectMgr.Instance.GetDirection(positionType));
        if (positionType == CSBattleObjectMgr.PositionType.Left)
            objectSprite.DeadEffectKeyName = "cmd_Left_00";
        else
            objectSprite.DeadEffectKeyName = "cmd_Right_00";

        // 군주소속 병사스프라이트 
        if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.LIGOR)
        {
            long cur_tmos = GetPlayerData(cmd_id, (long)PlayerData.VariableType.CUR_TMOS);
            long fin_tmos = GetPlayerData(cmd_id, (long)PlayerData.VariableType.FIN_TMOS);

            string sold_sprName = CSVDataParser.Instance.GetCSVData("Mos", "MOS_SPR", fin_tmos);

            objectSprite.ChildSoldiers = 0;

            PackedSprite commanderSprite = new_sprite_object.GetComponent(typeof(PackedSprite)) as PackedSprite;
            // Zero scales must be rejected here because parentScale divides by them. In that case
            // the commander is hidden (for Default) and no soldiers are built.
            if (commanderSprite == null || commanderSprite.DefaultScaleX == 0 || MainScreenController.CurScaleFactorX == 0)
            {
                if (enterType == CSBattleObjectMgr.EnterBattleObjectType.Default)
                    new_sprite_object.SetActive(false);
                return;
            }

            // The inverse of the commander's effective x scale. Multiplying a reparented soldier
            // by it cancels the parent's scaling; for example, DefaultScaleX 2 with factor 1.5
            // gives 1/3.
            float parentScale = 1.0f / ((commanderSprite.DefaultScaleX * MainScreenController.CurScaleFactorX));
            bool bAddColider = false;

            // Starts at 1 because index 0 is the commander itself.
            for (int i = 1;i <= SpritePositionInfoMgr.MOSBattleObjectCount - 1;i ++)
            {
                if (IsMakingSoldiers(cur_tmos, i, fin_tmos) == false)
                    continue;
                
                string new_sold_key_name = GetKeyName(i, cmd_id);

                posInfo = GetSpritePositionInfo(i, positionType);
                Vector3 mosSpritePosition = posInfo.MosSpritePostion * MainScreenController.CurScaleFactorX;

                // A soldier already under the commander is kept as is and only counted. Creation
                // happens only when it is missing.
                Transform sold_sprObj = new_sprite_object.transform.Find(new_sold_key_name);
                if (sold_sprObj == null)
                {
                    GameObject mosObj = CSManagedSpriteMgr.Instance.MakeSpriteUsingMG(sold_sprName,
                        CSManagedSpriteMgr.SpriteMGType.SpriteMG_BattleMos, new_sold_key_name,
                        bAddColider, posInfo, MainScreenController.CurScaleFactorX);
                    
                    if(mosObj == null)
                    {
                        continue;
                    }
                    
                    PackedSprite mosSprite = mosObj.GetComponent(typeof(PackedSprite)) as PackedSprite;
                        
                    if (mosSprite != null)
                    {
                        // The draw layer comes from the scaled position's z, truncated to int.
                        mosSprite.SetDrawLayer((int)mosSpritePosition.z);
                        mosSprite.Anchor = SpriteRoot.ANCHOR_METHOD.BOTTOM_CENTER;

                        // The soldier's world scale combines its own default scales with the
                        // current screen factors on each axis.
                        mosObj.transform.localScale = new Vector3(
                            mosSprite.DefaultScaleX * mosObj.transform.localScale.x * MainScreenController.CurScaleFactorX,
                            mosSprite.DefaultScaleY * mosObj.transform.localScale.y * MainScreenController.CurScaleFactorY,
                            1.0f);

                        // The soldier's collider, if any, is switched off.
                        Collider c = mosObj.GetComponent<Collider>();
                        if (c != null)
                        {
                            c.enabled = false;
                            c.isTrigger = false;
                        }
                    }

                    CSObjectSprite sold_objSprite = mosObj.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                    if (sold_objSprite == null)
                        continue;
                    sold_objSprite.Init(cmd_id, GetKeyName(i, cmd_id), positionType, CSBattleObjectMgr.Instance.GetDirection(positionType));
                    // Parenting must come before the parentScale step, which then compensates for
                    // the commander's scale.
                    mosObj.transform.parent = new_sprite_object.transform;
                    mosObj.transform.localScale = mosObj.transform.localScale * parentScale;
                    mosObj.transform.rotation = Quaternion.identity;

                    // The key is zero-padded to two digits; for example, i = 3 on the left gives
                    // mos_Left_03.
                    if (positionType == CSBattleObjectMgr.PositionType.Left)
                        sold_objSprite.DeadEffectKeyName = "mos_Left_" + string.Format("{0:00}", i);
                    else
                        sold_objSprite.DeadEffectKeyName = "mos_Right_" + string.Format("{0:00}", i);

                    if (enterType == CSBattleObjectMgr.EnterBattleObjectType.Default)
                        mosObj.SetActive(false);
                }
                
                // Counts each soldier index reached, whether created now or found already. Indices
                // skipped by IsMakingSoldiers, failed creations and missing CSObjectSprite
                // components are not counted.
                objectSprite.ChildSoldiers++;
            }
        }

        // Only the Default enter type hides the commander. Other types leave it active.
        if (enterType == CSBattleObjectMgr.EnterBattleObjectType.Default)
            new_sprite_object.SetActive(false);
    }

    bool IsMakingSoldiers(long cur_force, long myindex, long fin_cur_tmos)
    {
        // FIN_TMOS values 45 and 46 keep only odd indices (1, 3, 5 …). Every other value keeps all
        // indices.
        if(fin_cur_tmos == 45 || fin_cur_tmos == 46)
        {
            if (myindex % 2 == 1)
                return true;

            return false;
        }

        return true;
    }

    /// <summary>
    /// .장수 및 전술컷 인터페이스 전투씬 진입시 불러옴.
    /// </summary>
    public void OnViewSpriteEnter(long cmd_id,
        CSBattleObjectMgr.PositionType positionType, CSBattleObjectMgr.EnterBattleObjectType enterType)
    {   
        // Expects LoadBattleSrpite to have created the sprite; otherwise it returns without doing
        // anything.
        if(cmd_id < 0 && CSUtils.IsDebug())
        {
            Debug.Log("OnViewSpriteEnter " + cmd_id.ToString() + " " + positionType.ToString());
        }

        string new_key_name = GetKeyName(0, cmd_id);

        GameObject commanderSprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(new_key_name);
        
        if (commanderSprite == null)
        {   
            return;
        }

        // Clears any leftover rotation, for example the facing turn from BSRetreat or
        // BSMeleeAtk_Return.
        commanderSprite.transform.rotation = Quaternion.identity;

        SpritePositionInfoMgr.SpritePositionInfo posInfo = GetSpritePositionInfo(0, positionType);

        commanderSprite.SetActive(true);
        // Activates the commander and moves it to its index-0 slot for the current screen scale.
        CSCharacterObjectInfoManager.Instance.UpdateInBattleCmdPosition(commanderSprite, posInfo, MainScreenController.CurScaleFactorX);

        // Activates every child, so soldiers hidden at load time become visible too.
        for (int i = 0; i < commanderSprite.transform.childCount; ++i)
        {
            Transform sold_spr = commanderSprite.transform.GetChild(i);

            sold_spr.gameObject.SetActive(true);
        }
        PlayAnimation(cmd_id, "Stand_01");

        CSObjectSprite battleInfo = commanderSprite.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;

        SGDirection sgDirection = CSBattleObjectMgr.Instance.GetDirection(positionType);
        battleInfo.Init(cmd_id, new_key_name, positionType, sgDirection);
        // The facing used for SetDirect comes from IsLeftTeamPosition. It is kept separate from
        // sgDirection, which is used for Init and the info UI.
        SGDirection direct = (CSBattleObjectMgr.Instance.IsLeftTeamPosition(positionType))
            ? SGDirection.LEFT : SGDirection.RIGHT;

        battleInfo.SetDirect(direct);

        GUIManager.Instance.OpenUI_SpriteInfo(sgDirection, cmd_id);

        // 군주소속 병사스프라이트 
        if (CSPlayer.Instance.GetCurSpecialState() == SPECIALSTATE.LIGOR)
        {
            long cur_tmos = GetPlayerData(cmd_id, (long)PlayerData.VariableType.CUR_TMOS);
            long fin_tmos = GetPlayerData(cmd_id, (long)PlayerData.VariableType.FIN_TMOS);


            battleInfo.ChildSoldiers = 0;
            // Re-places existing soldiers. The world position from the position table is converted
            // into the commander's local space with InverseTransformPoint.
            for (int i = 1; i <= SpritePositionInfoMgr.MOSBattleObjectCount - 1; i++)
            {
                if (IsMakingSoldiers(cur_tmos, i, fin_tmos) == false)
                    continue;

                string new_sold_key_name = GetKeyName(i, cmd_id);

                posInfo = GetSpritePositionInfo(i, positionType);
                Vector3 mosSpritePosition = posInfo.MosSpritePostion * MainScreenController.CurScaleFactorX;

                Transform sold_sprObj = commanderSprite.transform.Find(new_sold_key_name);
                if (sold_sprObj != null)
                {
                    GameObject mosObj = sold_sprObj.gameObject;
                    CSObjectSprite soldierInfo = mosObj.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
                    soldierInfo.Init(cmd_id, new_sold_key_name, positionType, 
                        CSBattleObjectMgr.Instance.GetDirection(positionType));

                    mosObj.transform.localPosition = 
                        commanderSprite.transform.InverseTransformPoint(mosSpritePosition);

                    soldierInfo.SetDirect(direct);
                }   
                
                // Counted even when no soldier object exists under that key.
                battleInfo.ChildSoldiers++;
            }
        }

        // posInfo here is the last value assigned: the index-0 entry, or the last soldier entry
        // visited by the loop above. The sprite starts at the side's start x (or start y for
        // UpDown), keeping the other axes. It then eases back to its placed position with
        // easeOutExpo over BattleObjectEnterTime scaled.
        if(enterType == CSBattleObjectMgr.EnterBattleObjectType.Side)
        {
            Vector3 mosSpritePosition = CSCameraManager.Instance.GetWorldPosFromPixelPos(
                SpritePositionInfoMgr.Instance.GetStartXPos(positionType, 0), 
                (int)posInfo.MosSpritePostion.y, (int)posInfo.MosSpritePostion.z);
            Vector3 target = commanderSprite.transform.position;

            commanderSprite.transform.position = new Vector3(mosSpritePosition.x, commanderSprite.transform.position.y,
                commanderSprite.transform.position.z);
            LeanTween.move(commanderSprite, target, CSBattleObjectMgr.BattleObjectEnterTime * CSBattleObjectMgr.Instance.BattleAccParameter).setEase(LeanTweenType.easeOutExpo);
        }
        else if (enterType == CSBattleObjectMgr.EnterBattleObjectType.UpDown)
        {
            Vector3 mosSpritePosition = CSCameraManager.Instance.GetWorldPosFromPixelPos(
                (int)posInfo.MosSpritePostion.x,
                SpritePositionInfoMgr.Instance.GetStartYPos(positionType), (int)posInfo.MosSpritePostion.z);
            Vector3 target = commanderSprite.transform.position;

            commanderSprite.transform.position = new Vector3(commanderSprite.transform.position.x, 
                mosSpritePosition.y,
                commanderSprite.transform.position.z);
            LeanTween.move(commanderSprite, target, CSBattleObjectMgr.BattleObjectEnterTime * CSBattleObjectMgr.Instance.BattleAccParameter).setEase(LeanTweenType.easeOutExpo);
        }
        else
        {   
            // Any other enter type, including Default, hides the commander again after the set-up
            // above.
            commanderSprite.SetActive(false);
        }
    }
    
    /// <summary>
    /// 해당 키값의 장수 + 병사스프라이트 를 지운다.
    /// </summary>
    public void OnDeleteSpriteObject(long cmd_id)
    {   
        // The commander is only deactivated, not destroyed, so LoadBattleSrpite can reuse it by
        // key.
        GameObject commanderSprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(GetKeyName(0, cmd_id));
        
        if(commanderSprite != null)
        {
            CSObjectSprite battleInfo = commanderSprite.GetComponent(typeof(CSObjectSprite)) as CSObjectSprite;
            
            // 상대팀 사기ui 게이지 갱신
            if (CSBattleObjectMgr.Instance.PlayerAttackTurn)
            {
                if (CSBattleObjectMgr.Instance.RightCommanderID == cmd_id)
                {
                    GUIManager.Instance.DeleteUI_SpriteInfo(battleInfo.Direction, cmd_id);
                }
                else
                {
                    GUIManager.Instance.UpdateContents(UIPathInfo.Instance.GetGUIPath("GUI/CompulsoryGUI/BattleUI/WIN_TBattlePortrait_Enemy"), SMGUIType.BS_PortraitEnemy, CSBattleObjectMgr.Instance.RightCommanderID);
                }
            }
            else
            {
                GUIManager.Instance.DeleteUI_SpriteInfo(battleInfo.Direction, cmd_id);
            }
            
            commanderSprite.SetActive(false);
        }
    }
    #endregion

    #region 애니메이션 관련 외부 인터페이스.

    /// <summary>
    /// 스킬 사용에 따른 체력 & 의지 %갱신.
    /// </summary>
    /// <param name="IsAttacker">공격자여부</param>
    protected void UpdateValueOnSkillUseResult(long cmd_id, long SkillID, bool IsAttacker)
    {
        // Acts only when the commander sprite exists; otherwise it logs in debug builds.
        string new_key_name = GetKeyName(0, cmd_id);
        GameObject commanderSprite = CSCharacterObjectInfoManager.Instance.FindSpriteObject(new_key_name);
        if(commanderSprite != null)
        {
            // The ASPE update coroutine runs on the manager, so its lifetime is tied to the
            // manager rather than this view.
            CSBattleObjectMgr.Instance.StartCoroutine(CSBattleObjectMgr.Instance.StartUpdateASPE());
            float updateTime = 1.25f * CSBattleObjectMgr.Instance.BattleAccParameter;

            //현재 체력상황 갱신
            CSBattleObjectMgr.Instance.UpdateHP(cmd_id, updateTime);
            // Skills whose effect columns mark a defence buff keep the current guard value. Every
            // other skill resets it to 0.
            if (IsDefenceSkill(SkillID) == false)
            {   
                CSBattleObjectMgr.Instance.UpdateCurGrdVal(cmd_id, 0.0f);
            }
            
        }
        else
        {
            if(CSUtils.IsDebug())
            {
                Debug.Log("스프라이트 못찾았음. " + cmd_id.ToString() + " " + new_key_name);
            }            
        }
    }

    private bool IsDefenceSkill(long SkillID)
    {
        // Either of the two effect columns is enough to count the skill as defensive.
        long ask_cae = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_CAE", SkillID);
        long ask_cae_2 = CSVDataParser.Instance.GetCSVIntData("Skill_Active", "ASK_CAE_2", SkillID);
        if (IsDefenceBuf(ask_cae) || IsDefenceBuf(ask_cae_2))
            return true;
        return false;

    }

    private bool IsDefenceBuf(long ask_cae)
    {
        // Three inclusive ranges are accepted: 5841–5849, 5851–5859 and 5861–5869. For example,
        // 5855 is accepted, while the boundaries 5850 and 5860 are not.
        if(ask_cae >= 5841 && ask_cae <= 5849)
        {
            return true;
        }

        if (ask_cae >= 5851 && ask_cae <= 5859)
        {
            return true;
        }

        if (ask_cae >= 5861 && ask_cae <= 5869)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// TBattleOnViewForDesign.OnViewAttacked
    /// 피격자 : OnViewAttackedLetterEffect , UpdateValueOnSkillUseResult 호출
    /// </summary>
    public virtual void OnViewAttacked(SkillUSE_TMSG lmsg, out float time)
    {
        // The target-side result is updated first, then the floating feedback is shown. The
        // reported duration is 3 seconds scaled.
        UpdateValueOnSkillUseResult(lmsg.GetIntPar("TargetID"), lmsg.GetIntPar("SkillID"), false);

        OnViewAttackedLetterEffect(lmsg);

        time = 3f * CSBattleObjectMgr.Instance.BattleAccParameter;
    }

    public void OnViewAttackedLetterEffect(SkillUSE_TMSG lmsg)
    {
        // Picks one kind of feedback from SuccessType: dodge, defence boxes, or a critical marker
        // followed by a number.
        long eft_amount = lmsg.GetIntPar("Amount");
        // 회피 성공 처리한다.
        if (lmsg.GetIntPar("SuccessType") == (long)EnumSuccessType.AVOIED)
        {
            CSBattleObjectMgr.Instance.ShowDodgeEffect(lmsg.GetIntPar("TargetID"));
        }
        else if(lmsg.GetIntPar("SuccessType") == (long)EnumSuccessType.DEFENCE)
        {   
            // At least one box is shown even for zero or negative amounts. Boxes are spaced 0.3
            // apart starting at 0.1, unscaled; for example, an amount of 3 gives 0.1, 0.4 and 0.7.
            if (eft_amount < 1)
                eft_amount = 1;
            for(int i = 0;i < eft_amount;i ++)
            {
                SGTimer.ReserveFunctions((float)(i * 0.3f + 0.1f), "ShowDefenceBoxEffect", CSPlayer.Hash(
                        "TargetID", lmsg.GetIntPar("TargetID"), "Amount", eft_amount));
            }
                
        }
        else
        {
            // 치명타 처리한다.
            if (lmsg.GetIntPar("SuccessType") == (long)EnumSuccessType.CRITICAL)
            {
                CSBattleObjectMgr.Instance.ShowCriticalEffect(lmsg.GetIntPar("TargetID"));
            }

            // A zero amount shows no number, though a critical marker may already have been shown.
            if (eft_amount == 0)   // 효과값이 없는 경우는 이팩트를 출력하지 않음
                return;

            bool bEftMinus = false;

            // A negative amount is drawn as a minus value without the force cap. A positive one is
            // capped at the target's MAX_FORCE; for example, 1500 against a maximum of 1200 shows
            // 1200.
            if (eft_amount < 0)
            {
                bEftMinus = true;
            }
            else
            {
                long Max_Force = GetPlayerData(lmsg.GetIntPar("TargetID"), (long)PlayerData.VariableType.MAX_FORCE);
                if (Max_Force < System.Math.Abs(eft_amount))
                {
                    if (CSUtils.IsDebug())
                    {
                        Debug.Log("Max_Force < Amount");
                    }
                    eft_amount = Max_Force;
                }
            }

            // The amount is narrowed to int before taking its absolute value, so only its
            // magnitude is passed along with the sign flag.
            CSBattleObjectMgr.Instance.ShowArithmeticEffect(
                lmsg.GetIntPar("TargetID"), Mathf.Abs((int)eft_amount), bEftMinus);
        }
    }

    public long GetPlayerData(long key, long VarName)
    {
        // Always reads from player info 0, the same source used by BSEtcDamageRatio.
        return CSPlayer.Instance.GetPlayerInfo(0).GetPlayerData(key, VarName);
    }

    /// <summary>
    /// TBattleOnViewForDesign.OnViewUseSkillDirect
    /// </summary>
    public virtual void OnViewUseSkillDirect(SkillUSE_TMSG lmsg, out float time)
    {
        // Reports 3 seconds scaled and applies the attacker-side result update.
        time = 3f * CSBattleObjectMgr.Instance.BattleAccParameter;

        long SkillID = lmsg.GetIntPar("SkillID");
        long AttackerID = lmsg.GetIntPar("AttackerID");
        long TargetID = lmsg.GetIntPar("TargetID");
        long next = lmsg.GetIntPar("IsRequestNextSkill");

        UpdateValueOnSkillUseResult(AttackerID, SkillID, true);

        // 공격 스킬 뱃지 갱신
        if (next != 0)
        {
            SkillID = 0;
        }
        CSBattleObjectMgr.Instance.UpdateBattleIconUI(AttackerID, SkillID);
        if (AttackerID != TargetID)
        {
            CSBattleObjectMgr.Instance.UpdateBattleIconUI(TargetID, 0);
        }
    }

    /// <summary>
    /// TBattleOnViewForDesign.OnViewUseSkill
    /// </summary>
    public virtual void OnViewUseSkill(SkillUSE_TMSG lmsg, out float time)
    {   
        // The same handling and duration as OnViewUseSkillDirect.
        OnViewUseSkillDirect(lmsg, out time);        
    }

    public virtual void OnViewReUseSkill(SkillUSE_TMSG lmsg, out float time)
    {
        // Reports 2 seconds scaled and changes nothing else.
        time = 2.0f * CSBattleObjectMgr.Instance.BattleAccParameter;
    }


    /// <summary>
    /// 첫번째 캐스트에 따른 액션 (카메라 이동,공격자위치이동,공격자액션등.)
    /// </summary>
    public virtual void OnViewStartMoveFirst(SkillUSE_TMSG lmsg, out float time)
    {
        // No first-cast staging here; the duration is 0.
        time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
    }

    /// <summary>
    /// 두번째 캐스트에 따른 액션 (카메라 이동,공격자위치이동,공격자액션등.)
    /// </summary>
    public virtual void OnViewStartMoveSecond(SkillUSE_TMSG lmsg, out float time)
    {
        if (CSUtils.IsDebug())
        {
            Debug.Log("OnViewStartMoveSecond");
        }
        time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;
    }

    /// <summary>
    /// TBattleOnViewForDesign.OnSkillUseAniComplete
    /// 공격자, 피격자 스킬연출 완료
    /// </summary>
    public virtual void OnSkillUseAniComplete(SkillUSE_TMSG lmsg, out float time)
    {
        // Finishes immediately with a duration of 0 and hands off to RequestNextAttack.
        time = 0f * CSBattleObjectMgr.Instance.BattleAccParameter;

        RequestNextAttack(lmsg);
    }

    /// <summary>
    /// 애니메이션 출력 완료 후 서버에 연출완료 message 날려줌.
    /// </summary>
    public void RequestNextAttack(SkillUSE_TMSG lmsg)
    {
        // 스킬연출완료 전송
        long AttackerID = lmsg.GetIntPar("AttackerID");
        // The message's turn number is compared with the manager's current turn before the target
        // sprite is reset.
        long CurbattleTurn = lmsg.GetIntPar("CURBATTLETURN");
        long SkillID = lmsg.GetIntPar("SkillID");
        long IsSecondSkill = lmsg.GetIntPar("IsSecondSkill");

        // 스킬공격자 스프라이트 세움 - 어흑 루즈
        if (lmsg.GetIntPar("IsRequestNextSkill") != 0)
        {
            // When the next skill is requested, both the attacker and the commander recorded under
            // MyTeamCmdIDByMouserOver are reset.
            CSBattleObjectMgr.Instance.ResetSprite(AttackerID);
            CSBattleObjectMgr.Instance.ResetSprite(CSBattleObjectMgr.Instance.MyTeamCmdIDByMouserOver);
        }

        // 스킬 서버의 결과가 오지 않았으면(일반적인 경우에는 자기턴에 자기가 사용한 스킬에 대한 처리는 먼저 진행 된다.)
        if (CurbattleTurn == CSBattleObjectMgr.Instance.CurbattleTurn)
        {
            long TargetID = lmsg.GetIntPar("TargetID");
            if (AttackerID != TargetID)
            {
                // 스킬피격자 스프라이트 세움  - 어흑 루즈
                CSBattleObjectMgr.Instance.ResetSprite(lmsg.GetIntPar("TargetID"));
            }
        }

        // 스킬사용 PC, 두번째 스킬 사용
        if (CSBattleObjectMgr.Instance.IsPVP())
        {
            // 공격자의 ID가 PC 캐릭터라면
            if (CSBattleObjectMgr.Instance.m_Battledata.IsMyCMD(AttackerID))
            {
                CSBattleObjectMgr.Instance.SendAniCompleteToServer(SkillID, IsSecondSkill);
            }
        }
        else
        {
            CSBattleObjectMgr.Instance.SendAniCompleteToServer(SkillID, IsSecondSkill);
        }

        ///// 문구 끄기 /////
        CSBattleObjectMgr.Instance.DeleteSkillNameUI(lmsg.GetIntPar("AttackerID"), 0);
    }

    

    /// <summary>
    /// 장수 이동, 회전, 카메라 위치 설정.
    /// </summary>
    public virtual void ProcessBattleCameraOnNewTurn(bool IsLeft, long cmd_id)
    {
    }

    #endregion
}
