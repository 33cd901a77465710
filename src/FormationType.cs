// Each member is the player data that holds its formation position (the code reads (int)type as that data).
public enum FormationType
{
    DEFAULT = (int)VarName.DR_Player_CurrentTacticsDefault,
    DEFENSE = (int)InfoEnum.USER_PC_DEFENSE_FIRSTPOS,
    OFFENSE = (int)InfoEnum.USER_PC_ATTACK_FIRSTPOS,
}
