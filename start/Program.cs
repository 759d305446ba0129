// The start program: does the host's part that the engine would, and no more. It builds the scenes of
// the scene list (scene files are not written), loads scene 0 and runs the commands read from standard
// input, one a line, printing what happens.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Builds the scenes and runs the commands: wait S, level N, drive VX VZ, key K, click X Y, enter TAG,
/// exit TAG, send OBJECT MESSAGE and show.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Program.Boot();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Program.Command(line);
        }
    }

    public static void Boot()
    {
        Engine.scenes.Clear();
        Engine.scenes.Add(("Loading", () => Program.Make("Loading", 0, "Untagged", typeof(Loading))));
        Engine.scenes.Add(("MainMenu", () => { }));
        for (int index = 2; index <= 6; index++)
        {
            Engine.scenes.Add(("Level" + index, Program.Race));
        }
        Engine.Boot();
    }

    /// <summary>
    /// A race level: the HUD, the car at the origin, three coins ahead, the ad, and the Terrain and
    /// Finish colliders.
    /// </summary>
    private static void Race()
    {
        Program.Make("HUD", 0, "Untagged", typeof(AudioSource), typeof(GameGUI));
        Program.Make(GameControl.PlayerCar, 0, "Untagged", typeof(Rigidbody), typeof(CarMain), typeof(PlayerCar_Script), typeof(GameOverCollider));
        foreach (float z in new[] { 50f, 100f, 150f })
        {
            Program.Make("Coin", z, "Untagged", typeof(CoinCollisionDetection));
        }
        Program.Make("LeadboltAd", 0, "Untagged", typeof(LeadboltAd));
        Program.Make("Terrain", 0, "Terrain", typeof(Collider));
        Program.Make("Finish", 0, "Finish", typeof(Collider));
    }

    private static void Make(string name, float z, string tag, params Type[] components)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(0, 0, z);
        gameObject.tag = tag;
        foreach (Type component in components)
        {
            gameObject.AddComponent(component);
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        GameObject car = GameObject.Find(GameControl.PlayerCar);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "wait":
                for (int frame = 0; frame < Math.Round(Program.Number(words[1]) * 10); frame++)
                {
                    Engine.Frame();
                }
                break;
            case "level":
                Application.LoadLevel(int.Parse(words[1]));
                Engine.Frame();
                break;
            case "drive":
                car.GetComponent<Rigidbody>().velocity = new Vector3(Program.Number(words[1]), 0, Program.Number(words[2]));
                break;
            case "key":
                Engine.key = Enum.Parse<KeyCode>(words[1], true);
                break;
            case "click":
                Engine.click = new Vector2(Program.Number(words[1]), Program.Number(words[2]));
                break;
            case "enter":
                car.SendMessage("OnTriggerEnter", GameObject.FindWithTag(words[1]).GetComponent<Collider>());
                break;
            case "exit":
                car.SendMessage("OnTriggerExit", GameObject.FindWithTag(words[1]).GetComponent<Collider>());
                break;
            case "send":
                GameObject.Find(words[1]).SendMessage(words[2]);
                break;
            case "show":
                Engine.drawn.ForEach(Console.WriteLine);
                Console.WriteLine("objects: " + string.Join(" ", Engine.objects.Where(o => o.active).Select(o => o.name)));
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    private static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
