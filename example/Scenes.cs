// The host's part of the four Unity scenes (Intro, MainMenu, Kuis, Puzzle): no scene files are
// written, so each builder makes in code the objects, components, inspector fields and listeners that
// the scene's scripts use, under the names that the commands reach.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;

public static class Scenes
{
    public static void Register()
    {
        // Each key is a name that SceneManager.LoadScene looks up, and the program passes its
        // first argument or Intro. A name missing from this table builds an empty scene.
        Engine.Scenes["Intro"] = Intro;
        Engine.Scenes["MainMenu"] = MainMenu;
        Engine.Scenes["Kuis"] = Kuis;
        Engine.Scenes["Puzzle"] = Puzzle;
    }

    /// <summary>
    /// Each builder runs inside LoadScene after the previous scene's root objects are destroyed, so
    /// every object is made afresh on each load.
    /// </summary>
    public static void Intro()
    {
        GameObject canvas = Kanvas();
        Obj("Judul", canvas, 0, 300, 800, 200).AddComponent<AnimasiJudul>();

        // AnimasiButton reads its rest position and scale in Awake, so Btn places it first.
        Button mulai = Btn("BtnMulai", canvas, 0, 0);
        mulai.gameObject.AddComponent<AnimasiButton>();
        // The PindahHalaman sits on the button itself, and its method becomes the click listener.
        // Host.Click calls the pointer handlers first and then onClick, so GoToMainMenu runs last.
        mulai.onClick.AddListener(mulai.gameObject.AddComponent<PindahHalaman>().GoToMainMenu);
        Button keluar = Btn("BtnKeluar", canvas, 0, -200);
        keluar.onClick.AddListener(keluar.gameObject.AddComponent<PindahHalaman>().KeluarGame);
        BtnMute(canvas);
        Obj("Navigasi", canvas).AddComponent<Navigasi>();

        // Musik, DebugLoader and Suara are roots outside the canvas. A clip or sprite whose file
        // is missing under Resources stays null.
        MusicManager musik = new GameObject("Musik").AddComponent<MusicManager>();
        musik.musikMenu = Resources.Load<AudioClip>("Audio/musik_menu");
        musik.musikGame = Resources.Load<AudioClip>("Audio/musik_game");
        new GameObject("DebugLoader").AddComponent<DebugLoader>();
        new GameObject("Suara").AddComponent<ButtonSound>();
    }

    public static void MainMenu()
    {
        GameObject canvas = Kanvas();
        // MenuManager goes on the canvas object itself, and each panel field below is filled
        // before the first frame, when Start runs.
        MenuManager menu = canvas.AddComponent<MenuManager>();

        menu.panelPilihMenu = Obj("PanelPilihMenu", canvas, 0, 0, 1920, 1080);
        // This overload of Btn adds the listener when the button is made. The lambdas below also
        // capture menu, so each category button opens the level panel with its own fixed string.
        Btn("BtnKuis", menu.panelPilihMenu, 0, 150, menu.BukaKategori);
        Btn("BtnPuzzle", menu.panelPilihMenu, 0, 0, menu.MulaiPuzzle);
        Button quit = Btn("BtnQuit", menu.panelPilihMenu, 0, -150);
        // ButtonQuit gets a reference to the Button on its own object, and no listener is added
        // here.
        quit.gameObject.AddComponent<ButtonQuit>().btnQuit = quit;

        menu.panelKategori = Obj("PanelKategori", canvas, 0, 0, 1920, 1080);
        Btn("BtnHewan", menu.panelKategori, -400, 0, () => menu.BukaLevel("Hewan"));
        Btn("BtnWarna", menu.panelKategori, 0, 0, () => menu.BukaLevel("Warna"));
        Btn("BtnBuah", menu.panelKategori, 400, 0, () => menu.BukaLevel("Buah"));
        Btn("BtnKembali", menu.panelKategori, 0, -300, menu.KembaliKeMenu);

        menu.panelLevel = Obj("PanelLevel", canvas, 0, 0, 1920, 1080);
        for (int level = 1; level <= 3; level++)
        {
            // The copy is needed because every lambda captures the same loop variable. Without it,
            // each lambda would read its value after the loop, which is 4, so all three buttons
            // would call MulaiKuis(4). The x position (level - 2) * 400 gives -400, 0 and 400.
            int dipilih = level;
            Btn("BtnLevel" + level, menu.panelLevel, (level - 2) * 400, 0, () => menu.MulaiKuis(dipilih));
        }
        Btn("BtnKembaliKategori", menu.panelLevel, 0, -300, menu.KembaliKeKategori);

        BtnMute(canvas);
        new GameObject("Suara").AddComponent<ButtonSound>();
    }

