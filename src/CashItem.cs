/// <summary>One 8-byte cash shop record: item OID and flag (flags of 1000 and up are contribute items).</summary>
public struct CashItem
{
    public int itemOID;
    public int flag;
}

/// <summary>Coupon result codes: each of success and fail spans three codes from its base, then error.</summary>
public enum CouponResultLabelType
{
    CRL_SUCCESS = 0,
    CRL_FAIL = 3,
    CRL_ERROR = 6,
}
