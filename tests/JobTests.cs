/*
 * Drives the example's scenes as a player would, through the Play helpers: each test loads a
 * scene, then clicks, drags, hovers or sends messages to objects found by name through Host. It
 * advances Engine time and checks texts, sprites, active panels, positions, scales, music and
 * console output. Play.Load registers the scenes and runs 0.1 seconds unless told otherwise, so
 * most checks see the state after the first frames. Scene changes started by a click run no
 * frames, so the tests run the engine themselves where they need to.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>One short test for each job, through the example's scenes and the shipped database.</summary>
public class JobTests
{
    [Fact]
    public void QuizRoundFromTheMenuEndsWithTheResultAndRetries()
    {
        Load("MainMenu");
        foreach (string button in new[] { "BtnKuis", "BtnHewan", "BtnLevel1" }) Host.Click(button);
        // The click loads the scene without the frames that Play.Load would run, so 0.1 seconds
        // are run here before the first checks.
        Engine.Run(0.1f);
        Assert.Equal("Kuis", Scene);
        Assert.Equal("Skor: 0", Text("TextSkor"));
        // Which choices are right depends on the shipped database, so only the form of the final
        // score is checked; 50 is the score for five right answers at ten each.
        for (int i = 0; i < 5; i++) Answer();
        Assert.False(Active("PanelSoal"));
        Assert.Matches(new Regex(@"^Skor Akhir : \d+ / 50$"), Text("TextSkorAkhir"));

        Host.Click("BtnUlang");
        Engine.Run(0.1f);
        Assert.True(Active("PanelSoal"));
        // BtnHome changes the scene at once; no frames are run before the check.
        Host.Click("BtnHome");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void MainMenuShowsOnePanelAtATimeAndSavesTheChoice()
    {
        Load("MainMenu");
        string[] panels = { "PanelPilihMenu", "PanelKategori", "PanelLevel" };
        // Asserts, for each of the three panels, that it is active exactly when it is the named
        // one.
        void Only(string panel) { foreach (string p in panels) Assert.Equal(p == panel, Active(p)); }
        Only("PanelPilihMenu");
        Host.Click("BtnKuis");
        Only("PanelKategori");
        Host.Click("BtnKembali");
        Only("PanelPilihMenu");
        Host.Click("BtnKuis");
        Host.Click("BtnWarna");
        Only("PanelLevel");
        Assert.Equal("Warna", PlayerPrefs.GetString("kategori", ""));
        Host.Click("BtnKembaliKategori");
        Only("PanelKategori");
        Host.Click("BtnBuah");
        Host.Click("BtnLevel2");
        // Choosing a category stores it in PlayerPrefs, and a level button stores the level and
        // opens the quiz at once.
        Assert.Equal(("Kuis", "Buah", 2), (Scene, PlayerPrefs.GetString("kategori", ""), PlayerPrefs.GetInt("level", 0)));

        // A fresh MainMenu load is needed because the previous click left the quiz scene active.
        Load("MainMenu");
        Host.Click("BtnPuzzle");
        Assert.Equal("Puzzle", Scene);
    }

    [Fact]
    public void PuzzleRightAnimalScoresAndTheNextOneIsAskedFor()
    {
        Load("Puzzle");
        // WantedAnimal reads the drop zone's sprite, so the test drags whichever animal this round
        // asks for.
        string item = WantedAnimal();
        Vector2 start = Position(item);
        Host.Drag(item, "DropZone");
        Assert.Equal("Skor: 10", Text("TextSkor"));
        Assert.Equal(Position("DropZone"), Position(item));
        // After 1.6 seconds the next animal is announced on the console and the dragged item is
        // back at its start position.
        string output = Output(() => Engine.Run(1.6f));
        Assert.Contains("🎯 Cari hewan", output);
        Assert.Equal(start, Position(item));
    }

    [Fact]
    public void MusicFollowsTheSceneAndObeysVolumePauseAndResume()
    {
        Load("Intro");
        // The source is taken from the persistent manager, so the same AudioSource is checked
        // across every scene load below.
        AudioSource music = MusicManager.instance.GetComponent<AudioSource>();
        Assert.Equal("musik_menu", music.clip.name);
        Load("Kuis");
        Assert.Equal("musik_game", music.clip.name);
        Host.Send("Musik", "SetVolume", "0.5");
        Assert.Equal(0.5f, music.volume);
        Host.Send("Musik", "PauseMusik", null);
        Assert.False(music.isPlaying);
        Host.Send("Musik", "ResumeMusik", null);
        Assert.True(music.isPlaying);
        Load("MainMenu");
        Assert.Equal("musik_menu", music.clip.name);
    }

    [Fact]
    public void MuteSwapsTheIconAndTheNextSceneReadsIt()
    {
        Load("Intro");
        Host.Click("BtnMute");
        // Muting sets the listener volume to 0, swaps the icon and stores 1 under isMute; the next
        // scene's button must show that state.
        Assert.Equal((0f, "suara_off", 1), (AudioListener.volume, Sprite("BtnMute"), PlayerPrefs.GetInt("isMute", 0)));
        Load("MainMenu");
        Assert.Equal((0f, "suara_off"), (AudioListener.volume, Sprite("BtnMute")));
        Host.Click("BtnMute");
        Assert.Equal((1f, "suara_on", 0), (AudioListener.volume, Sprite("BtnMute"), PlayerPrefs.GetInt("isMute", 0)));
    }

    [Fact]
    public void EveryButtonOfTheSceneClicks()
    {
        string output = Output(() => Load("MainMenu"));
        // The count in this log line depends on the buttons in the shipped MainMenu scene, so
        // editing that scene changes the expected text.
        Assert.Contains("ButtonSound siap, 12 tombol ditemukan", output);
        Assert.Contains("🔊 suara_klik", Output(() => Host.Click("BtnKuis")));
    }

    [Fact]
    public void ButtonPopsInBobsGrowsOnHoverAndBouncesBack()
    {
        // Loading with 0 seconds lets the pop-in be seen from its start: a scale below 0.2, then
        // about full size after 0.6 seconds.
        Load("Intro", 0f);
        Assert.True(Scale("BtnMulai").x < 0.2f);
        Engine.Run(0.6f);
        Assert.InRange(Scale("BtnMulai").x, 0.97f, 1.03f);
        Assert.NotEqual(0f, Position("BtnMulai").y);

        Host.Hover("BtnMulai");
        Engine.Run(0.5f);
        Assert.True(Scale("BtnMulai").x > 1.1f);

        // No scene change and no idle bob; the pointer stays over the button, so it grows again after the bounce.
        Host.Find("BtnMulai").GetComponent<Button>().onClick.RemoveAllListeners();
        Host.Find("BtnMulai").GetComponent<AnimasiButton>().idleAktif = false;
        Host.Click("BtnMulai");
        // About 0.06 seconds after the click the button is below full size; 0.8 seconds later the
        // hover growth is back.
        Engine.Run(0.06f);
        Assert.True(Scale("BtnMulai").x < 1f);
        Engine.Run(0.8f);
        Assert.True(Scale("BtnMulai").x > 1.1f);
    }

    [Fact]
    public void TitleRisesInThenBobsTiltsAndPulses()
    {
        Load("Intro", 0f);
        // A single 0.02-second frame shows the title still low and tiny, before its rise.
        Engine.Frame(0.02f);
        Assert.True(Position("Judul").y < 1f && Scale("Judul").x < 0.1f);
        Engine.Run(0.8f);
        // After the rise the title sits near y = 300 at about full size; the ranges leave room for
        // the bob and the pulse.
        Assert.InRange(Position("Judul").y, 285f, 315f);
        Assert.InRange(Scale("Judul").x, 0.95f, 1.05f);
        Vector2 before = Position("Judul");
        Engine.Run(0.3f);
        Assert.NotEqual(before, Position("Judul"));
        Assert.NotEqual(0f, Host.Find("Judul").transform.localRotation.eulerAngles.z);
    }

    [Fact]
    public void NavigationLoadsTheNamedScenes()
    {
        Load("Intro");
        Host.Click("BtnMulai");
        Assert.Equal("MainMenu", Scene);
        Load("Intro");
        Host.Send("Navigasi", "GoToMateri", null);
        Assert.Equal("Materi", Scene);
    }

    [Fact]
    public void QuitButtonsAndNavigasiQuitTheGame()
    {
        // The counter is detached before the assertion so that it does not count quits from later
        // tests. The three quits come from BtnQuit in MainMenu, BtnKeluar in Intro and the Keluar
        // message.
        int quits = 0;
        System.Action counter = () => quits++;
        Application.quitting += counter;
        Load("MainMenu");
        Host.Click("BtnQuit");
        Load("Intro");
        Host.Click("BtnKeluar");
        Host.Send("Navigasi", "Keluar", null);
        Application.quitting -= counter;
        Assert.Equal(3, quits);
    }

    [Fact]
    public void StartUpCheckLogsTheQuizFileAndEachSprite()
    {
        // The start-up check runs while Intro loads, so the output is captured around Load.
        string output = Output(() => Load("Intro"));
        Assert.Contains("✅ JSON ketemu!", output);
        Assert.Contains("🖼️ Sprite: kucing", output);
    }
}
