using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time: the engine's state is static, as Unity's is.
public class GameTests
{
    /// <summary>
    /// This is one frame's length in seconds; the tests multiply speeds by it to predict one
    /// frame's move or turn.
    /// </summary>
    const float Step = 0.125f;

    static GameTests()
    {
        // It runs once per test run: a second Register would add Build to sceneLoaded again and
        // build every scene twice.
        Scenes.Register();
    }

    public GameTests()
    {
        Input.axes.Clear();
        Input.keys.Clear();
        Input.click = false;
    }

    static void Play(string level)
    {
        SceneManager.LoadScene("MainMenu");
        Scenes.menu.GetComponent<Dropdown>().value = 1;
        // A frame is what turns the dropdown value into GUImenu.difficulty, as the menu test
        // shows.
        Engine.Frame(Step);
        SceneManager.LoadScene(level);
        // This first frame runs every script's Start, so the spawned cells exist by the time Play
        // returns.
        Engine.Frame(Step);
    }

    static void Press(KeyCode key)
    {
        Input.keys.Add(key);
        Engine.Frame(Step);
        // Keys are cleared only after the frame, so the key is held for exactly one frame.
        Input.keys.Clear();
    }

    static void Click()
    {
        Input.click = true;
        // Engine.Frame resets Input.click at its end, so the click lasts this one frame.
        Engine.Frame(Step);
    }

    static Animator Cell(GameObject cell) => cell.GetComponent<Animator>();

    [Fact]
    public void MenuPicksCellCountLoadsLevelsAndQuits()
    {
        SceneManager.LoadScene("MainMenu");
        var menu = Scenes.menu;
        // Escape on the menu builds a new menu object, and Build makes a menu only for index 0, so
        // the menu scene was loaded again.
        Press(KeyCode.Escape);
        Assert.NotSame(menu, Scenes.menu);
        Scenes.menu.GetComponent<Dropdown>().value = 2;
        Engine.Frame(Step);
        // Dropdown value 2 becomes a difficulty of 40 after one frame.
        Assert.Equal(40, GUImenu.difficulty);
        Scenes.menu.GetComponent<GUImenu>().Play2P();
        Assert.Equal("Level2P", SceneManager.GetActiveScene().name);
        SceneManager.LoadScene("MainMenu");
        menu = Scenes.menu;
        menu.GetComponent<GUImenu>().Play1P();
        Assert.Equal("Level1P", SceneManager.GetActiveScene().name);

        bool quit = false;
        Application.quitting += () => quit = true;
        menu.GetComponent<GUImenu>().Quit();
        Assert.True(quit);
    }

    [Fact]
    public void ShipTurnsClockwiseAndIsPushedTheWayItFaces()
    {
        Play("Level1P");
        var ship = Scenes.player.GetComponent<PlayerMove>();
        Input.axes["Horizontal"] = 1;
        Engine.Frame(Step);
        // A positive Horizontal axis turns by minus rotationSpeed times Step, which is clockwise,
        // so transform.up leans toward positive x.
        Assert.Equal(-ship.rotationSpeed * Step, ship.transform.rotation.eulerAngles.z);
        Assert.True(ship.transform.up.x > 0);

        Input.axes["Horizontal"] = 0;
        Input.axes["Vertical"] = 1;
        Engine.Frame(Step);
        var velocity = ship.GetComponent<Rigidbody2D>().velocity;
        // The velocity starts at zero and AddForce adds the force straight to it, so one frame of
        // Vertical 1 gives up times accelerate; 4 is the decimal precision.
        Assert.Equal(ship.transform.up.x * ship.accelerate, velocity.x, 4);
        Assert.Equal(ship.transform.up.y * ship.accelerate, velocity.y, 4);
    }

    [Fact]
    public void SecondPlayersVirusMovesOnIJKL()
    {
        Play("Level2P");
        var virus = Scenes.virus.GetComponent<VirusMove>();
        var body = virus.GetComponent<Rigidbody2D>();
        Press(KeyCode.I);
        Assert.Equal(virus.accelerate, body.velocity.y);
        Press(KeyCode.K);
        // K in the next frame cancels the push from I, bringing the y velocity back to 0.
        Assert.Equal(0, body.velocity.y);
        Press(KeyCode.L);
        // L turns clockwise by one frame's turn, and J then turns it back to zero.
        Assert.Equal(-virus.rotationSpeed * Step, virus.transform.rotation.eulerAngles.z);
        Press(KeyCode.J);
        Assert.Equal(0, virus.transform.rotation.eulerAngles.z);
    }

    [Fact]
    public void OnePlayerVirusApproachesThenBacksAway()
    {
        Play("Level1P");
        var virus = Scenes.virus.GetComponent<Virus1P>();
        float far = virus.transform.position.y;
        Assert.True(far > virus.minDistance);
        Engine.Frame(Step);
        Assert.Equal(far - virus.speed * Step, virus.transform.position.y, 4);

        virus.transform.position = new Vector3(0, 1, 0);
        Engine.Frame(Step);
        // At y 1 the virus moves away from the player by the same speed times Step.
        Assert.Equal(1 + virus.speed * Step, virus.transform.position.y, 4);
    }

