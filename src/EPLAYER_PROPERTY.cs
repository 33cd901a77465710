// CASH_PAID: a free number of the player range (GetPlayerData reads it with CASH as the key value).
public enum EPLAYER_PROPERTY
{
    CASH,
    CASH_PAID = 21161,
}
