/*
 * Drives Game.Play with typed lines against a freshly loaded SampleScene and checks the returned
 * status and the clip names written to the captured console output. xUnit builds a new instance
 * per test, so each test starts from a new layout.
 */
using Xunit;

public class JobTests
{
    readonly System.IO.StringWriter output = new();

    public JobTests()
    {
        System.Console.SetOut(output);
        Game.Load("SampleScene");
    }

    /// <summary>
    /// Runs the lines in order and returns only the last status.
    /// </summary>
    static string Play(params string[] lines) => System.Array.ConvertAll(lines, Game.Play)[^1];

    /// <summary>
    /// Counts occurrences of a clip name in everything written so far: output Ground0 and Ground1
    /// split on Ground into three parts, giving 2.
    /// </summary>
    int Count(string sound) => output.ToString().Split(sound).Length - 1;

    [Fact]
    public void MenuButtonsLoadCinematicThenLevel()
    {
        Game.Load("Menu");
        Assert.Equal("Cinematic", Play("click"));
        Assert.StartsWith("SampleScene", Play("click"));
    }

    [Fact]
    public void ClimbingMovesFreelyWithGroundSteps()
    {
        // Holding w for 30 frames must carry the player from y 4 to 7, still inside the wall
        // trigger.
        Assert.Contains("(0.00, 7.00) Kinematic", Play("w 30"));
        Assert.Equal(2, Count("Ground"));
    }

    [Fact]
    public void WallEdgeStopsAtTheTop()
    {
        Assert.Contains("(0.50, 7.50) Kinematic", Play("w 60", "w d 5"));
        Assert.Contains("(0.50, 6.50)", Play("s 10"));
    }

    [Fact]
    public void WalkingOffTheWallFallsOntoTheRoof()
    {
        Assert.Contains("(6.00, 2.50) Dynamic facing 0 Moving True", Play("d 60"));
        Assert.Contains("facing 180", Play("a 5"));
        Assert.Contains("Moving False", Play("1"));
    }

    [Fact]
    public void JumpLastsUntilLanding()
    {
        Assert.Matches(@"3.50\).*Moving False Jump True", Play("d 60", "d space 10"));
        Assert.Matches(@"2.50\).*Moving True Jump False", Play("d 40"));
    }

    [Fact]
    public void RoofStepsPlayTejadoWhenNotJumping()
    {
        Play("d 110", "w space 40");
        Assert.Equal(3, Count("Tejado"));
        Assert.NotEqual(0, Count("PLATAFORM"));
    }

    [Fact]
    public void DroppingThroughTheCable()
    {
        Assert.Contains("cableSolid True", Play("d 150", "space 10", "s 2"));
        Assert.Contains("cableSolid False", Play("50", "s 41"));
        Assert.Matches(@"-4.50\).*cableSolid True", Play("20"));
    }

    [Fact]
    public void ElevatorDoorTakesThePlayerUp()
    {
        Assert.Contains("(15.00, -4.50)", Play("d 150", "s 61", "e 30"));
        Assert.Contains("prompt True", Play("d 20"));
        Assert.Contains("(17.00", Play("e 1"));
        Assert.Matches(@"\(8.00, 2.50\).*False FadeIn True", Play("30"));
    }

    [Fact]
    public void ZiplineOpensAfterThreeInstruments()
    {
        // After two instruments the wall is still up; a third one drops it and the alert shows.
        Assert.EndsWith("wall True alert False", Play("d 150", "s 61", "instrument", "instrument", "d 100"));
        Assert.EndsWith("wall False alert True", Play("instrument", "a 10", "d 10"));
        Assert.EndsWith("alert False", Play("a 10"));
    }
}