    public static void Kuis()
    {
        GameObject canvas = Kanvas();
        KuisManager kuis = canvas.AddComponent<KuisManager>();

        kuis.panelSoal = Obj("PanelSoal", canvas, 0, 0, 1920, 1080);
        kuis.frameSoal = Obj("FrameSoal", kuis.panelSoal, 0, 200, 1000, 500);
        kuis.textSoal = Teks("TextSoal", kuis.frameSoal, 0, 200);
        kuis.imageSoal = Obj("ImageSoal", kuis.frameSoal, 0, -30, 300, 300).AddComponent<Image>();
        kuis.frameSoalGambar = Obj("FrameSoalGambar", kuis.panelSoal, 0, 300, 1000, 200);
        kuis.textSoalGambar = Teks("TextSoalGambar", kuis.frameSoalGambar);
        // KuisManager rebuilds the layout of the buttons' parent and of that parent's parent.
        GameObject pilihanBox = Obj("PilihanBox", Obj("BoxPilihan", kuis.panelSoal, 0, -300, 1400, 200), 0, 0, 1400, 200);
        kuis.panelJawabanGambar = Obj("PanelJawabanGambar", kuis.panelSoal, 0, -200, 1400, 400);
        Button[] jawaban = new Button[3], jawabanGambar = new Button[3];
        TextMeshProUGUI[] teksJawaban = new TextMeshProUGUI[3];
        for (int i = 0; i < 3; i++)
        {
            // For i = 0, 1, 2 this gives A, B, C, so the objects are BtnA with TextA under it and
            // BtnGambarA. The x position (i - 1) * 450 gives -450, 0 and 450.
            string huruf = "ABC".Substring(i, 1);
            jawaban[i] = Btn("Btn" + huruf, pilihanBox, (i - 1) * 450, 0);
            teksJawaban[i] = Teks("Text" + huruf, jawaban[i].gameObject);
            jawabanGambar[i] = Btn("BtnGambar" + huruf, kuis.panelJawabanGambar, (i - 1) * 450, 0);
        }
        kuis.btnA = jawaban[0]; kuis.btnB = jawaban[1]; kuis.btnC = jawaban[2];
        kuis.textA = teksJawaban[0]; kuis.textB = teksJawaban[1]; kuis.textC = teksJawaban[2];
        kuis.btnGambarA = jawabanGambar[0]; kuis.btnGambarB = jawabanGambar[1]; kuis.btnGambarC = jawabanGambar[2];
        // The Puzzle scene also has a TextSkor and a BtnHome. Host.Find looks names up across all
        // objects, and only one scene is loaded at a time.
        kuis.textSkor = Teks("TextSkor", kuis.panelSoal, 700, 480);

        kuis.panelHasil = Obj("PanelHasil", canvas, 0, 0, 1200, 900);
        kuis.textPesan = Teks("TextPesan", kuis.panelHasil, 0, 300);
        kuis.textSkorAkhir = Teks("TextSkorAkhir", kuis.panelHasil, 0, 200);
        kuis.imgStikerHasil = Obj("ImgStikerHasil", kuis.panelHasil, 0, 0, 300, 300).AddComponent<Image>();
        kuis.stikerHasilBagus = Resources.Load<Sprite>("Stiker/hasil_bagus");
        kuis.stikerHasilKurang = Resources.Load<Sprite>("Stiker/hasil_kurang");
        kuis.btnUlang = Btn("BtnUlang", kuis.panelHasil, -400, -300);
        kuis.btnMenu = Btn("BtnMenu", kuis.panelHasil, 0, -300);
        kuis.btnNextLevel = Btn("BtnNextLevel", kuis.panelHasil, 400, -300);

        kuis.panelPopup = Obj("PanelPopup", canvas, 0, 0, 600, 600);
        kuis.imgStiker = Obj("ImgStiker", kuis.panelPopup, 0, 0, 400, 400).AddComponent<Image>();
        kuis.stikerBenar = Resources.Load<Sprite>("Stiker/benar");
        kuis.stikerSalah = Resources.Load<Sprite>("Stiker/salah");

        kuis.panelLoading = Obj("PanelLoading", canvas, 0, 0, 1920, 1080);
        kuis.textLoading = Teks("TextLoading", kuis.panelLoading);
        kuis.btnHome = Btn("BtnHome", canvas, -850, 480);
        new GameObject("Suara").AddComponent<ButtonSound>();
    }

