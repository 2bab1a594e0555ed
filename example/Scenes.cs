// Puts each scene's objects together in code, as Unity's scene files would; the example and the tests
// build their scenes here.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code when SceneManager.sceneLoaded fires, and Register must run
/// before the first LoadScene. Register sets the build list and hooks Build. Build fills the public
/// static fields, which the example and the tests read to reach the current scene's objects. Index
/// 0 gets only the menu. Any other index gets a player, a virus, a cell prefab with its spawner,
/// hidden win and lose texts, a clock and a scrolling background.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each load overwrites the fields it builds; loading the menu leaves the level fields pointing
    /// at the objects of the level before.
    /// </summary>
    public static GameObject menu, player, virus, cell, spawner, winText, loseText, clock, background;

    public static void Register()
    {
        // LoadScene by name looks up this order, so MainMenu is index 0 and the levels are 1 and
        // 2; Scene.name reads back from this array.
        Engine.scenes = new[] { "MainMenu", "Level1P", "Level2P" };
        // Build runs inside LoadScene after the new scene becomes active, so every GameObject
        // created there joins that scene's object list.
        SceneManager.sceneLoaded += Build;
    }

    static void Build(Scene scene)
    {
        if (scene.buildIndex == 0)
        {
            menu = new GameObject();
            // The same Dropdown is wired into GUImenu, and the tests and the example set its value
            // to choose the difficulty.
            menu.AddComponent<GUImenu>().difficulties = menu.AddComponent<Dropdown>();
            return;
        }
        player = new GameObject { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        player.AddComponent<PlayerMove>();

        winText = new GameObject();
        // Both texts start hidden, so the tests can check that only one of them is shown when a
        // level ends.
        winText.SetActive(false);
        loseText = new GameObject();
        loseText.SetActive(false);

        virus = new GameObject { tag = "Enemy" };
        // Starting at y 5 puts the virus beyond the one-player virus's minDistance, as its
        // approach test checks.
        virus.transform.position = new Vector3(0, 5, 0);
        var virusCollider = virus.AddComponent<Collider2D>();
        // Virus1P in the one-player level, the second player's Virus in the other: the same fields.
        dynamic health;
        if (scene.buildIndex == 1)
        {
            health = virus.AddComponent<Virus1P>();
        }
        else
        {
            virus.AddComponent<Rigidbody2D>();
            virus.AddComponent<VirusMove>();
            health = virus.AddComponent<Virus>();
        }
        // These assignments are bound at run time through dynamic, so a field missing on either
        // type would fail only when that level loads.
        health.healthBar = new GameObject().AddComponent<Image>();
        health.virusCollider = virusCollider;
        health.target = player.transform;
        health.winText = winText;
        health.loseText = loseText;

        // Engine.Asset takes the prefab out of the scene, so FindGameObjectsWithTag("Cell") counts
        // only the copies the spawner makes.
        cell = Engine.Asset(new GameObject { tag = "Cell" });
        cell.AddComponent<Collider2D>();
        cell.AddComponent<Cells>().cellAnimator = cell.AddComponent<Animator>();
        spawner = new GameObject();
        var spawnCells = spawner.AddComponent<SpawnCells>();
        spawnCells.cell = cell;
        spawnCells.winText = winText;
        spawnCells.loseText = loseText;

        clock = new GameObject();
        clock.AddComponent<TimerClockCanvas>().clockText = clock.AddComponent<Text>();
        background = new GameObject();
        background.AddComponent<Renderer>();
        background.AddComponent<TextureOffset>();
    }
}
