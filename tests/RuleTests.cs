/*
 * Checks the quiz scoring rules and its error paths against a database file written for each test,
 * and also the puzzle's rejected drops and the single music manager. Each quiz test builds JSON
 * with Database.Soal and Database.Level, whose questions have their first choice right. It then
 * stores the category and level in PlayerPrefs and loads Kuis through Quiz. A Database object
 * points the game at its file only inside its using block.
 */
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules and error paths that the quiz, the puzzle and the music rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// The prefs are written before Load so that the scene finds them when it loads.
    /// </summary>
    static void Quiz(string kategori, int level)
    {
        PlayerPrefs.SetString("kategori", kategori);
        PlayerPrefs.SetInt("level", level);
        Load("Kuis");
    }

    [Theory]
    [InlineData(6, 0, "5 soal", "Skor Akhir : 50 / 50")]
    [InlineData(1, 1, "1 soal", "Skor Akhir : 10 / 10")]
    public void AtMostFiveQuestionsAndSuaraHewanIsSkipped(int usable, int suaraHewan, string loaded, string result)
    {
        // TrimEnd drops the level's closing bracket so that a suara_hewan question can join the
        // same array. For (6, 0), six usable questions give five loaded and 50 / 50. For (1, 1),
        // the suara_hewan question is skipped, leaving one question and 10 / 10.
        using (new Database("{\"soal\":{" + Database.Level("hewan_level1", usable, Database.Soal()).TrimEnd(']') +
            (suaraHewan > 0 ? "," + Database.Soal("suara_hewan") : "") + "]}}"))
        {
            string output = Output(() => Quiz("Hewan", 1));
            Assert.Contains("berhasil dimuat: " + loaded, output);
            // The loop stops early once the question panel closes, as it does with a single
            // question.
            for (int i = 0; i < 5 && Active("PanelSoal"); i++) Answer();
            Assert.Equal(result, Text("TextSkorAkhir"));
        }
    }

    [Theory]
    [InlineData(3, "Skor Akhir : 30 / 50", "Hebat! Kamu Luar Biasa!", "hasil_bagus")]
    [InlineData(2, "Skor Akhir : 20 / 50", "Jangan Menyerah! Coba Lagi!", "hasil_kurang")]
    public void RightAnswersAddTenAndTheMessageChangesAtThirty(int right, string score, string message, string sticker)
    {
        using (new Database("{\"soal\":{" + Database.Level("hewan_level1", 5, Database.Soal()) + "}}"))
        {
            Quiz("Hewan", 1);
            for (int i = 0; i < 5; i++)
            {
                // The first choice is always right in these questions, so BtnA answers correctly
                // and BtnB wrongly.
                Host.Click(i < right ? "BtnA" : "BtnB");
                // The sticker is checked 0.6 seconds after the click; the following 2.4 seconds
                // make up the three seconds that Answer also waits.
                Engine.Run(0.6f);
                Assert.Equal(i < right ? "benar" : "salah", Sprite("ImgStiker"));
                Engine.Run(2.4f);
            }
            // Three right answers give 30 points and the first message and sticker; two give 20
            // and the second, so the threshold lies between them.
            Assert.Equal((score, message, sticker), (Text("TextSkorAkhir"), Text("TextPesan"), Sprite("ImgStikerHasil")));
        }
    }

    [Fact]
    public void NextLevelRaisesTheSavedLevelAndIsHiddenOnLevelThree()
    {
        string soal = Database.Soal();
        // Only levels 1 and 3 exist. Level 2 is checked just by the path that Next Level requests.
        using (new Database("{\"soal\":{" + Database.Level("hewan_level1", 1, soal) + "," + Database.Level("hewan_level3", 1, soal) + "}}"))
        {
            Quiz("Hewan", 3);
            Answer();
            Assert.False(Active("BtnNextLevel"));
            Host.Click("BtnMenu");
            Assert.Equal("MainMenu", Scene);

            Quiz("Hewan", 1);
            Answer();
            // From level 1, Next Level requests hewan_level2 and stores level 2, even though the
            // file has no such level.
            Assert.Contains("soal/hewan_level2", Output(() => { Host.Click("BtnNextLevel"); Engine.Run(0.1f); }));
            Assert.Equal(2, PlayerPrefs.GetInt("level", 0));
        }
    }

    [Fact]
    public void PictureAnswersAreJudgedByTheirChoiceAndWarnaFindsPicturesInEveryFolder()
    {
        // The answer Hijau is the second choice here, so only BtnGambarB can score.
        using (new Database("{\"soal\":{\"warna_level1\":[{\"tipe\":\"pilihan_gambar\",\"pertanyaan\":\"Mana yang hijau?\"," +
            "\"jawaban\":\"Hijau\",\"pilihan_0\":\"Merah\",\"pilihan_1\":\"Hijau\",\"pilihan_2\":\"Kuning\"," +
            "\"pilihan_gambar_0\":\"bintang_merah\",\"pilihan_gambar_1\":\"katak\",\"pilihan_gambar_2\":\"pisang\"}]}}"))
        {
            Quiz("Warna", 1);
            Assert.Equal("Mana yang hijau?", Text("TextSoalGambar"));
            Assert.False(Active("BtnA"));
            Assert.Equal(("bintang_merah", "katak", "pisang"), (Sprite("BtnGambarA"), Sprite("BtnGambarB"), Sprite("BtnGambarC")));
            Host.Click("BtnGambarB");
            Assert.Equal("Skor: 10", Text("TextSkor"));
        }
    }

    [Fact]
    public void NarrationPlaysAfterTheQuestionAndTheAnswerBeforeThePopup()
    {
        string extra = ",\"audio_pertanyaan\":\"tanya_kucing\",\"audio_jawaban\":\"jawab_kucing\"";
        using (new Database("{\"soal\":{" + Database.Level("hewan_level1", 1, Database.Soal(extra: extra)) + "}}"))
        {
            Quiz("Hewan", 1);
            Assert.Equal("kucing", Sprite("ImageSoal"));
            Assert.Contains("🔊 tanya_kucing", Output(() => Engine.Run(0.5f)));
            string output = Output(() => { Host.Click("BtnA"); Engine.Run(0.5f); });
            Assert.True(output.IndexOf("jawab_kucing") < output.IndexOf("suara_benar"), output);
            Assert.True(Active("PanelPopup"));
        }
    }

    /// <summary>
    /// With null no file is written, yet the variable still points at the missing path. A broken
    /// file and a file without levels give the other two messages.
    /// </summary>
    [Theory]
    [InlineData(null, "Gagal konek ke server.\nCek koneksi internet!")]
    [InlineData("{ soal", "Gagal memuat soal.\nCek koneksi internet!")]
    [InlineData("{\"soal\":{}}", "Data soal tidak ditemukan!")]
    public void DatabaseErrorsAreShownOnTheLoadingPanel(string json, string shown)
    {
        using (new Database(json))
        {
            Quiz("Buah", 2);
            Assert.Equal(shown, Text("TextLoading"));
            Assert.False(Active("PanelSoal"));
        }
    }

    [Fact]
    public void PuzzleSendsAWrongOrOutsideDropBackAndLetsItBeDraggedAgain()
    {
        Load("Puzzle");
        string right = WantedAnimal();
        // Any animal other than the wanted one serves as the wrong drop.
        string wrong = right == "Kucing" ? "Anjing" : "Kucing";
        Vector2 start = Position(wrong);
        Assert.Contains("suara_salah", Output(() => Host.Drag(wrong, "DropZone")));
        Assert.Equal(start, Position(wrong));
        start = Position(right);
        // A drop on TextSkor counts as outside the drop zone: the item returns and the score stays
        // 0. The same item can then still score.
        Host.Drag(right, "TextSkor");
        Assert.Equal((start, "Skor: 0"), (Position(right), Text("TextSkor")));
        Host.Drag(right, "DropZone");
        Assert.Equal("Skor: 10", Text("TextSkor"));
    }

    [Fact]
    public void OneMusicManagerLastsAcrossScenesAndTheDuplicateIsDestroyed()
    {
        // Loading Intro again after Puzzle repeats the scene's setup. The first manager must stay
        // the instance, and only one may exist, inactive ones included.
        Load("Intro");
        MusicManager first = MusicManager.instance;
        Load("Puzzle");
        Load("Intro");
        Assert.Same(first, MusicManager.instance);
        Assert.Single(Object.FindObjectsOfType<MusicManager>(true));
    }
}
