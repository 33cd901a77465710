// A relic's count: the key under which the relic keeps it (LanvoTra.PlayerData.HalidomData.COUNT, 1).
public static class HalidomVarType
{
    public const long I_COUNT = 1;
}