    public static void Puzzle()
    {
        GameObject canvas = Kanvas();
        PuzzleManager puzzle = canvas.AddComponent<PuzzleManager>();

        // The drop zone's own RectTransform, Image and DropZone all go to the manager, so the
        // zone's Image shows the target animal's sprite.
        GameObject zona = Obj("DropZone", canvas, 0, 200, 300, 300);
        puzzle.dropZoneRect = zona.GetComponent<RectTransform>();
        puzzle.imageTarget = zona.AddComponent<Image>();
        zona.AddComponent<DropZone>().puzzleManager = puzzle;

        // DragItem finds its Canvas in Awake, so each item is placed under the canvas first.
        string[] hewan = { "Kucing", "Anjing", "Ayam" };
        // Both arrays follow the order of hewan, because PuzzleManager.Start pairs daftarItem[i]
        // with namaHewan[i] and sets each item's indexHewan to i.
        puzzle.daftarItem = new DragItem[hewan.Length];
        puzzle.namaHewan = new string[hewan.Length];
        for (int i = 0; i < hewan.Length; i++)
        {
            GameObject item = Obj(hewan[i], canvas, (i - 1) * 400, -300, 200, 200);
            // The Image must exist before Start, which puts the sprite from Gambar/hewan/kucing
            // (and so on) on it; TampilkanTarget then copies that sprite to the zone. The object
            // keeps the capitalised name, such as Kucing, for the drag command.
            item.AddComponent<Image>();
            puzzle.daftarItem[i] = item.AddComponent<DragItem>();
            puzzle.namaHewan[i] = hewan[i].ToLower();
        }

        puzzle.textSkor = Teks("TextSkor", canvas, 0, 480);
        Button home = Btn("BtnHome", canvas, -850, 480);
        home.onClick.AddListener(home.gameObject.AddComponent<PindahHalaman>().GoToMainMenu);
        new GameObject("Suara").AddComponent<ButtonSound>();
    }

    static GameObject Kanvas()
    {
        // The canvas is a root at full 1920 by 1080 size, so the scene load destroys it along with
        // every panel and button under it.
        GameObject canvas = Obj("Canvas", null, 0, 0, 1920, 1080);
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    /// <summary>
    /// The RectTransform is read, not added, so it must already be on each new GameObject. With no
    /// parent the object stays a root; SetParent with false keeps the local values set below.
    /// </summary>
    static GameObject Obj(string nama, GameObject induk, float x = 0, float y = 0, float lebar = 100, float tinggi = 100)
    {
        GameObject obj = new GameObject(nama);
        if (induk != null) obj.transform.SetParent(induk.transform, false);
        RectTransform rect = obj.GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(x, y);
        rect.sizeDelta = new Vector2(lebar, tinggi);
        return obj;
    }

    static Button Btn(string nama, GameObject induk, float x, float y, UnityAction onClick = null)
    {
        // Every button is 300 by 120 with an Image added before its Button. Host.Click needs an
        // active object whose Button is interactable, or it prints that it can't be clicked.
        GameObject obj = Obj(nama, induk, x, y, 300, 120);
        obj.AddComponent<Image>();
        Button button = obj.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static TextMeshProUGUI Teks(string nama, GameObject induk, float x = 0, float y = 0) =>
        Obj(nama, induk, x, y, 800, 80).AddComponent<TextMeshProUGUI>();

    static void BtnMute(GameObject canvas)
    {
        // BtnMute sits top right at (850, 480) under the same name in Intro and MainMenu, with
        // ToggleMute as its only listener.
        Button button = Btn("BtnMute", canvas, 850, 480);
        MuteButton mute = button.gameObject.AddComponent<MuteButton>();
        mute.ikonSuaraOn = Resources.Load<Sprite>("Ikon/suara_on");
        mute.ikonSuaraOff = Resources.Load<Sprite>("Ikon/suara_off");
        button.onClick.AddListener(mute.ToggleMute);
    }
}
