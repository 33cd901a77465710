using System.Collections.Generic;
using UnityEngine;
using Xunit;

// CSObserverProcess: a changed player value picks its screen refresh by the value's number.
[Collection("game")]
public class ObserverTests
{
    // The table is built at start-up (as the title scene does, and again on a later run) without a key
    // clash, and a country change arriving under the number the player data holds it (21069) reaches
    // the country handler, which reports the move; an unchanged country reports nothing.
    [Fact]
    public void CountryChangeArrivingReachesItsHandler()
    {
        CSObserverProcess.Instance.Init_CSObserverProcess();
        CSObserverProcess.Instance.Init_CSObserverProcess();
        var logs = new List<string>();
        Application.LogCallback cb = (c, s, t) => logs.Add(c);
        Application.logMessageReceived += cb;
        try
        {
            CSObserverProcess.Instance.ProcessRespons(InfoEnum.USER_PC_COUNTRY, 3L, 2L);
            CSObserverProcess.Instance.ProcessRespons(InfoEnum.USER_PC_COUNTRY, 4L, 4L);
        }
        finally { Application.logMessageReceived -= cb; }
        Assert.Contains(logs, l => l.StartsWith("[COUNTRY] 2 -> 3"));
        Assert.DoesNotContain(logs, l => l.Contains("[COUNTRY] 4"));
    }
}
