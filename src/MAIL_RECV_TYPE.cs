// What a mail move request takes out of a mail (the type of SendRequestMoveAttatchedData). The
// code shows no numbers: plain values, shared with MoveAttatchedDataType since both go in the
// same packet field.
public enum MAIL_RECV_TYPE
{
    MAIL_TYPE_MONEY = 1, MAIL_TYPE_MONEY_CHECK = 2, MAIL_TYPE_COMMANDER = 3, MAIL_TYPE_ITEM = 4
}

public enum MoveAttatchedDataType
{
    MT_SILVER = MAIL_RECV_TYPE.MAIL_TYPE_MONEY, MT_SILVER_CHECK = MAIL_RECV_TYPE.MAIL_TYPE_MONEY_CHECK
}

// Tooltip slots of a mail's resources. The code shows no numbers: plain values.
public enum MailBox_RESOURCE_SLOT
{
    MailBox_SILVER_SLOT = 0, MailBox_SILVERCHECK_SLOT = 1
}
