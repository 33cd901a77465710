/*
 * Holds an owner AID, a sub-index and a remaining time as private fields.
 */
using LanvoTra;
using LanvoTra.PlayerData;

public class ClientSharePriAsset
{
    long OwnerAID;
    long SubIndex;
    long LeftTime;
}
