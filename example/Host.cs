/*
 * Drives the game from typed text. Start resets the engine and can point saved files at another
 * path. On the first launch in a process it also starts the ad server, routes HttpClient through
 * it and trusts its certificate for WWW; then it registers the scenes and loads scene 0. Execute
 * turns each command's verb into a player action or a printout, and Tree renders an object
 * recursively. Each command other than quit, blank lines and # lines ends with exactly one
 * Engine.Step, so its effects show before the next command.
 */
using System;
using System.Globalization;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using AdServer;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;

/// <summary>
/// The host's part: sets up the engine stand-in, the ad server stand-in behind the process proxy,
/// the six scenes in build order, and turns typed commands into what a player does.
/// </summary>
public static class Host
{
    /// <summary>
    /// Address from the first server start; once set, later Starts skip the server, proxy and
    /// certificate setup and keep using them.
    /// </summary>
    static string adServer;

    /// <summary>A fresh launch of the game; dataPath points the saved files elsewhere (tests).</summary>
    public static void Start(string dataPath = null)
    {
        Engine.Reset();
        if (dataPath != null)
            Application.SetPersistentDataPath(dataPath);
        if (adServer == null)
        {
            adServer = AdServerHost.StartAsync().GetAwaiter().GetResult();
            HttpClient.DefaultProxy = new WebProxy(adServer);
            WWW.TrustedRoot = AdServerHost.Certificate;
        }
        GameScenes.Register();
        SceneManager.LoadScene(0);
        // One engine step after loading, as Execute does after each command.
        Engine.Step();
    }

    /// <summary>Runs one typed command; false when the game has ended.</summary>
    public static bool Execute(string line)
    {
        line = line.Trim();
        // Blank and # lines do not step the engine; they only report whether a quit was requested.
        if (line.Length == 0 || line.StartsWith("#"))
            return !Engine.QuitRequested;
        // The verb is the text before the first space, and rest is everything after it, trimmed:
        // "slide MusicSlider 0.5" gives "slide" and "MusicSlider 0.5".
        string verb = line.Split(' ')[0];
        string rest = line.Substring(verb.Length).Trim();
        try
        {
            switch (verb)
            {
                case "wait":
                    // Invariant culture makes "1.5" one and a half on any locale; a malformed
                    // number throws into the catch below.
                    Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                    break;
                case "tap":
                    Button button = Active(rest)?.GetComponent<Button>();
                    // Missing, inactive, button-less or non-interactable targets are reported
                    // instead of clicked.
                    if (button == null || !button.interactable)
                        Console.WriteLine("No button to tap: " + rest);
                    else
                        button.onClick.Invoke();
                    break;
                case "slide":
                    Slider slider = Active(Head(rest))?.GetComponent<Slider>();
                    if (slider == null)
                        Console.WriteLine("No slider: " + Head(rest));
                    else
                        slider.value = float.Parse(Last(rest), CultureInfo.InvariantCulture);
                    break;
                case "enter":
                case "exit":
                    Trigger(verb == "enter", Head(rest), Last(rest));
                    break;
                case "press":
                    Engine.Press(rest);
                    break;
                case "answer":
                    NPBinding.UI.Answer(rest);
                    break;
                case "show":
                    GameObject shown = Engine.FindAny(rest);
                    Console.Write(shown == null ? "No object: " + rest + "\n" : Tree(shown, ""));
                    foreach (string drawn in GUI.Drawn)
                        Console.WriteLine("GUI " + drawn);
                    break;
                case "save":
                    Console.WriteLine("Saved progress: " + PlayerPrefs.GetString("SaveData", "(none)"));
                    break;
                case "quit":
                    // Ends the game loop at once, with no final engine step.
                    return false;
                default:
                    Console.WriteLine("Unknown command: " + verb);
                    break;
            }
        }
        catch (Exception e)
        {
            // As the engine does with a handler that throws, and with what a player could not do: logged, play goes on.
            e = e is TargetInvocationException ? e.InnerException : e;
            Debug.LogError(e.GetType().Name + ": " + e.Message);
        }
        // Runs even after a logged failure.
        Engine.Step();
        return !Engine.QuitRequested;
    }

