/*
 * Animates a UI button through a pop-in entrance, an idle bob with a slight scale breathing, a
 * hover enlargement and a press-and-rebound click. Awake records the resting scale and anchored
 * position, and every animation scales or offsets relative to those two values. OnEnable resets
 * the flags and restarts the entrance each time the object is enabled. Update drives idle and
 * hover only after the entrance has finished and while no click runs, and the click coroutine
 * holds isAnimatingKlik so Update leaves the transform to it until it restores the rest pose.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AnimasiButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    [Header("Animasi Hover")]
    public float scaleHover = 1.15f;
    public float kecepatanHover = 10f;

    [Header("Animasi Klik")]
    public float scaleKlik = 0.85f;
    public float durasiKlik = 0.1f;

    [Header("Animasi Idle")]
    public bool idleAktif = true;
    public float kecepatanIdle = 2f;
    public float tinggiIdle = 5f;
    public float delayIdle = 0f;

    [Header("Animasi Masuk")]
    public float delayMasuk = 0f;
    public float durasiMasuk = 0.5f;

    private RectTransform rectTransform;
    private Vector3 scaleAwal;
    private Vector2 posisiAwal;
    private bool isHover = false;
    private bool isAnimatingKlik = false;
    private float waktuIdle = 0f;
    private bool sudahMasuk = false;
    /// <summary>
    /// OnEnable returns early while this is false, so it never uses rectTransform before Awake has
    /// cached it.
    /// </summary>
    private bool sudahInit = false;

    void Awake()
    {
        // Dipanggil sekali saat pertama kali
        rectTransform = GetComponent<RectTransform>();
        scaleAwal     = rectTransform.localScale;
        posisiAwal    = rectTransform.anchoredPosition;
        sudahInit = true;
    }

    void Start()
    {
        // Tidak panggil OnEnable di Start
    }

    void OnEnable()
    {
        if (!sudahInit) return;
        // Stops any entrance or click coroutine from an earlier enable, so only the fresh entrance
        // drives the transform.
        StopAllCoroutines();
        isHover = false;
        isAnimatingKlik = false;
        sudahMasuk = false;
        // The idle clock starts at -delayIdle, which shifts the phase of the sine waves rather
        // than pausing them; for example, delayIdle 0.5 with kecepatanIdle 2 starts the bob at
        // sin(-1).
        waktuIdle = -delayIdle;

        // Zero scale makes the entrance grow from nothing, and restoring the position clears any
        // idle offset left when the object was disabled.
        rectTransform.localScale = Vector3.zero;
        rectTransform.anchoredPosition = posisiAwal;

        StartCoroutine(AnimasiMasuk());
    }

    void OnDisable()
    {
        StopAllCoroutines();
        isAnimatingKlik = false;
        isHover = false;
        sudahMasuk = false;
    }

    System.Collections.IEnumerator AnimasiMasuk()
    {
        if (delayMasuk > 0) yield return new WaitForSeconds(delayMasuk);

        float timer = 0;
        // A durasiMasuk of 0 skips the loop, and the button appears at full size at once.
        while (timer < durasiMasuk)
        {
            timer += Time.deltaTime;
            float t = timer / durasiMasuk;
            // Overshoot effect - membesar lebih dulu lalu balik ke normal
            float overshoot = Mathf.Sin(t * Mathf.PI);
            // At t = 0.5 this gives 0.5 + 0.3 = 0.8. The sine term never outgrows the lerp, so the
            // scale rises to 1 without passing it. Max(0) keeps the scale from going negative.
            float skala = Mathf.Lerp(0f, 1f, t) + overshoot * 0.3f;
            rectTransform.localScale = scaleAwal * Mathf.Max(0f, skala);
            yield return null;
        }
        // The last frame can push t past 1, so the scale is snapped to the exact rest value.
        rectTransform.localScale = scaleAwal;
        sudahMasuk = true;
        waktuIdle = -delayIdle;
    }

    void Update()
    {
        // Idle and hover wait for the entrance, and both pause while the click animation owns the
        // scale.
        if (!sudahMasuk || isAnimatingKlik) return;

        // With idleAktif off and no hover, nothing is written, so the transform keeps whatever
        // pose it was last given.
        if (idleAktif && !isHover)
        {
            // Bouncing idle
            waktuIdle += Time.deltaTime;
            // With kecepatanIdle 2 and tinggiIdle 5, the offset swings between -5 and +5 units
            // with a period of about 3.14 seconds.
            float posY = Mathf.Sin(waktuIdle * kecepatanIdle) * tinggiIdle;
            rectTransform.anchoredPosition = new Vector2(posisiAwal.x, posisiAwal.y + posY);

            // Scale breathing
            float scaleBreath = 1f + Mathf.Sin(waktuIdle * kecepatanIdle * 0.7f) * 0.03f;
            rectTransform.localScale = scaleAwal * scaleBreath;
        }
        else if (isHover)
        {
            // Hover - lebih halus
            rectTransform.localScale = Vector3.Lerp(
                rectTransform.localScale,
                scaleAwal * scaleHover,
                Time.deltaTime * kecepatanHover
            );
            // Hover eases the position back to rest, removing the idle offset. At 60 fps with
            // kecepatanHover 10, each frame closes about a sixth of the remaining gap.
            rectTransform.anchoredPosition = Vector2.Lerp(
                rectTransform.anchoredPosition,
                posisiAwal,
                Time.deltaTime * kecepatanHover
            );
        }
    }

    // Hover diaktifkan lewat IPointerEnterHandler

    public void OnPointerEnter(PointerEventData eventData)
    {
        // Hover is ignored mid-click because EfekKlik owns the scale until it finishes; a hover that
        // began before the click resumes after it.
        if (!isAnimatingKlik)
            isHover = true;
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        // Exit clears hover even during a click, so the button returns to idle once the click
        // ends.
        isHover = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Presses that arrive during a running click are ignored rather than restarting it.
        if (!isAnimatingKlik)
            StartCoroutine(EfekKlik());
    }

    /// <summary>
    /// The interface requires this method, and the click plays its full length whether or not the
    /// pointer is released.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData) { }

    System.Collections.IEnumerator EfekKlik()
    {
        isAnimatingKlik = true;

        float timer = 0f;
        // The press starts from the current scale, which may still be enlarged by hover.
        Vector3 scaleStart = rectTransform.localScale;
        Vector3 scaleKlikTarget = scaleAwal * scaleKlik;

        // Pencet ke dalam
        while (timer < durasiKlik)
        {
            timer += Time.deltaTime;
            float t = timer / durasiKlik;
            rectTransform.localScale = Vector3.Lerp(scaleStart, scaleKlikTarget, t);
            yield return null;
        }

        // Membal keluar melewati batas normal (overshoot)
        timer = 0f;
        // The rebound takes twice as long as the press.
        float durasiKembali = durasiKlik * 2f;
        while (timer < durasiKembali)
        {
            timer += Time.deltaTime;
            float t = timer / durasiKembali;
            // Sin wave = bounce effect
            float bounce = 1f + Mathf.Sin(t * Mathf.PI) * 0.25f;
            // At t = 0.5 with scaleKlik 0.85, the lerp gives 0.925 and the bounce gives 1.25, so
            // the scale peaks near 1.16 before settling back to 1.
            rectTransform.localScale = Vector3.Lerp(scaleKlikTarget, scaleAwal, t) * bounce;
            yield return null;
        }

        // Resets both scale and position. isHover is left as it is, so a hover still in place
        // resumes on the next Update.
        rectTransform.localScale = scaleAwal;
        rectTransform.anchoredPosition = posisiAwal;
        isAnimatingKlik = false;
    }
}
