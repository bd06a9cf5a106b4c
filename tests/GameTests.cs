/*
 * These tests check the Game scene by setting up saved settings, running frames and reading the
 * results. Each test builds the scene through Play.Scene, which clears PlayerPrefs, saves the
 * given level keys and runs the first 1.2 s. The tests then set public fields of GeneralScript and
 * run further 0.1 s frames to see what the scripts did. End screens are read from the GameManager
 * on CanvasGame, and the platform through rotate.Instance. Times are counted in frames, so Run(4)
 * is 0.4 s and Run(6) is 0.6 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameTests
{
    static GeneralScript Start(params (string, int)[] prefs) => Play.Scene(Scenes.Game, prefs);

    /// <summary>
    /// The lookup is by name, so it always reaches the scene built last.
    /// </summary>
    static GameManager Screens => GameObject.Find("CanvasGame").GetComponent<GameManager>();

    /// <summary>Flags a knocked bottle, as the bottle's script does, and runs until it is scored.</summary>
    static void Knock(GeneralScript game, int bottles)
    {
        game.currentBottle = bottles;
        game.HitThisSheet = true;
        // Six frames is 0.6 s, past the half second that Scoring shows a hit takes to count.
        Scenes.Run(6);
    }

    [Fact]
    public void Setup_ShowsLevelFiguresMissionAndSavedSpinner()
    {
        var game = Start(("levelCurrent", 8), ("isHard", 1), ("selectedBow", 3), ("YourMoney", 120));

        // On hard level 8, only figures 0, 1 and 7 are expected to show.
        Assert.Equal(new[] { 0, 1, 7 }, Enumerable.Range(0, 15).Where(i => game.peoples[i].activeSelf));
        Assert.Equal("Knock off 8 bottles", game.MissionText.text);
        Assert.Equal(10, game.countArrowToWin);
        Assert.Equal(new[] { 3 }, Enumerable.Range(0, 8).Where(i => game.spinners[i].activeSelf));
        // The saved spinner's animation is expected to stand still.
        Assert.Equal(0, game.BowAnimM[3].speed);
        Assert.True(game.hand.activeSelf && game.bows[0].activeSelf);
        Assert.Equal(120, game.Money);
    }

    /// <summary>
    /// Each row gives the level, the hard flag, the number of figures shown and the mission text. A
    /// mission left null is compared as "", as on level 0.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1, "")]
    [InlineData(9, 1, 8, "Knock off 10 bottles")]
    [InlineData(12, 0, 15, "Knock off 15 bottles")]
    [InlineData(17, 0, 10, "Knock off 10 bottle")]
    [InlineData(21, 0, 15, "Knock off 30 bottle")]
    public void Setup_FiguresAndMissionFollowTheLevel(int level, int hard, int figures, string mission)
    {
        var game = Start(("levelCurrent", level), ("isHard", hard));

        Assert.Equal(figures, game.peoples.Count(p => p.activeSelf));
        Assert.Equal(mission, game.MissionText.text ?? "");
    }

    [Fact]
    public void Scoring_CountsHalfASecondLaterAndWinsAtTheGoal()
    {
        var game = Start(("levelCurrent", 2));
        // The cached platform from the previous test compares equal to null once destroyed, so
        // Instance finds this scene's platform.
        rotate.Instance.ifRotate = false;

        game.currentBottle = 1;
        game.HitThisSheet = true;
        // At 0.4 s nothing is scored yet, and at 0.6 s the point is counted.
        Scenes.Run(4);
        Assert.Equal("", game.Points.text ?? "");
        Scenes.Run(2);
        Assert.Equal("1", game.Points.text);
        Assert.Equal((true, false), (game.Camera1.activeSelf, game.Camera2.activeSelf));
        Assert.True(rotate.Instance.ifRotate);
        Assert.False(Screens.WinScreen.activeSelf);

        // Reaching 2 bottles is expected to win level 2.
        Knock(game, 2);
        Assert.True(Screens.WinScreen.activeSelf);
        Assert.False(Screens.LoseScreen.activeSelf);
    }

    [Fact]
    public void Losing_AHitPersonLosesOneSecondLaterOnce()
    {
        var game = Start(("levelCurrent", 1));

        game.isMan = true;
        // At 0.9 s there is no loss yet, and at 1.1 s the loss screen shows.
        Scenes.Run(9);
        Assert.False(Screens.LoseScreen.activeSelf);
        Scenes.Run(2);
        Assert.True(Screens.LoseScreen.activeSelf);

        Screens.LoseScreen.SetActive(false);
        // Two more seconds with the screen hidden must not show it again, so the loss fires once.
        Scenes.Run(20);
        Assert.False(Screens.LoseScreen.activeSelf);
    }

    [Fact]
    public void Budget_UsedUpOnHardModeLosesUnlessTheHitWins()
    {
        var game = Start(("levelCurrent", 8), ("isHard", 1));
        // Ten spinners is the whole budget of hard level 8, as Setup shows. Seven bottles falls
        // one short of the goal and loses, while eight wins.
        game.countArrows = 10;
        Knock(game, 7);
        Assert.Equal((false, true), (Screens.WinScreen.activeSelf, Screens.LoseScreen.activeSelf));

        game = Start(("levelCurrent", 8), ("isHard", 1));
        game.countArrows = 10;
        Knock(game, 8);
        Assert.Equal((true, false), (Screens.WinScreen.activeSelf, Screens.LoseScreen.activeSelf));
    }

    [Fact]
    public void Hud_ShowsSpinnersWithTheBudgetOnHardModeAndTheCoins()
    {
        var game = Start(("levelCurrent", 4), ("YourMoney", 120));
        game.countArrows = 3;
        Scenes.Run(1);
        // The coins are shown with a space on each side.
        Assert.Equal(("Spinners: 3", " 120 "), (game.countArrowsText.text, game.ShootPoint.text));

        game = Start(("levelCurrent", 4), ("isHard", 1));
        game.countArrows = 3;
        Scenes.Run(1);
        // In hard mode, the budget of level 4 is appended after a slash.
        Assert.Equal("Spinners: 3/4", game.countArrowsText.text);
    }

    [Fact]
    public void Wind_IsDrawnFromTheRangeOnWindyLevelsAndShown()
    {
        var game = Start(("levelCurrent", 3));
        Assert.InRange(game.WindSpeed, game.WindSpeedMin, game.WindSpeedMax);
        Assert.Equal(game.WindSpeed.ToString("0.0"), game.WindSpeedText.text);
        // The skybox turns at 120 times the wind speed, compared to 2 decimal places.
        Assert.Equal(game.WindSpeed * 100 * 1.2f, RenderSettings.skybox.GetFloat("_Rotation"), 2);

        game = Start(("levelCurrent", 6));
        Assert.Equal(0.05f, game.WindSpeed);
        Assert.Equal("0.0", game.WindSpeedText.text);
    }

    [Fact]
    public void Save_KeepsTheCoins()
    {
        var game = Start();
        game.Money = 300;

        game.Save();

        Assert.Equal(300, PlayerPrefs.GetInt("YourMoney"));
    }

    [Fact]
    public void Camera_FollowsAThrownSpinnerAndGoesBackWhenTurnedOff()
    {
        var game = Start();
        var camera = game.Camera1.transform;
        Assert.Equal(game.Camera2.transform.position.z, camera.position.z);

        // The name matches what Instantiate gives a copy of an object named arrow.
        var arrow = new GameObject("arrow(Clone)");
        arrow.transform.position = new Vector3(5, 1, 10);
        Scenes.Run(2);
        Assert.False(rotate.Instance.ifRotate);
        Assert.InRange(camera.position.z, -9.9f, -4.1f);
        // The bounds allow for how far the camera has moved from z -4 toward the spinner in 0.2 s.
        // Seen from there, the spinner at x 5 lies about 10 to 20 degrees to the right.
        Assert.InRange(camera.eulerAngles.y, 10, 20);

        game.Camera1.SetActive(false);
        // SetActive(false) sends OnDisable, which is expected to return the camera to its scene
        // position.
        Assert.Equal(-10, camera.position.z);
    }

    [Fact]
    public void DeactivateSpin_HidesTheSpinnerHolder()
    {
        var game = Start();

        game.DeactivateSpin();

        Assert.False(game.spinHolder.activeSelf);
    }

    [Fact]
    public void Rotate_TurnsThePlatformOnlyWhileOn()
    {
        Start();
        var platform = rotate.Instance.transform;
        float turned = platform.eulerAngles.y;
        // During the first 1.2 s the platform has turned away from 0.
        Assert.NotEqual(0, turned);

        rotate.Instance.ifRotate = false;
        Scenes.Run();
        // The angle must be exactly equal, because no Update added any turn.
        Assert.Equal(turned, platform.eulerAngles.y);
    }
}
