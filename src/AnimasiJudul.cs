/*
 * Animates a title element. Start caches its rest position and scale, moves it 300 units down and
 * shrinks it to zero, then runs an entrance coroutine that slides and grows it back along
 * kurvamasuk. When the entrance finishes it chains into an endless idle coroutine that bobs, tilts
 * and pulses the title around those rest values.
 */
using UnityEngine;

public class AnimasiJudul : MonoBehaviour
{
    [Header("Pengaturan Animasi")]
    public float kecepatanBounce = 2f;
    public float tinggiBounce = 15f;
    public float kecepatanRotasi = 3f;
    public float sudutRotasi = 5f;
    public float kecepatanScale = 1.5f;
    public float scaleMin = 0.95f;
    public float scaleMax = 1.05f;

    [Header("Animasi Masuk")]
    public float durasiMasuk = 0.8f;
    public AnimationCurve kurvamasuk = AnimationCurve.EaseInOut(0f, 0f, 1f, 1f);

    private RectTransform rectTransform;
    private Vector2 posisiAwal;
    private Vector3 scaleAwal;
    /// <summary>
    /// Accumulates for the whole idle phase and is never reset.
    /// </summary>
    private float waktu = 0f;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        posisiAwal = rectTransform.anchoredPosition;
        scaleAwal = rectTransform.localScale;

        // Mulai dari posisi bawah dan scale 0
        rectTransform.anchoredPosition = new Vector2(posisiAwal.x, posisiAwal.y - 300f);
        rectTransform.localScale = Vector3.zero;

        StartCoroutine(AnimasiMasuk());
    }

    System.Collections.IEnumerator AnimasiMasuk()
    {
        float timer = 0f;
        Vector2 posisiStart = rectTransform.anchoredPosition;

        while (timer < durasiMasuk)
        {
            timer += Time.deltaTime;
            float t = kurvamasuk.Evaluate(timer / durasiMasuk);

            rectTransform.anchoredPosition = Vector2.Lerp(posisiStart, posisiAwal, t);
            // Scale sempat membesar lalu balik (elastic effect)
            float scaleEfek = Mathf.Sin(t * Mathf.PI * 0.5f);
            float overshoot = 1f + Mathf.Sin(t * Mathf.PI) * 0.3f;
            // scaleEfek rises along a quarter sine while overshoot peaks at 1.3 midway. At t =
            // 0.75 this gives about 0.924 × 1.212 ≈ 1.12, so the title grows past full size before
            // settling at 1.
            rectTransform.localScale = scaleAwal * scaleEfek * overshoot;

            yield return null;
        }

        rectTransform.anchoredPosition = posisiAwal;
        rectTransform.localScale = scaleAwal;
        // Idle starts only after the snap, so its sine offsets are applied around the exact rest
        // pose.
        StartCoroutine(AnimasiIdle());
    }

    System.Collections.IEnumerator AnimasiIdle()
    {
        while (true)
        {
            waktu += Time.deltaTime;

            // Bouncing - naik turun
            float posY = Mathf.Sin(waktu * kecepatanBounce) * tinggiBounce;
            rectTransform.anchoredPosition = new Vector2(posisiAwal.x, posisiAwal.y + posY);

            // Rotasi - miring kiri kanan sedikit
            float rotasi = Mathf.Sin(waktu * kecepatanRotasi) * sudutRotasi;
            rectTransform.localRotation = Quaternion.Euler(0, 0, rotasi);

            // Scaling - membesar mengecil
            float scale = Mathf.Lerp(scaleMin, scaleMax, (Mathf.Sin(waktu * kecepatanScale) + 1f) / 2f);
            rectTransform.localScale = scaleAwal * scale;

            yield return null;
        }
    }
}
