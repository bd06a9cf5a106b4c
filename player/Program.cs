// The start: loads the Shop or the Game scene, runs its frames through the stand-in engine and
// prints the screen as text. Each line of standard input is a player's action on the scene's
// script: "Name" or "Name N" calls that public method, "name=value" sets that public field.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Because && binds tighter than ||, this rejects an empty argument list and any first argument
// other than Shop or Game, and exits with code 2.
if (args.Length == 0 || args[0] != "Shop" && args[0] != "Game")
{
    Console.Error.WriteLine("usage: dotnet run --project player -- Shop|Game [name=value ...]");
    return 2;
}
// Each extra argument is split at '=' and saved as an int before the scene is built, so the
// scripts read it at their first startup inside Play. A value that is not an integer makes
// int.Parse throw here, outside the try of the loop.
foreach (var pref in args.Skip(1).Select(a => a.Split('=')))
{
    PlayerPrefs.SetInt(pref[0], int.Parse(pref[1]));
}
var script = Scenes.Load(args[0]);
// Runs the first 1.2 s, so Awake and Start have run and the starting screen is printed before any
// input is read.
Play();
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine("> " + line);
    try
    {
        // Only three failures are reported and skipped: a bad number, a value the field's type
        // cannot take, and any exception thrown inside the invoked method.
        Do(line.Trim());
    }
    catch (Exception e) when (e is FormatException || e is InvalidCastException || e is TargetInvocationException)
    {
        // GetBaseException unwraps a TargetInvocationException so the script's own message is
        // printed.
        Console.WriteLine($"{line}: {e.GetBaseException().Message}");
    }
    // Play runs after every line, including failed or unknown ones, so each line of input advances
    // the game by 1.2 s.
    Play();
}
// The keys come out in sorted order.
Console.WriteLine("PlayerPrefs: " + string.Join(", ", PlayerPrefs.Ints.Select(p => $"{p.Key}={p.Value}")));
return 0;

void Do(string line)
{
    // DeclaredOnly keeps inherited members such as enabled or name out of reach: only what the
    // script's own class declares can be set or called.
    const BindingFlags own = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
    var type = script.GetType();
    var set = line.Split('=', 2);
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // A line containing '=' only ever sets a field. For example, "Money=300" sets a field and
    // never calls a method.
    var field = set.Length == 2 ? type.GetField(set[0].Trim(), own) : null;
    // Without '=', the first word names the method. For example, "ChangeBow -1" looks up ChangeBow
    // and passes -1.
    var method = set.Length == 1 && words.Length > 0 ? type.GetMethod(words[0], own) : null;
    if (field != null)
    {
        // The invariant culture makes "0.3" parse as a float regardless of the machine's settings.
        field.SetValue(script, Convert.ChangeType(set[1].Trim(), field.FieldType, CultureInfo.InvariantCulture));
    }
    else if (method != null && method.GetParameters().Length == words.Length - 1)
    {
        // Every argument is parsed as int, and their count must equal the method's parameter
        // count.
        method.Invoke(script, words.Skip(1).Select(w => (object)int.Parse(w)).ToArray());
    }
    else
    {
        // An empty line also ends here, because it has no words.
        Console.WriteLine($"{type.Name} has no {line}: nothing changed");
    }
}

void Play()
{
    Scenes.Run();
    var others = new System.Collections.Generic.List<string>();
    // Only active objects are listed, in the order they were made. Each one is printed by the
    // first of Text, Image or Button it carries, and the rest go into the "shown" list.
    foreach (var go in GameObject.FindObjectsOfType<GameObject>())
    {
        if (go.GetComponent<Text>() is Text text)
        {
            Console.WriteLine($"  {go.name}: \"{text.text}\"");
        }
        else if (go.GetComponent<Image>() is Image image)
        {
            Console.WriteLine($"  {go.name}: fill {image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture)}");
        }
        else if (go.GetComponent<Button>() is Button button)
        {
            Console.WriteLine($"  {go.name}: interactable {button.interactable}");
        }
        else
        {
            others.Add(go.name);
        }
    }
    Console.WriteLine("  shown: " + string.Join(", ", others));
}
