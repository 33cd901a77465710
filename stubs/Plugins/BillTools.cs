// Stand-in for the billing client library (DLClientLib.BillTools). There is no billing service here,
// so no purchase ticket is ever made: the call fails and the purchase stays unpaid.
using System;

namespace DLClientLib
{
    public static class BillTools
    {
        public static string GenPurchaseUrl(ulong accountSN, int productAmount, int regionID, int domainID, string ipAddress, string billTicket)
        {
            throw new NotSupportedException("No billing service: purchase ticket not made.");
        }
    }
}
