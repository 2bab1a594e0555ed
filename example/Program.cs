// Plays the Unity engine's part: sets the build list, loads the menu and plays a short fixed run
// through the game's own objects, printing what they hold after each step.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

const float frame = 0.125f;
bool running = true;
Application.quitting += () => running = false;
Scenes.Register();
SceneManager.LoadScene("MainMenu");

var run = new (string name, float seconds, System.Action press)[]
{
    ("choose Normal", frame, () => Scenes.menu.GetComponent<Dropdown>().value = 1),
    ("press Play 1P", frame, () => Scenes.menu.GetComponent<GUImenu>().Play1P()),
    ("hold Up for 2 s", 2, () => Input.axes["Vertical"] = 1),
    ("the player hits the virus", frame, () => Engine.Collide(Scenes.player, Scenes.virus)),
    ("press Escape", frame, () => Input.keys.Add(KeyCode.Escape)),
};
foreach (var (name, seconds, press) in run)
{
    press();
    for (float time = 0; time < seconds && running; time += frame)
        Engine.Frame(frame);
    Input.axes.Clear();
    Input.keys.Clear();
    var scene = SceneManager.GetActiveScene();
    string line = $"{name}: scene {scene.name}, difficulty {GUImenu.difficulty}";
    if (scene.buildIndex > 0)
    {
        line += $", cells {GameObject.FindGameObjectsWithTag("Cell").Length}, clock {Scenes.clock.GetComponent<Text>().text}"
            + $", ship speed {Scenes.player.GetComponent<Rigidbody2D>().velocity.y}, virus health {Scenes.virus.GetComponent<Virus1P>().health}";
    }
    System.Console.WriteLine(line);
    if (!running)
        break;
}
