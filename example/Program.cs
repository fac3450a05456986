// Does the Unity player's part for Script, the school bell board: builds the scene that its public
// fields expect, calls Awake, Start and then Update once a frame, prints what the screen shows and
// reads typed lines as the mouse.
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// The only names a typed "schedule" line may set; any other name only prints the usage line.
    /// </summary>
    static readonly string[] schedules = { "Hybrid Schedule", "Full remote Schedule", "Learn to Spell" };

    //one GameObject with Script and an AudioSource, and the board's texts, toggles and slider
    public static Script BuildScene()
    {
        var board = new GameObject();
        var script = board.AddComponent<Script>();
        board.AddComponent<AudioSource>();
        // Ten rows and twenty toggles: Show prints exactly these counts and Click accepts bell
        // numbers 0 to 19, so all three must change together.
        script.text = Enumerable.Range(0, 10).Select(_ => new Text()).ToArray();
        script.toggles = Enumerable.Range(0, 20).Select(_ => new Toggle { isOn = true }).ToArray();
        script.toggleForce = new Toggle();
        script.Sliderdelay = new Slider();
        // Starts in the same form the board writes after a drag, matching the slider's starting
        // value of 0.
        script.sliderText = new Text { text = "0 second delay" };
        script.scheduleType = new Text();
        script.SystemTime = new Text();
        script.debugText = new TextMesh();
        script.highlight = new Transform();
        return script;
    }

    static void Main()
    {
        var board = BuildScene();
        // Awake before Start, as the Unity player orders them.
        board.SendMessage("Awake");
        board.SendMessage("Start");
        Show(board);
        // Read on another thread so frames keep running while no line has been typed.
        var line = Task.Run(Console.ReadLine);
        var shown = board.SystemTime.text;
        while (true)
        {
            if (line.IsCompleted)
            {
                // Null means input has ended, which also quits.
                if (line.Result == null || line.Result.Trim() == "quit")
                    return;
                if (!Click(board, line.Result.Trim()))
                    Console.WriteLine("type one of: delay N | schedule Hybrid Schedule | schedule Full remote Schedule | schedule Learn to Spell | bell N (0 to 19) | force | quit");
                Show(board);
                line = Task.Run(Console.ReadLine);
            }
            Frame(board, false, false);
            // The clock text changes once a second, so this prints a line per second rather than
            // per frame.
            if (board.SystemTime.text != shown)
            {
                shown = board.SystemTime.text;
                Console.WriteLine($"{shown}  debug {board.debugText.text}  highlight y {board.highlight.position.y:0.###}");
            }
            // Relies on Start having set the frame rate: at 60 this sleeps 16 ms per frame.
            Thread.Sleep(1000 / Application.targetFrameRate);
        }
    }

    //a typed line is one frame with the left button held, then one on which it is released
    static bool Click(Script board, string line)
    {
        // At most two parts, so a schedule name with spaces stays whole.
        var words = line.Split(' ', 2);
        // Empty when nothing follows the command, so "force" matches only on its own.
        var name = words.Length > 1 ? words[1].Trim() : "";
        // Delay takes any integer here; only bell numbers are range-checked.
        var number = int.TryParse(name, out var n);
        Action onRelease = words[0] switch
        {
            "schedule" when schedules.Contains(name) => () => board.scheduleType.text = name,
            "bell" when number && n >= 0 && n < 20 => () => board.toggles[n].isOn = !board.toggles[n].isOn,
            "force" when name == "" => () => board.toggleForce.isOn = !board.toggleForce.isOn,
            _ => null
        };
        //the slider moves while the button is held; a click or a pick lands on release
        if (words[0] == "delay" && number)
            board.Sliderdelay.value = n;
        else if (onRelease == null)
            return false;
        Frame(board, true, false);
        // Runs between the two frames, so the board first sees the new toggle or schedule on the
        // frame the button comes up.
        onRelease?.Invoke();
        Frame(board, false, true);
        return true;
    }

    public static void Frame(Script board, bool held, bool released)
    {
        Input.mouseHeld = held;
        Input.mouseReleased = released;
        board.SendMessage("Update");
    }

    static void Show(Script board)
    {
        Console.WriteLine($"{board.SystemTime.text}  {board.scheduleType.text}");
        for (int i = 0; i < 10; i++)
            Console.WriteLine($"  {i + 1,2}. {board.text[i].text}");
        Console.WriteLine("  bells on: " + string.Join(" ", Enumerable.Range(0, 20).Where(i => board.toggles[i].isOn)));
        Console.WriteLine($"  force {(board.toggleForce.isOn ? "on" : "off")}  {board.sliderText.text}  highlight y {board.highlight.position.y:0.###}  debug {board.debugText.text}");
    }
}
