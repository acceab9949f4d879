/*
 * Plays the example end to end: each test hands Program.Main a scene number and a script of
 * commands on console input, catches all it prints, and checks that text or the objects left in
 * the static engine. Main returns when the script runs out but leaves the last scene loaded, so a
 * test can go on with Program.Command. Helpers wait for a live ray and strike named objects, and
 * the random generator is seeded with the scene number, so each run draws the same values.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test plays through the example; they run one at a time, as the engine is static.
public class GameTests
{
    private static StringWriter output;

    /// <summary>
    /// Input has one command per line, so Main's ReadLine returns null after the last and Main
    /// returns; the returned text is all it printed, the sound lines included.
    /// </summary>
    private static string Start(int scene, params string[] commands)
    {
        UnityEngine.Random.InitState(scene);
        Console.SetOut(output = new StringWriter());
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Program.Main(new[] { scene.ToString() });
        return output.ToString();
    }

    private static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // Waits for a live ray, then runs the commands.
    private static void Hit(params string[] commands)
    {
        while (!GameObject.FindGameObjectsWithTag("Rayo").Any(rayo => rayo.GetComponent<Collider>().enabled))
        {
            Engine.Run(0);
        }

        commands.ToList().ForEach(Program.Command);
    }

    /// <summary>
    /// Each of the three strikes waits 1.5 s and then for a live ray, so no two come closer than
    /// 1.5 s.
    /// </summary>
    private static void Kill(string name)
    {
        for (int hit = 0; hit < 3; hit++)
        {
            Program.Command("wait 1.5");
            Hit("ray " + name);
        }
    }

    [Fact]
    public void MenuLoadsEachGameWithItsSoundsAndExitEndsTheRun()
    {
        Assert.Matches("MusicMenu\n(.|\n)*UIButton\nSound plays: MusicInGame\nScene 1 ", Start(0, "vscpu"));
        Assert.Contains("Scene 2 ", Start(0, "versus"));
        Assert.DoesNotContain("Scene 2 ", Start(0, "exit", "versus"));
    }

    [Fact]
    public void CountdownSaysEachNumberOnceWithItsSoundThenThePlateTurns()
    {
        string text = Start(2, "wait 1.1", "wait 1", "wait 1", "wait 1", "wait 1.5");
        Assert.Matches("(?s)CounterNumber.*\"3\".*CounterNumber.*\"2\".*CounterNumber.*\"1\".*CounterGo.*\"Go!\"", text);
        // Splitting gives one piece more than there are matches: 5 means four counter sounds,
        // three numbers and Go.
        Assert.Equal(5, text.Split("plays: Counter").Length);
        Assert.InRange(Find<GiroPlato>("Plate").currentTurnSpeed / Find<GiroPlato>("Plate").turnspeed, 0.1f, 0.9f);
    }

    [Fact]
    public void RayFadesInStrikesAndGivesWayToTheNextDrawnBetweenTheCathodes()
    {
        string text = Start(2, "wait 5.5", "wait 3", "wait 13.2");
        // The lookahead rejects a middle point at (0.0, 0.5), so the drawn line must bend away
        // from the straight path between the cathodes.
        Assert.Matches("collider off line \\(-9.0, 0.5, 0.0\\)\\((?!-?0.0, 0.5)[^)]*\\)\\(9.0, 0.5, 0.0\\) of 11 points, alpha 0", text);
        Assert.Matches("Clone\\)[^\n]* speed (0.[5-9]|1.[0-4])\\d\n  Rayo [^\n]*collider on(.|\n)*plays: Electricity\nSound stops: LongElectricity", text);
        Find<RayoManager>("RayoManager").raysPrefabs[0] = null;
        Program.Command("wait 30");
        Assert.NotNull(GameObject.Find("Rayo"));
    }

    [Fact]
    public void PlayersStartByNumberAndRunAndJumpWithTheirOwnInput()
    {
        string text = Start(2, "hold HorizontalJ1 1", "wait 4", "press RightControl", "press Space");
        // Player 1 starts at x -6 facing between +x and -z, Player 2 mirrored at x 6; RightControl
        // makes Player 2 jump and Space Player 1.
        Assert.Contains("Player1 (-6.0, 0.0, -2.0) facing (0.7, 0.0, -0.7)", text);
        Assert.Contains("Player1 (9.0, 0.0, -2.0) facing (1.0, 0.0, 0.0) speed 1.00 IsRunning particles 8", text);
        Assert.Contains("Player2 (6.0, 0.0, -2.0) facing (-0.7, 0.0, -0.7) speed 1.00 Jump", text);
        Assert.True(Find<PlayerMovement>("Player1").isJumping);
    }

    [Fact]
    public void RayTakesALifeButNotAgainForAMomentNorWhileJumpingAndTheThirdKills()
    {
        Start(2);
        PlayerMovement player = Find<PlayerMovement>("Player1");
        Hit("ray Player1", "ray Player1", "wait 1.5");
        Hit("press Space", "ray Player1");
        // The second strike comes one frame after the first and takes no life; the strike while
        // jumping takes none either, leaving 2 lives and only v1 off.
        Assert.Equal((2, false, true), (player.vidas, player.v1.enabled, player.v2.enabled));
        Kill("Player1");
        Assert.True(player.muerto && player.GetComponent<Animator>().GetBool("Die"));
    }

    [Fact]
    public void CpuWalksItsSquareJumpsWhenItsSensorIsHitAndStopsWhenDead()
    {
        Start(1, "wait 1.98");
        Transform cpu = GameObject.Find("CPU").transform;
        Assert.Equal("(-0.7, 0.0, -0.7)", cpu.forward.ToString());
        Program.Command("wait 2");
        Assert.InRange(cpu.position.magnitude, 0, 0.01f);
        Hit("ray Sensor", "wait 0.3", "ray CPU");
        Assert.True(cpu.position.y > 1 && cpu.GetComponent<MovIA>().vidas == 3);
        Kill("CPU");
        Vector3 place = cpu.position;
        Program.Command("wait 1");
        Assert.Equal(place, cpu.position);
    }

    [Theory]
    [InlineData("vscpu", "Player1", "CPU", "Player CPU wins!")]
    [InlineData("vscpu", "CPU", "Player1", "Player 1 wins!")]
    [InlineData("versus", "Player1", "Player2", "Player 2 wins!")]
    [InlineData("versus", "Player2", "Player1", "Player 1 wins!")]
    public void FirstDeathNamesTheWinnerOnceThenRestartStopsTheSoundAndANewGameRuns(string button, string loser, string other, string text)
    {
        Assert.Contains("No object RestartButton here", Start(0, button, "restart"));

        for (int game = 0; game < 2; game++)
        {
            Kill(loser);
            Kill(other);
            Assert.Equal(text, Find<Text>("WinText").text);
            Program.Command("restart");
            // A destroyed GameManager compares equal to null through the stub's == operator.
            Assert.True(GameManager.instance == null && !TheAudioManager.instance.sfxLongElectricity.isPlaying);
            Program.Command(button);
        }
    }

    [Fact]
    public void CameraShakesAroundItsPlaceAlongTheCurveThenStops()
    {
        Start(1, "shake", "wait 0.2");
        Assert.InRange(Camera.main.transform.position.magnitude, 0.05f, 0.15f);
        Program.Command("wait 0.3");
        Assert.InRange(Camera.main.transform.position.magnitude, 0, 0.01f);
    }

    [Fact]
    public void JumperJumpsAndComesDownAndStepsBackOnlyOnce()
    {
        string text = Start(3, "press Space", "wait 0.3", "wait 1.5", "press A", "press A");
        // [^J]* forbids any later "Jumper" line, so the line at z -10 must be in the last state
        // printed, after both presses of A.
        Assert.Matches("\\(0.0, 1.0, 0.0\\)(.|\n)*\\(0.0, 0.0, 0.0\\)(.|\n)*\\(0.0, 0.0, -10.0\\)[^J]*$", text);
    }

    [Fact]
    public void JoystickPositionFollowsTheAxesAndIsLogged()
    {
        // A line holding only the vector right before a header is printed during the frames, not
        // by Show, whose object lines start with a name.
        Assert.Contains("(3.0, 1.0, -2.0)\nScene 4", Start(4, "hold Horizontal 0.5", "hold Vertical -1"));
    }
}
