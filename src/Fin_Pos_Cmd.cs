// A formation's slot counts: its 9 main slots (Nation.GetCountCMDOnFormation), then the support slots up to
// the 15 slot vars (CSVDataParser's ENCST_FIN_POS_CMD_1..15).
public enum Fin_Pos_Cmd
{
    FIN_PC_Commander_MAXSLOT = 9,
    FIN_PC_Commander_Support_MAXSLOT = 6,
}
