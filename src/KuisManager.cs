/*
 * Runs a five-question quiz loaded from Firebase Realtime Database for the category and level
 * stored in PlayerPrefs. Start checks Firebase dependencies and then calls MuatSoalDariFirebase,
 * which parses, shuffles and trims the questions before showing the first one. Each question
 * follows the same loop: TampilkanSoal, then a click into CekJawaban, then BenarDenganAudio or
 * PopupOtomatis, then TampilkanSoal again with indexSoal advanced. When indexSoal reaches
 * totalSoal, TampilkanHasil shows the score and wires buttons that reload the Kuis scene or go to
 * MainMenu. The coroutines share indexSoal, skor, jawabanBenar, clipPertanyaan and the single
 * AudioSource.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Database;
using Firebase.Extensions;
using TMPro;

public class KuisManager : MonoBehaviour
{
    [Header("Panel")]
    public GameObject panelSoal;
    public GameObject panelHasil;

    [Header("Loading")]
    public GameObject panelLoading;
    public TextMeshProUGUI textLoading;

    [Header("Elemen Soal")]
    public TextMeshProUGUI textSoal;
    public Image imageSoal;
    public Button btnA;
    public Button btnB;
    public Button btnC;
    public TextMeshProUGUI textA;
    public TextMeshProUGUI textB;
    public TextMeshProUGUI textC;
    public GameObject frameSoal;
    public GameObject frameSoalGambar;
    public TextMeshProUGUI textSoalGambar;

    [Header("Skor")]
    public TextMeshProUGUI textSkor;

    [Header("Panel Hasil")]
    public TextMeshProUGUI textPesan;
    public TextMeshProUGUI textSkorAkhir;
    public Button btnUlang;
    public Button btnMenu;
    public Button btnNextLevel;
    public Image imgStikerHasil;
    public Sprite stikerHasilBagus;
    public Sprite stikerHasilKurang;

    [Header("Popup Benar/Salah")]
    public GameObject panelPopup;
    public Image imgStiker;
    public Sprite stikerBenar;
    public Sprite stikerSalah;

    [Header("Jawaban Gambar")]
    public GameObject panelJawabanGambar;
    public Button btnGambarA;
    public Button btnGambarB;
    public Button btnGambarC;

    [Header("Navigasi")]
    public Button btnHome;

    /// <summary>
    /// Holds only the questions picked for this run, at most five, in shuffled order. It is rebuilt
    /// whenever a load succeeds.
    /// </summary>
    private List<SoalData> daftarSoal = new List<SoalData>();
    private int indexSoal = 0;
    private int skor = 0;
    /// <summary>
    /// Starts at 5 but is overwritten once the load succeeds. It can become smaller, or 0 when the
    /// category has no usable questions.
    /// </summary>
    private int totalSoal = 5;
    /// <summary>
    /// Set from the current question's jawaban each time one is shown. CekJawaban compares the
    /// clicked answer against it with an exact, case-sensitive string match.
    /// </summary>
    private string jawabanBenar = "";
    private AudioSource audioSource;
    /// <summary>
    /// Shared between TampilkanSoalCoroutine and AutoPlayPertanyaan. The delayed playback reads it
    /// only after its wait, so the clip it plays is whatever is stored at that moment.
    /// </summary>
    private AudioClip clipPertanyaan;
    /// <summary>
    /// Stored lowercased, so it forms both the Firebase key prefix and the Resources folder name,
    /// as in Gambar/hewan/....
    /// </summary>
    private string kategoriAktif = "";

    /// <summary>
    /// Stays null until the Firebase dependency check reports Available. MuatSoalDariFirebase is
    /// only called after that point.
    /// </summary>
    private DatabaseReference dbRef;

    // ========== LIST TETAP UNTUK HEWAN ==========
    private List<string> listHewan = new List<string>()
    {
        "anjing", "ayam", "babi", "bebek", "buaya", "burung", "gajah", "harimau",
        "ikan", "jerapah", "kambing", "katak", "kelinci", "kepiting", "kucing",
        "kupu-kupu", "kura", "landak", "lebah", "rubah", "rusa", "sapi", "singa", "ular", "ulat", "zebra"
    };

    // ========== LIST TETAP UNTUK ASSET WARNA ==========
    private List<string> listAssetWarna = new List<string>()
    {
        "bintang_merah", "bintang_biru", "bintang_hijau", "bintang_kuning", "bintang_orange", "bintang_ungu", "bintang_pink", "bintang_coklat", "bintang_hitam",
        "krayon_merah", "krayon_biru", "krayon_hijau", "krayon_kuning", "krayon_orange", "krayon_ungu", "krayon_pink", "krayon_coklat",
        "lingkaran_merah", "lingkaran_biru", "lingkaran_hijau", "lingkaran_kuning", "lingkaran_orange", "lingkaran_ungu", "lingkaran_pink", "lingkaran_coklat",
        "persegi_merah", "persegi_biru", "persegi_hijau", "persegi_kuning", "persegi_orange", "persegi_ungu", "persegi_pink", "persegi_coklat",
        "segitiga_merah", "segitiga_biru", "segitiga_hijau", "segitiga_kuning", "segitiga_orange", "segitiga_ungu", "segitiga_pink", "segitiga_coklat",
        "tomat", "matahari", "rumput", "payung_biru", "payung_merah", "pita", "terong", "balon", "kursi", "pelampung"
    };

    /// <summary>
    /// Reuses an AudioSource on this object if one is present, otherwise adds one. All question,
    /// answer and feedback sounds play through it.
    /// </summary>
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
            audioSource = gameObject.AddComponent<AudioSource>();

        kategoriAktif = PlayerPrefs.GetString("kategori", "Hewan");
        kategoriAktif = kategoriAktif.ToLower();

        if (btnHome != null)
        {
            // Clears old listeners before adding the handler, so the button never fires
            // KembaliKeMenu twice.
            btnHome.onClick.RemoveAllListeners();
            btnHome.onClick.AddListener(KembaliKeMenu);
        }

        // Hides every quiz panel while loading, so nothing can be clicked before daftarSoal is
        // filled.
        panelHasil.SetActive(false);
        panelSoal.SetActive(false);
        panelPopup.SetActive(false);
        panelJawabanGambar.SetActive(false);
        frameSoalGambar.SetActive(false);

        if (panelLoading != null) panelLoading.SetActive(true);
        if (textLoading != null) textLoading.text = "Memuat soal...";

        // The callback runs on Unity's main thread, which is needed because it touches UI objects
        // and starts the load.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWithOnMainThread(task =>
        {
            if (task.Result == DependencyStatus.Available)
            {
                dbRef = FirebaseDatabase.DefaultInstance.RootReference;
                Debug.Log("✅ Firebase siap!");
                MuatSoalDariFirebase();
            }
            else
            {
                Debug.LogError("❌ Firebase gagal: " + task.Result.ToString());
                if (textLoading != null)
                    textLoading.text = "Gagal konek ke server.\nCek koneksi internet!";
            }
        });
    }

    void MuatSoalDariFirebase()
    {
        int levelAktif = PlayerPrefs.GetInt("level", 1);
        // Builds the database key from the lowercased category and the level. For example,
        // category "Warna" at level 2 reads soal/warna_level2.
        string kunci = kategoriAktif + "_level" + levelAktif.ToString();

        Debug.Log($"📡 Mengambil soal dari Firebase: soal/{kunci}");

        dbRef.Child("soal").Child(kunci).GetValueAsync().ContinueWithOnMainThread(task =>
        {
            if (task.IsFaulted || task.IsCanceled)
            {
                Debug.LogError("❌ Gagal ambil data dari Firebase: " + task.Exception?.ToString());
                if (textLoading != null)
                    textLoading.text = "Gagal memuat soal.\nCek koneksi internet!";
                return;
            }

            DataSnapshot snapshot = task.Result;
            if (!snapshot.Exists)
            {
                Debug.LogError($"❌ Data tidak ditemukan di Firebase: soal/{kunci}");
                if (textLoading != null)
                    textLoading.text = "Data soal tidak ditemukan!";
                return;
            }

            List<SoalData> semua = new List<SoalData>();
            foreach (DataSnapshot child in snapshot.Children)
            {
                SoalData s = new SoalData();
                // Any field missing on the server falls back to a default. The id falls back to 0,
                // tipe to pilihan_ganda, and text fields to an empty string.
                s.id = child.Child("id").Value != null ? int.Parse(child.Child("id").Value.ToString()) : 0;
                s.tipe = child.Child("tipe").Value?.ToString() ?? "pilihan_ganda";
                s.pertanyaan = child.Child("pertanyaan").Value?.ToString() ?? "";
                s.gambar = child.Child("gambar").Value?.ToString() ?? "";
                s.audio_pertanyaan = child.Child("audio_pertanyaan").Value?.ToString() ?? "";
                s.audio_jawaban = child.Child("audio_jawaban").Value?.ToString() ?? "";
                s.jawaban = child.Child("jawaban").Value?.ToString() ?? "";
                // Always holds three entries, even when some are empty. The image-answer buttons
                // also rely on this array, since their click compares pilihan[i] rather than the
                // image name.
                s.pilihan = new string[] {
                    child.Child("pilihan_0").Value?.ToString() ?? "",
                    child.Child("pilihan_1").Value?.ToString() ?? "",
                    child.Child("pilihan_2").Value?.ToString() ?? ""
                };

                // Image choices are read only when pilihan_gambar_0 exists. Otherwise the array is
                // empty, and TampilkanSoalCoroutine then skips setting up the image buttons.
                if (child.Child("pilihan_gambar_0").Exists)
                {
                    s.pilihan_gambar = new string[] {
                        child.Child("pilihan_gambar_0").Value?.ToString() ?? "",
                        child.Child("pilihan_gambar_1").Value?.ToString() ?? "",
                        child.Child("pilihan_gambar_2").Value?.ToString() ?? ""
                    };
                }
                else
                {
                    s.pilihan_gambar = new string[0];
                }

                // Skip soal suara_hewan
                if (s.tipe == "suara_hewan") continue;

                semua.Add(s);
            }

            // Fisher–Yates shuffle. Range(0, i + 1) excludes its upper bound, so r is in 0..i.
            // With 8 questions, i runs from 7 down to 1, and each position swaps with a random
            // earlier-or-same index.
            for (int i = semua.Count - 1; i > 0; i--)
            {
                int r = UnityEngine.Random.Range(0, i + 1);
                SoalData temp = semua[i]; semua[i] = semua[r]; semua[r] = temp;
            }

            daftarSoal.Clear();
            indexSoal = 0; skor = 0;
            // Takes the first five shuffled questions, or all of them if fewer exist. With 3
            // questions, totalSoal becomes 3 and the maximum score becomes 30.
            totalSoal = Mathf.Min(5, semua.Count);
            for (int i = 0; i < totalSoal; i++) daftarSoal.Add(semua[i]);

            Debug.Log($"✅ Soal berhasil dimuat: {totalSoal} soal dari Firebase");

            if (panelLoading != null) panelLoading.SetActive(false);
            panelSoal.SetActive(true);
            TampilkanSoal();
        });
    }

    /// <summary>
    /// Picks the image subfolder for the warna category by checking the colour list first, then the
    /// animal list. Any name in neither list goes to buah. For example, "tomat" gives "warna", and
    /// "kucing" gives "hewan".
    /// </summary>
    string DeteksiFolderGambar(string namaFile)
    {
        if (listAssetWarna.Contains(namaFile))
            return "warna";
        if (listHewan.Contains(namaFile))
            return "hewan";
        return "buah";
    }

    void TampilkanSoal()
    {
        // Also covers an empty question set: with totalSoal 0, the results panel appears straight
        // after loading.
        if (indexSoal >= totalSoal) { TampilkanHasil(); return; }
        StartCoroutine(TampilkanSoalCoroutine());
    }

    IEnumerator TampilkanSoalCoroutine()
    {
        // Copies the current question into a local so later frames of this coroutine keep using
        // the same question.
        SoalData s = daftarSoal[indexSoal];
        jawabanBenar = s.jawaban;

        bool adaPilihanGambar = (s.tipe == "pilihan_gambar");
        // Only pilihan_ganda and drag_drop questions with a non-empty gambar name load a question
        // image. pilihan_gambar questions show images on the answer buttons instead.
        bool adaGambar = (s.tipe == "pilihan_ganda" || s.tipe == "drag_drop") && !string.IsNullOrEmpty(s.gambar);

        // Hides every answer control first, then waits one frame, so leftovers from the previous
        // question are gone before the new layout is shown.
        btnA.gameObject.SetActive(false);
        btnB.gameObject.SetActive(false);
        btnC.gameObject.SetActive(false);
        panelJawabanGambar.SetActive(false);
        imageSoal.gameObject.SetActive(false);
        frameSoal.SetActive(false);
        frameSoalGambar.SetActive(false);

        yield return null;

        textSoal.text = s.pertanyaan;
        textSoalGambar.text = s.pertanyaan;

        // The two question frames are mutually exclusive. Image-answer questions use
        // frameSoalGambar and all other types use frameSoal.
        frameSoal.SetActive(!adaPilihanGambar);
        frameSoalGambar.SetActive(adaPilihanGambar);

        if (adaPilihanGambar)
        {
            panelJawabanGambar.SetActive(true);
        }
        else
        {
            btnA.gameObject.SetActive(true);
            btnB.gameObject.SetActive(true);
            btnC.gameObject.SetActive(true);
        }

        yield return null;

        if (adaGambar)
        {
            // Only the warna category mixes assets from several folders. Every other category
            // loads from the folder named after itself.
            string folderGambar = kategoriAktif == "warna" ? DeteksiFolderGambar(s.gambar) : kategoriAktif;
            Sprite sp = Resources.Load<Sprite>($"Gambar/{folderGambar}/{s.gambar}");
            // When the sprite is missing, imageSoal stays hidden from the earlier reset and a
            // warning is logged.
            if (sp != null) { imageSoal.sprite = sp; imageSoal.gameObject.SetActive(true); }
            else Debug.LogWarning($"⚠️ Gambar tidak ditemukan: Gambar/{folderGambar}/{s.gambar}");
        }

        if (adaPilihanGambar && s.pilihan_gambar != null && s.pilihan_gambar.Length >= 3)
        {
            Button[] btns = { btnGambarA, btnGambarB, btnGambarC };
            for (int i = 0; i < 3; i++)
            {
                Image imgBtn = btns[i].GetComponent<Image>();
                // Each button's sprite is kept unchanged when the named image is missing, so it
                // can still show the previous question's picture.
                string namaGambar = s.pilihan_gambar[i];
                string folderGambar = kategoriAktif == "warna" ? DeteksiFolderGambar(namaGambar) : kategoriAktif;
                Sprite sp = Resources.Load<Sprite>($"Gambar/{folderGambar}/{namaGambar}");
                if (sp != null) imgBtn.sprite = sp;
                // Copies the answer into a per-iteration local. A lambda capturing the loop
                // variable i would see 3 at click time and go out of range.
                string jwb = s.pilihan[i];
                btns[i].onClick.RemoveAllListeners();
                btns[i].onClick.AddListener(() => CekJawaban(jwb));
                btns[i].interactable = true;
            }
        }

        if (!adaPilihanGambar)
        {
            textA.text = s.pilihan != null && s.pilihan.Length > 0 ? s.pilihan[0] : "-";
            textB.text = s.pilihan != null && s.pilihan.Length > 1 ? s.pilihan[1] : "-";
            textC.text = s.pilihan != null && s.pilihan.Length > 2 ? s.pilihan[2] : "-";
            btnA.onClick.RemoveAllListeners(); btnB.onClick.RemoveAllListeners(); btnC.onClick.RemoveAllListeners();
            // The listeners read the label text when clicked, so the string checked is exactly
            // what the player sees. That is "-" when a choice index is absent.
            btnA.onClick.AddListener(() => CekJawaban(textA.text));
            btnB.onClick.AddListener(() => CekJawaban(textB.text));
            btnC.onClick.AddListener(() => CekJawaban(textC.text));
            btnA.interactable = true; btnB.interactable = true; btnC.interactable = true;

            // Waits a frame so the new labels are applied, then rebuilds the choice container and
            // its parent. This lets the buttons resize to fit the new text.
            yield return null;
            Canvas.ForceUpdateCanvases();
            RectTransform pilihanBoxUI = btnA.transform.parent.GetComponent<RectTransform>();
            if (pilihanBoxUI != null)
                LayoutRebuilder.ForceRebuildLayoutImmediate(pilihanBoxUI);
            if (pilihanBoxUI != null && pilihanBoxUI.parent != null)
            {
                RectTransform boxPilihan = pilihanBoxUI.parent.GetComponent<RectTransform>();
                if (boxPilihan != null)
                    LayoutRebuilder.ForceRebuildLayoutImmediate(boxPilihan);
            }
        }

        clipPertanyaan = null;
        if (!string.IsNullOrEmpty(s.audio_pertanyaan))
        {
            clipPertanyaan = Resources.Load<AudioClip>("Audio/" + s.audio_pertanyaan);
            // Started by name so that CekJawaban can cancel it with
            // StopCoroutine("AutoPlayPertanyaan") if the player answers within the 0.5 second
            // delay.
            if (clipPertanyaan != null) StartCoroutine("AutoPlayPertanyaan");
        }

        textSkor.text = "Skor: " + skor.ToString();
        Debug.Log($"📝 Soal {indexSoal + 1} | Tipe: {s.tipe} | Jawaban: {s.jawaban}");
    }

    IEnumerator AutoPlayPertanyaan()
    {
        yield return new WaitForSeconds(0.5f);
        if (clipPertanyaan != null) { audioSource.Stop(); audioSource.clip = clipPertanyaan; audioSource.Play(); }
    }

    /// <summary>
    /// Disables all six answer buttons right away so a second click cannot score twice or start a
    /// second popup. PopupOtomatis re-enables them.
    /// </summary>
    void CekJawaban(string jawaban)
    {
        btnA.interactable = false; btnB.interactable = false; btnC.interactable = false;
        btnGambarA.interactable = false; btnGambarB.interactable = false; btnGambarC.interactable = false;
        audioSource.Stop();
        StopCoroutine("AutoPlayPertanyaan");

        if (jawaban == jawabanBenar)
        {
            // Each correct answer is worth 10 points, matching maxSkor = totalSoal * 10 in
            // TampilkanHasil.
            skor += 10;
            textSkor.text = "Skor: " + skor.ToString();
            Debug.Log("✅ Benar! Skor: " + skor.ToString());
            StartCoroutine(BenarDenganAudio());
        }
        else
        {
            Debug.Log("❌ Salah! Jawaban benar: " + jawabanBenar);
            StartCoroutine(PopupOtomatis(false));
        }
    }

    IEnumerator BenarDenganAudio()
    {
        // Still reads indexSoal for the question just answered, because indexSoal only advances
        // later in PopupOtomatis.
        SoalData s = daftarSoal[indexSoal];
        if (!string.IsNullOrEmpty(s.audio_jawaban))
        {
            AudioClip clip = Resources.Load<AudioClip>("Audio/" + s.audio_jawaban);
            // Waits for the answer clip plus 0.3 seconds before the popup, so a 2.0 second clip
            // delays it by 2.3 seconds. A named but missing clip waits 0.8 seconds, and no clip
            // name waits 0.5 seconds.
            if (clip != null) { audioSource.PlayOneShot(clip); yield return new WaitForSeconds(clip.length + 0.3f); }
            else yield return new WaitForSeconds(0.8f);
        }
        else yield return new WaitForSeconds(0.5f);
        StartCoroutine(PopupOtomatis(true));
    }

    IEnumerator PopupOtomatis(bool benar)
    {
        panelPopup.SetActive(true);
        imgStiker.sprite = benar ? stikerBenar : stikerSalah;
        string namaSuara = benar ? "suara_benar" : "suara_salah";
        AudioClip clipSuara = Resources.Load<AudioClip>("Audio/" + namaSuara);
        if (clipSuara != null) audioSource.PlayOneShot(clipSuara);

        // The sticker and feedback sound stay up for a fixed 1.5 seconds, whether the answer was
        // right or wrong.
        yield return new WaitForSeconds(1.5f);

        panelPopup.SetActive(false);

        btnA.gameObject.SetActive(false);
        btnB.gameObject.SetActive(false);
        btnC.gameObject.SetActive(false);

        // Restores interactability here while the text buttons are hidden. TampilkanSoalCoroutine
        // decides which set to show for the next question.
        btnA.interactable = true; btnB.interactable = true; btnC.interactable = true;
        btnGambarA.interactable = true; btnGambarB.interactable = true; btnGambarC.interactable = true;
        panelJawabanGambar.SetActive(false);

        yield return null;

        // Advancing the index and calling TampilkanSoal is the only step that moves the quiz
        // forward. After the last question, the same call leads to TampilkanHasil.
        indexSoal++;
        TampilkanSoal();
    }

    void TampilkanHasil()
    {
        panelSoal.SetActive(false);
        panelHasil.SetActive(true);
        // The maximum follows the number of questions actually used, so five questions give 50.
        int maxSkor = totalSoal * 10;
        textSkorAkhir.text = "Skor Akhir : " + skor.ToString() + " / " + maxSkor.ToString();

        // The threshold is a fixed 30, independent of maxSkor. With three questions all must be
        // right, and with five, three correct answers are enough.
        bool bagus = skor >= 30;
        if (textPesan != null)
            textPesan.text = bagus ? "Hebat! Kamu Luar Biasa!" : "Jangan Menyerah! Coba Lagi!";
        if (imgStikerHasil != null)
        {
            Sprite s = bagus ? stikerHasilBagus : stikerHasilKurang;
            if (s != null) imgStikerHasil.sprite = s;
        }

        // Reads the level again here, and the next-level button appears only for levels below 3.
        // For example, level 2 shows it and stores 3, while level 3 hides it.
        int level = PlayerPrefs.GetInt("level", 1);
        btnNextLevel.gameObject.SetActive(level < 3);

        btnUlang.onClick.RemoveAllListeners();
        btnMenu.onClick.RemoveAllListeners();
        btnNextLevel.onClick.RemoveAllListeners();

        // Reloading the Kuis scene runs Start again, which fetches and reshuffles questions for
        // the same stored level.
        btnUlang.onClick.AddListener(() => SceneManager.LoadScene("Kuis"));

        btnMenu.onClick.AddListener(() => SceneManager.LoadScene("MainMenu"));

        btnNextLevel.onClick.AddListener(() =>
        {
            // Stores the next level before reloading, so MuatSoalDariFirebase reads the new key,
            // for example hewan_level2 after hewan_level1.
            PlayerPrefs.SetInt("level", level + 1);
            SceneManager.LoadScene("Kuis");
        });
    }

    /// <summary>
    /// Bound to btnHome in Start, and leaves the quiz at any point by loading the MainMenu scene.
    /// </summary>
    public void KembaliKeMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
