// The console player: does the Unity player's part for the scripts in src/. It holds the scene list
// (what the scene files would hold), reads one command a line and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;

// Floats then parse and print with a dot on any machine locale, as "set F 0.5" and the screen
// expect.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

// The public GameObject constructor makes it a root of the loaded scene; AddComponent fills empty
// public fields with child objects.
GameObject Make(string name, params Type[] types)
{
    var gameObject = new GameObject(name);
    foreach (var type in types)
        gameObject.AddComponent(type);
    return gameObject;
}

void Objects(params Type[] types)
{
    foreach (var type in types)
        Make(type.Name, type);
}

PlayerLoop.Scenes["MainMenu"] = () => Objects(typeof(ToNameEnterer), typeof(ResetHighScore));
PlayerLoop.Scenes["EnterName"] = () => Objects(typeof(ConnectToServer));
PlayerLoop.Scenes["Lobby"] = () => Objects(typeof(LobbyManager));
PlayerLoop.Scenes["Game"] = () =>
{
    // GameEngine takes its Text with GetComponent, so both share one object.
    Make("GameEngine", typeof(GameEngine), typeof(Text));
    Objects(typeof(TimeBar), typeof(ScoreRefresh), typeof(QuitGame));
};
PlayerLoop.Scenes["OnlineGame"] = () =>
{
    // Incoming RPCs run on the object of the first PhotonView found, so the manager shares that
    // object with the view.
    Make("OnlineGameManager", typeof(OnlineGameManager), typeof(Text), typeof(PhotonView));
    Objects(typeof(ScoreBar), typeof(StrikesManager), typeof(QuitGame));
};
PlayerLoop.Scenes["Settings"] = () => Objects(typeof(SettingsManager), typeof(QuitSettings));
PlayerLoop.Scenes["DropdownSample"] = () =>
{
    Objects(typeof(DropdownSample));
    Setting("dropdownWithPlaceholder").OfType<TMP_Dropdown>().First().value = -1;
};
PlayerLoop.Scenes["InputValidators"] = () =>
{
    Make("digitInput", typeof(TMP_InputField)).GetComponent<TMP_InputField>().inputValidator = new TMP_DigitValidator();
    Make("phoneInput", typeof(TMP_InputField)).GetComponent<TMP_InputField>().inputValidator = new TMP_PhoneNumberValidator();
};

// The first screen is printed before any command.
Run("scene MainMenu");
for (string line; (line = Console.ReadLine()) != null && line.Trim() != "quit";)
    Run(line);
PlayerPrefs.Save();

// The components on the objects named after field F.
System.Collections.Generic.IEnumerable<Component> Setting(string field) =>
    PlayerLoop.Components().Where(c => c.gameObject.name == field);

void Run(string line)
{
    // At most three parts, so a value keeps its spaces: "set F two words" gives F the text "two
    // words".
    var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
    int loads = PlayerLoop.Loads;
    try
    {
        switch (words.FirstOrDefault())
        {
            case "key":
                PlayerLoop.Frame(Enum.Parse<KeyCode>(words[1], true));
                break;
            case "click":
                // The Nth, counted from 1, of the active components in scene order that have a
                // public parameterless method of that name.
                var target = PlayerLoop.Components().Where(c => c.GetType().GetMethod(words[1], Type.EmptyTypes) != null)
                    .ElementAt(words.Length > 2 ? int.Parse(words[2]) - 1 : 0);
                target.GetType().GetMethod(words[1], Type.EmptyTypes).Invoke(target, null);
                PlayerLoop.Frame();
                break;
            case "set":
                string value = words.Length > 2 ? words[2] : "";
                foreach (var element in Setting(words[1]))
                {
                    if (element is InputField input) input.text = value;
                    // Characters are appended one by one to the text already there, so a validator
                    // sees each.
                    if (element is TMP_InputField tmpInput) value.ToList().ForEach(tmpInput.Append);
                    if (element is Slider slider) slider.value = float.Parse(value);
                    if (element is TMP_Dropdown dropdown) dropdown.value = int.Parse(value);
                }
                PlayerLoop.Frame();
                break;
            case "wait":
                // "wait 1" at timeScale 1 runs 50 frames of 0.02 s; the 1e-6 margin keeps float
                // rounding from adding a 51st.
                for (double t = double.Parse(words[1]); t > 1e-6; t -= 0.02 * Time.timeScale)
                    PlayerLoop.Frame();
                break;
            case "scene":
                PlayerLoop.Load(words[1]);
                break;
            default:
                Console.Error.WriteLine("commands: key K, click M [N], set F V, wait S, scene N, quit");
                break;
        }
        // A load, by the scene command or one pending at a frame's end, gets one more frame so the
        // new objects' Start runs before the print.
        if (PlayerLoop.Loads != loads)
            PlayerLoop.Frame();
    }
    catch (Exception e)
    {
        // Reflection wraps a method's exception in TargetInvocationException, so the inner one is
        // printed.
        Console.Error.WriteLine((e.InnerException ?? e).Message);
    }
    Console.WriteLine("== " + PlayerLoop.SceneName);
    foreach (var element in PlayerLoop.Components().Where(c => !(c is Behaviour b) || b.enabled))
    {
        // A Text adds its color unless white, e.g. "RGBA(1.000, 0.000, 0.000, 1.000)" for red; an
        // empty Text falls to null and is not printed.
        string shown = element switch
        {
            Text text when text.text != "" => text.text + (text.color.Equals(Color.white) ? "" : " " + text.color),
            Image image => $"fill {image.fillAmount:F2} width {image.rectTransform.width} {image.color}",
            Slider slider => slider.value.ToString(),
            TMP_Dropdown dropdown => dropdown.value.ToString(),
            InputField input => input.text,
            TMP_InputField tmpInput => tmpInput.text,
            Button => "button",
            _ => null,
        };
        if (shown != null)
            Console.WriteLine(element.gameObject.name + ": " + shown);
    }
    Console.Write("> ");
}