    [Theory]
    [InlineData("Level1P")]
    [InlineData("Level2P")]
    public void PlayerHitsDrainVirusHealthUntilTheWin(string level)
    {
        Play(level);
        dynamic virus = level == "Level1P" ? Scenes.virus.GetComponent<Virus1P>() : Scenes.virus.GetComponent<Virus>();
        // A cell hitting the virus leaves its health at 1; only the player's hits count.
        Engine.Collide(GameObject.FindGameObjectsWithTag("Cell")[0], Scenes.virus);
        Assert.Equal(1f, virus.health);
        Engine.Collide(Scenes.player, Scenes.virus);
        Assert.Equal(1f - virus.damage, virus.health);
        Assert.Equal(virus.health, virus.healthBar.fillAmount);

        // The loop stops once isDead is set, and the cap of ten hits means a health that never
        // reaches zero fails the assertion instead of looping forever.
        for (int hit = 0; hit < 10 && !virus.isDead; hit++)
            Engine.Collide(Scenes.player, Scenes.virus);
        Engine.Frame(Step);
        Assert.Equal(0f, virus.health);
        Assert.True(Scenes.winText.activeSelf);
        Assert.False(Scenes.loseText.activeSelf);
        Assert.False(virus.virusCollider.enabled);
        Assert.Equal(0.2f, Time.timeScale);
        float fill = virus.healthBar.fillAmount;
        // With the virus collider off, Engine.Collide returns at once, so this hit leaves the bar
        // unchanged.
        Engine.Collide(Scenes.player, Scenes.virus);
        Assert.Equal(fill, virus.healthBar.fillAmount);

        var winText = Scenes.winText;
        // A click after the win reloads the same level, which builds new texts and puts timeScale
        // back to 1.
        Click();
        Assert.Equal(level, SceneManager.GetActiveScene().name);
        Assert.NotSame(winText, Scenes.winText);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void CellsAreCuredMadeSickAndSpreadIt()
    {
        Play("Level1P");
        var cells = GameObject.FindGameObjectsWithTag("Cell");
        Engine.Collide(cells[0], Scenes.virus);
        Assert.True(Cell(cells[0]).GetBool("isSick"));
        Assert.False(Cell(cells[0]).GetBool("isHappy"));
        Engine.Collide(cells[0], Scenes.player);
        Assert.False(Cell(cells[0]).GetBool("isSick"));
        Assert.True(Cell(cells[0]).GetBool("isHappy"));

        Engine.Collide(cells[1], Scenes.virus);
        // A cured cell meeting a sick one leaves both with neither flag, whereas below a sick cell
        // makes an untouched cell sick.
        Engine.Collide(cells[0], cells[1]);
        Assert.False(Cell(cells[0]).GetBool("isHappy") || Cell(cells[0]).GetBool("isSick"));
        Assert.False(Cell(cells[1]).GetBool("isHappy") || Cell(cells[1]).GetBool("isSick"));

        Engine.Collide(cells[2], Scenes.virus);
        Engine.Collide(cells[2], cells[3]);
        Assert.True(Cell(cells[2]).GetBool("isSick"));
        Assert.True(Cell(cells[3]).GetBool("isSick"));
    }

    [Fact]
    public void NormalSpawnsCellsOnTheScreen()
    {
        Play("Level1P");
        var cells = GameObject.FindGameObjectsWithTag("Cell");
        Assert.Equal(29, cells.Length);
        // Worked out with the 1920 by 1080 screen at 96 dpi: x stays within ±6.5 (20 × 0.5 × 0.65)
        // and y within ±5.625 (11.25 × 0.5).
        float across = Screen.width / Screen.dpi * 0.5f * 0.65f, upDown = Screen.height / Screen.dpi * 0.5f;
        Assert.All(cells, cell =>
        {
            Assert.InRange(cell.transform.position.x, -across, across);
            Assert.InRange(cell.transform.position.y, -upDown, upDown);
        });
    }

    [Fact]
    public void EveryCellSickLosesTheLevel()
    {
        Play("Level1P");
        foreach (var cell in GameObject.FindGameObjectsWithTag("Cell"))
            Engine.Collide(cell, Scenes.virus);
        Engine.Frame(Step);
        Engine.Frame(Step);
        Assert.True(Scenes.loseText.activeSelf);
        Assert.False(Scenes.winText.activeSelf);
        Assert.Equal(0.2f, Time.timeScale);

        var loseText = Scenes.loseText;
        int loads = 0;
        // Counting sceneLoaded calls checks that one click reloads the level exactly once; the
        // handler stays on the static event afterwards.
        SceneManager.sceneLoaded += scene => loads++;
        Click();
        Assert.Equal(1, loads);
        Assert.Equal("Level1P", SceneManager.GetActiveScene().name);
        Assert.NotSame(loseText, Scenes.loseText);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AHealthyFirstCellKeepsTheLevelGoing()
    {
        Play("Level1P");
        var cells = GameObject.FindGameObjectsWithTag("Cell");
        // Every cell but the first is made sick, and two frames then pass without a loss; making
        // the first one sick loses the level within one frame.
        foreach (var cell in cells[1..])
            Engine.Collide(cell, Scenes.virus);
        Engine.Frame(Step);
        Engine.Frame(Step);
        Assert.False(Scenes.loseText.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Engine.Collide(cells[0], Scenes.virus);
        Engine.Frame(Step);
        Assert.True(Scenes.loseText.activeSelf);
    }

    [Fact]
    public void ClockCountsPlayAndEscapeLeaves()
    {
        Play("Level1P");
        // 75 one-second frames are 75 s of play, shown as 01:15 in minutes and seconds.
        for (int second = 0; second < 75; second++)
            Engine.Frame(1);
        Assert.Equal("01:15", Scenes.clock.GetComponent<Text>().text);
        Press(KeyCode.Escape);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackgroundScrollsWithTime()
    {
        Play("Level1P");
        var scroll = Scenes.background.GetComponent<TextureOffset>();
        // Time.time is static and keeps growing across tests, and the offset on both axes should
        // be Time.time times scrollSpeed.
        var offset = scroll.rend.material.GetTextureOffset("_MainTex");
        Assert.Equal(Time.time * scroll.scrollSpeed, offset.x);
        Assert.Equal(Time.time * scroll.scrollSpeed, offset.y);
    }
}
