/*
 * Logs at startup whether the text asset at Soal/hewan loads from Resources, and lists the name of
 * every sprite under Resources/Gambar.
 */
using UnityEngine;

public class DebugLoader : MonoBehaviour
{
    void Start()
    {
        // Cek JSON
        TextAsset json = Resources.Load<TextAsset>("Soal/hewan");
        Debug.Log(json != null ? "✅ JSON ketemu!" : "❌ JSON tidak ketemu!");

        // Cek semua sprite di folder Gambar
        Sprite[] semuaSprite = Resources.LoadAll<Sprite>("Gambar");
        Debug.Log("Jumlah sprite ditemukan: " + semuaSprite.Length);
        foreach (Sprite s in semuaSprite)
            Debug.Log("🖼️ Sprite: " + s.name);
    }
}
