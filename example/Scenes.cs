using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Scripts.Syririo.Gameplay;
using Scripts.Syririo.Interface;
using Scripts.Syririo.UI;
using SelbeRio.Common;
using SelbeRio.Events;
using SelbeRio.Interface;
using SelbeRio.Visual;
using Syririo.UI;
using Syririo.Utils;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds each scene from the game's classes when it loads, with the references
/// a scene file would set, shows what is on screen and turns choices into clicks. Sounds, sprites
/// and images are blank placeholders.
/// </summary>
public static class Scenes
{
    public static QuestionsMap Questions;
    private static readonly List<GameObject> fireworks = new List<GameObject>();

    /// <summary>Makes the main camera, loads the questions asset and the "Interface" scene.</summary>
    public static void Start(int width = 1920, int height = 1080)
    {
        Screen.width = width;
        Screen.height = height;
        Questions = ScriptableObject.CreateInstance<QuestionsMap>();
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", "Questions.json")), Questions);
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0f, 0f, -10f);
        camera.AddComponent<Camera>();
        camera.AddComponent<EDUCam>();
        UnityEngine.Object.DontDestroyOnLoad(camera);
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene("Interface");
        Engine.RunUntilIdle();
    }

    private static void Build(Scene scene, LoadSceneMode mode)
    {
        // Built inactive, so each Awake sees its references set, as when a scene file loads.
        GameObject root = new GameObject(scene.name);
        root.SetActive(false);
        fireworks.Clear();
        if (scene.name == "Interface")
        {
            BuildInterface(root.transform);
        }
        else
        {
            BuildTestScene(root.transform);
        }
        root.SetActive(true);
    }

    private static void BuildInterface(Transform root)
    {
        Text("titlu", root, "Gramatica limbii române", 0f, 4.2f);
        Category[] categories = (Category[])Enum.GetValues(typeof(Category));
        for (int i = 0; i < categories.Length; i++)
        {
            GameObject category = Clickable(categories[i].ToString(), root, -5f + 5f * (i % 3), 2f - 2f * (i / 3));
            GameObject normal = Make("normal", category.transform);
            normal.AddComponent<SpriteRenderer>();
            Text("eticheta", normal.transform, categories[i].ToString());
            GameObject highlight = Make("evidentiat", category.transform, active: false);
            highlight.AddComponent<SpriteRenderer>();
            Text("eticheta", highlight.transform, "» " + categories[i] + " «");
            GameObject checkmark = Make("bifa", category.transform, 1f, 0f, false);
            Text("bifa", checkmark.transform, "✓ " + categories[i]);
            Add<ClickableCategory>(category, ("_normalState", normal), ("_highlightState", highlight),
                ("_progressBar", Bar("progres " + categories[i], category.transform, -0.6f)), ("_checkmark", checkmark), ("_category", categories[i]));
        }
        GameObject buyBox = Make("Cumpără", root);
        Text("text", buyBox.transform, "Cumpără jocul complet pentru toate categoriile și întrebările.");

        GameObject results = Make("Rezultate ecran", root);
        Transform resultsRoot = Make("root", results.transform, active: false).transform;
        Text("titlu", resultsRoot, "Rezultate", 0f, 3f);
        Add<UIResultsScreen>(results, ("_root", resultsRoot), ("questionMap", Questions),
            ("_closeButton", Clickable("Închide", resultsRoot, 7f, 4f)), ("_resetButton", Clickable("Resetează progresul", resultsRoot, -7f, 4f)),
            ("progressBar", Bar("progres total", resultsRoot, 1f)), ("percentageNumber", Number("procent", resultsRoot, 0f)));

        Add<SyririoInterface>(Make("Meniu", root), ("buyBox", buyBox.AddComponent<BuyBox>()), ("_resultsScreen", results.GetComponent<UIResultsScreen>()),
            ("resultsButton", Clickable("Rezultate", root, -3f, -4f)), ("testGenerateButton", Clickable("Test", root, 3f, -4f)));
    }

    private static void BuildTestScene(Transform root)
    {
        Sprite normal = Blank("normal");
        GameObject roundFireworks = Make("artificii", root, active: false);
        fireworks.Add(roundFireworks);
        GramarTestManager manager = Add<GramarTestManager>(Make("Test", root), ("fireworks", roundFireworks),
            ("questionTemplate1", Template("varianta 1", root, 4, normal)), ("questionTemplate2", Template("varianta 2", root, 2, normal)), ("questionsMap", Questions));

        GameObject confirm = Make("Confirmare ieșire", root);
        Transform confirmRoot = Make("root", confirm.transform, active: false).transform;
        Text("text", confirmRoot, "Sigur vrei să ieși din test?");
        Add<UIConfirmExitScreen>(confirm, ("_root", confirmRoot), ("_yesButton", MakeButton("Da", confirmRoot, -2f, normal)), ("_noButton", MakeButton("Nu", confirmRoot, 2f, normal)));

        GameObject completed = Make("Test finalizat", root);
        Transform completedRoot = Make("root", completed.transform, active: false).transform;
        GameObject completedFireworks = Make("artificii", completedRoot, active: false);
        fireworks.Add(completedFireworks);
        Button continueButton = MakeButton("Continuă", completedRoot, 0f, normal);
        Add<UITestCompletedScreen>(completed, ("_root", completedRoot), ("_fireworks", completedFireworks), ("_msgText", Text("mesaj", completedRoot, "")),
            ("continueButton", continueButton), ("buttonImage", continueButton.GetComponent<Image>()), ("roButtonSprite", Blank("ro")), ("mateButtonSprite", Blank("mate")));

        Add<UIGameplayScreen>(Make("Ecran", root), ("goodFXClip", new AudioClip { name = "sunet bun" }), ("badFXClip", new AudioClip { name = "sunet rău" }),
            ("testManager", manager), ("exitButton", Clickable("Ieșire", root, 7.5f, 4.3f)), ("confirmExitScreen", confirm.GetComponent<UIConfirmExitScreen>()),
            ("testCompletedScreen", completed.GetComponent<UITestCompletedScreen>()), ("questionNumberDisplay", Number("întrebarea", root, 4.5f)),
            ("totalQuestionsDisplay", Number("din", root, 4.5f)));
    }

    private static QuestionTemplate Template(string name, Transform parent, int answers, Sprite normal)
    {
        GameObject template = Make(name, parent);
        return Add<QuestionTemplate>(template, ("questionText", Text("întrebare", template.transform, "", 0f, 3f)),
            ("answersButton", Enumerable.Range(0, answers).Select(i => MakeButton("", template.transform, -4.5f + 3f * i, normal)).ToArray()),
            ("answersImages", Enumerable.Range(0, answers).Select(i => Make("imagine", template.transform, active: false).AddComponent<Image>()).ToArray()),
            ("_correctAnswerLayerSprite", Blank("corect")), ("_wrongAnswerLayerSprite", Blank("greșit")), ("_defaultAnswerSprite", normal));
    }

    private static GameObject Make(string name, Transform parent, float x = 0f, float y = 0f, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.transform.localPosition = new Vector3(x, y, 0f);
        go.SetActive(active);
        return go;
    }

    private static T Add<T>(GameObject go, params (string field, object value)[] fields) where T : Component
    {
        T component = go.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            Engine.Set(component, field, value);
        }
        return component;
    }

    private static Sprite Blank(string name) { return new Sprite { name = name }; }

    private static TMP_Text Text(string name, Transform parent, string text, float x = 0f, float y = 0f)
    {
        TMP_Text label = Make(name, parent, x, y).AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    private static GameObject Clickable(string name, Transform parent, float x, float y)
    {
        GameObject go = Make(name, parent, x, y);
        go.AddComponent<BoxCollider2D>().size = new Vector2(1.5f, 1f);
        return go;
    }

    private static Button MakeButton(string label, Transform parent, float x, Sprite normal)
    {
        GameObject go = Make("buton", parent, x, -2f);
        go.AddComponent<Image>().sprite = normal;
        Text("text", go.transform, label);
        return go.AddComponent<Button>();
    }

    private static ScalingBar Bar(string name, Transform parent, float y)
    {
        GameObject bar = Make(name, parent, 0f, y);
        return Add<ScalingBar>(bar, ("_bar", Make("umplere", bar.transform).transform));
    }

    private static ObjectSequenceNumberDisplay Number(string name, Transform parent, float y)
    {
        return Add<ObjectSequenceNumberDisplay>(Make(name, parent, 0f, y), ("_digitSprites", Enumerable.Range(0, 10).Select(d => Blank(d.ToString())).ToArray()));
    }

    private static string Label(Button button) { return button.GetComponentInChildren<TMP_Text>(true).text; }

    /// <summary>What can be clicked now: active objects with a MouseEventSystem, aimed at through
    /// the camera and pressed, and interactable Buttons, pressed.</summary>
    public static List<(string label, Action click)> Clickables()
    {
        List<(string, Action)> clickables = new List<(string, Action)>();
        foreach (MouseEventSystem target in UnityEngine.Object.FindObjectsOfType<MouseEventSystem>())
        {
            clickables.Add((target.name, () =>
            {
                Input.mousePosition = Camera.main.WorldToScreenPoint(target.transform.position);
                Input.mouseButtonDown = true;
            }));
        }
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>().Where(b => b.interactable))
        {
            clickables.Add((Label(button), () => button.onClick.Invoke()));
        }
        return clickables;
    }

    /// <summary>What a player would see now, a line each.</summary>
    public static List<string> OnScreen()
    {
        List<string> lines = new List<string> { "---- " + SceneManager.GetActiveScene().name + " ----" };
        lines.AddRange(UnityEngine.Object.FindObjectsOfType<TMP_Text>().Where(t => t.text != "" && t.transform.parent.GetComponent<Button>() == null)
            .Select(t => Regex.Replace(t.text, "<.*?>", "").Replace("\n", " ")));
        lines.AddRange(UnityEngine.Object.FindObjectsOfType<ObjectSequenceNumberDisplay>()
            .Select(n => n.name + ": " + string.Concat(n.gameObject.GetComponentsInChildren<SpriteRenderer>().Select(r => r.sprite.name))));
        lines.AddRange(UnityEngine.Object.FindObjectsOfType<ScalingBar>().Select(b => $"{b.name}: {b.percentage:0}%"));
        lines.AddRange(UnityEngine.Object.FindObjectsOfType<Image>().Where(i => i.sprite != null && i.GetComponent<Button>() == null).Select(i => "imagine: " + i.sprite.name));
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            string sprite = button.GetComponent<Image>().sprite.name;
            lines.Add("[" + Label(button) + "]" + (sprite == "corect" ? " ✔ corect" : sprite == "greșit" ? " ✘ greșit" : ""));
        }
        if (fireworks.Any(f => f != null && f.activeInHierarchy))
        {
            lines.Add("*** artificii ***");
        }
        lines.AddRange(UnityEngine.Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying).Select(s => "♪ " + s.clip.name));
        return lines;
    }
}