    /// <summary>
    /// Head and Last split at the last space, so names may contain spaces: "Music Slider 0.5" gives
    /// "Music Slider" and "0.5". Without a space, Head is "" and Last is the whole text.
    /// </summary>
    static string Head(string rest) => rest.Substring(0, Math.Max(0, rest.LastIndexOf(' '))).Trim();
    static string Last(string rest) => rest.Substring(rest.LastIndexOf(' ') + 1);

    static GameObject Active(string name)
    {
        GameObject go = Engine.FindAny(name);
        // Objects that exist but are hidden by themselves or a parent count as absent.
        return go != null && go.activeInHierarchy ? go : null;
    }

    /// <summary>Something tagged `tag` enters or leaves the trigger on `name`.</summary>
    static void Trigger(bool enter, string name, string tag)
    {
        GameObject target = Active(name);
        if (target == null)
        {
            Console.WriteLine("No trigger: " + name);
            return;
        }
        // Uses the first object found with the tag, or creates one with that tag. A Collider is
        // added only if missing, so repeated enters and exits reuse the same collider.
        GameObject other = GameObject.FindGameObjectWithTag(tag) ?? new GameObject(tag) { tag = tag };
        Collider collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
        if (enter)
            Engine.TriggerEnter(target, collider);
        else
            Engine.TriggerExit(target, collider);
    }

    /// <summary>An object's tree with its active flags and UI values.</summary>
    public static string Tree(GameObject go, string indent)
    {
        // "(inactive)" reflects the object's own flag, not its parents'.
        StringBuilder sb = new StringBuilder(indent + go.name + (go.activeSelf ? "" : " (inactive)"));
        if (go.GetComponent<Text>() is Text text)
            sb.Append(" text=\"" + text.text + "\"" + (text.enabled ? "" : " (hidden)"));
        if (go.GetComponent<Image>() is Image image)
            sb.Append(" fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
        if (go.GetComponent<Button>() is Button button && !button.interactable)
            sb.Append(" (not interactable)");
        if (go.GetComponent<CanvasGroup>() is CanvasGroup group)
            sb.Append(" alpha=" + group.alpha.ToString("0.00", CultureInfo.InvariantCulture));
        if (go.GetComponent<Animation>() is Animation animation && animation.isPlaying)
            sb.Append(" (animation playing)");
        if (go.GetComponent<Slider>() is Slider slider)
            sb.Append(" value=" + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
        // Color is printed only when red, green or blue differs from white; alpha is ignored.
        if (go.GetComponent<Text>() is Text colored && (colored.color.r, colored.color.g, colored.color.b) != (1f, 1f, 1f))
            sb.Append(" color=" + colored.color);
        if (go.GetComponent<AudioSource>() is AudioSource source)
            sb.Append(" clip=" + (source.clip == null ? "none" : source.clip.name) + " volume="
                + source.volume.ToString("0.00", CultureInfo.InvariantCulture) + (source.isPlaying ? " playing" : " not playing"));
        // Every instance field, public or private, of each MonoBehaviour is checked for an
        // AudioMixer. A mixer held by two fields is printed twice, and a parameter is skipped when
        // GetFloat fails.
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
            foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                if (field.GetValue(script) is AudioMixer mixer)
                    foreach (string parameter in new[] { "MusicVolume", "SFXVolume" })
                        if (mixer.GetFloat(parameter, out float level))
                            sb.Append(" " + mixer.name + "." + parameter + "=" + level.ToString("0.00", CultureInfo.InvariantCulture));
        sb.Append('\n');
        // Children are printed depth-first in child order, each level two spaces deeper.
        for (int i = 0; i < go.transform.childCount; i++)
            sb.Append(Tree(go.transform.GetChild(i).gameObject, indent + "  "));
        return sb.ToString();
    }
}
