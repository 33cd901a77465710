using Xunit;
public class Smoke { [Fact] public void Builds() { Assert.NotNull(LanvoTra.StringManager.Instance); } }
