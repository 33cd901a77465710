// Plain values: the code shows no numbers.
public enum Fin_Pos_Cmd
{
    FIN_PC_Commander_MAXSLOT,
    FIN_PC_Commander_Support_MAXSLOT,
}
