using Xunit;

public class SmokeTests : GameTest
{
    [Fact]
    public void LoginShowsWelcome()
    {
        StartServer();
        string shown = Play("StartMenu", "click Login", "type Name pedro", "type Password pedro123", "click Login", "wait 0.1", "show");
        Assert.Contains("Bienvenido, pedro", shown);
    }
}
