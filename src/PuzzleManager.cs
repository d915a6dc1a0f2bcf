using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Drag-and-drop animal puzzle: the drop zone shows the animal wanted, and the child drags the
/// matching item onto it. A right drop scores 10 and, after a pause, asks for the next animal.
/// </summary>
public class PuzzleManager : MonoBehaviour
{
    [Header("Item Hewan")]
    public DragItem[] daftarItem;
    // One name per item, in the same order; the sprite is Resources Gambar/hewan/<nama>.
    public string[] namaHewan;

    [Header("Drop Zone")]
    public RectTransform dropZoneRect;
    public Image imageTarget;

    [Header("Skor")]
    public TextMeshProUGUI textSkor;

    private int indexTarget = 0;
    private int skor = 0;
    private AudioSource audioSource;

    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        if (audioSource == null)
            audioSource = gameObject.AddComponent<AudioSource>();

        for (int i = 0; i < daftarItem.Length; i++)
        {
            DragItem item = daftarItem[i];
            item.indexHewan = i;
            item.puzzleManager = this;
            item.dropZoneRect = dropZoneRect;

            Sprite sp = Resources.Load<Sprite>($"Gambar/hewan/{namaHewan[i]}");
            if (sp != null) item.GetComponent<Image>().sprite = sp;
            else Debug.LogWarning($"⚠️ Gambar tidak ditemukan: Gambar/hewan/{namaHewan[i]}");
        }

        TampilkanTarget();
    }

    void TampilkanTarget()
    {
        indexTarget = Random.Range(0, daftarItem.Length);
        imageTarget.sprite = daftarItem[indexTarget].GetComponent<Image>().sprite;
        textSkor.text = "Skor: " + skor.ToString();
        Debug.Log("🎯 Cari hewan: " + namaHewan[indexTarget]);
    }

    /// <summary>
    /// Called by DropZone.OnDrop and by DragItem.OnEndDrag. A right item is locked by SetBenar and a
    /// wrong one is sent back at once, so the second call of the same drop does not judge it again.
    /// </summary>
    public void CekJawaban(DragItem item)
    {
        if (item.indexHewan == indexTarget)
        {
            item.SetBenar();
            skor += 10;
            textSkor.text = "Skor: " + skor.ToString();
            Debug.Log("✅ Benar! Skor: " + skor.ToString());
            PutarSuara("suara_benar");
            StartCoroutine(LanjutTarget(item));
        }
        else
        {
            Debug.Log("❌ Salah! Yang dicari: " + namaHewan[indexTarget]);
            PutarSuara("suara_salah");
            item.KembaliKePosisiAsal();
        }
    }

    IEnumerator LanjutTarget(DragItem itemBenar)
    {
        // The same pause as KuisManager's popup, so the right animal is seen on the zone first.
        yield return new WaitForSeconds(1.5f);

        // Only the dragged item is sent back; KembaliKePosisiAsal on an item that was never dragged
        // would move it to (0,0).
        itemBenar.KembaliKePosisiAsal();
        foreach (DragItem item in daftarItem)
            item.ResetItem();

        TampilkanTarget();
    }

    void PutarSuara(string namaSuara)
    {
        AudioClip clip = Resources.Load<AudioClip>("Audio/" + namaSuara);
        if (clip != null) audioSource.PlayOneShot(clip);
    }
}
