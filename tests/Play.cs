using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Acts through the example's scenes and host, as a player would.</summary>
static class Play
{
    public static void Load(string scene, float seconds = 0.1f)
    {
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Run(seconds);
    }

    public static string Scene => SceneManager.GetActiveScene().name;
    public static bool Active(string name) => Host.Find(name)?.activeInHierarchy == true;
    public static string Text(string name) => Host.Find(name).GetComponent<TextMeshProUGUI>().text;
    public static string Sprite(string name) => Host.Find(name).GetComponent<Image>().sprite?.name;
    public static Vector2 Position(string name) => Host.Find(name).GetComponent<RectTransform>().anchoredPosition;
    public static Vector3 Scale(string name) => Host.Find(name).transform.localScale;

    /// <summary>What the game prints while it does the action.</summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Clicks the first choice (text or picture), waits out the popup.</summary>
    public static void Answer()
    {
        Host.Click(Active("BtnA") ? "BtnA" : "BtnGambarA");
        Engine.Run(3f);
    }

    /// <summary>The puzzle item named after the animal that the drop zone shows.</summary>
    public static string WantedAnimal()
    {
        string wanted = Sprite("DropZone");
        return char.ToUpper(wanted[0]) + wanted.Substring(1);
    }
}

/// <summary>Points the Firebase replacement at a file of the test's own while it lives.</summary>
sealed class Database : IDisposable
{
    readonly string path = Path.Combine(Path.GetTempPath(), "kuis-test-" + Guid.NewGuid() + ".json");

    public Database(string json)
    {
        if (json != null) File.WriteAllText(path, json);
        Environment.SetEnvironmentVariable("FIREBASE_DATABASE_FILE", path);
    }

    /// <summary>A question whose right answer is its first choice.</summary>
    public static string Soal(string tipe = "pilihan_ganda", string extra = "") =>
        "{\"tipe\":\"" + tipe + "\",\"pertanyaan\":\"Apa ini?\",\"gambar\":\"kucing\",\"jawaban\":\"Benar\"," +
        "\"pilihan_0\":\"Benar\",\"pilihan_1\":\"Salah\",\"pilihan_2\":\"Keliru\"" + extra + "}";

    public static string Level(string key, int count, string soal) =>
        "\"" + key + "\":[" + string.Join(",", System.Linq.Enumerable.Repeat(soal, count)) + "]";

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("FIREBASE_DATABASE_FILE", null);
        File.Delete(path);
    }
}
