/*
 * Makes a UI item draggable onto a drop zone. Begin drag records the item's position and parent,
 * reparents it to the canvas so it draws on top, and lets raycasts pass through it. End drag
 * either hands the item to PuzzleManager.CekJawaban when its rectangle overlaps dropZoneRect, or
 * sends it home. sedangDiproses locks the item while an answer is checked, SetBenar locks it for
 * good, and ResetItem clears both locks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DragItem : MonoBehaviour,
    IBeginDragHandler, IDragHandler, IEndDragHandler
{
    [HideInInspector] public int indexHewan;
    [HideInInspector] public PuzzleManager puzzleManager;
    [HideInInspector] public RectTransform dropZoneRect;

    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    private Vector2 posisiAsal;
    private Transform parentAsal;
    private Canvas canvas;
    private bool sudahBenar;
    private bool sedangDiproses;

    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvas = GetComponentInParent<Canvas>();
        canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup == null)
            canvasGroup = gameObject.AddComponent<CanvasGroup>();
    }

    public void ResetItem()
    {
        sudahBenar = false;
        sedangDiproses = false;
    }

    public void SetBenar()
    {
        sudahBenar = true;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (sudahBenar || sedangDiproses) return;
        posisiAsal = rectTransform.anchoredPosition;
        parentAsal = transform.parent;
        // Passing true keeps the world position, so the item does not jump when it changes parent.
        transform.SetParent(canvas.transform, true);
        transform.SetAsLastSibling();
        // With raycasts off, pointer events reach what lies under the item, such as a drop zone's
        // OnDrop.
        canvasGroup.blocksRaycasts = false;
        canvasGroup.alpha = 0.85f;
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (sudahBenar || sedangDiproses) return;
        // The pointer delta is in screen pixels, so dividing by scaleFactor converts it to canvas
        // units and the item tracks the pointer.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Alpha and raycasts are restored before the early return, so a locked item is never left
        // faded.
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;

        if (sudahBenar || sedangDiproses) return;
        if (dropZoneRect != null && IsOverDropZone())
        {
            // The item is locked before the check, so drags during the answer check are ignored.
            sedangDiproses = true;
            puzzleManager.CekJawaban(this);
        }
        else
        {
            KembaliKePosisiAsal();
        }
    }

    public void KembaliKePosisiAsal()
    {
        // posisiAsal was recorded in the original parent's space, so the item is reparented first
        // and then that position is restored.
        if (parentAsal != null) transform.SetParent(parentAsal, false);
        rectTransform.anchoredPosition = posisiAsal;
        sedangDiproses = false;
    }

    bool IsOverDropZone()
    {
        Vector3[] cornersItem = new Vector3[4];
        Vector3[] cornersDrop = new Vector3[4];
        rectTransform.GetWorldCorners(cornersItem);
        dropZoneRect.GetWorldCorners(cornersDrop);

        // Corners 0 and 2 are the bottom-left and top-right in world space. Any overlap of the two
        // axis-aligned rectangles counts as a hit, not just the item's centre.
        Rect rectItem = new Rect(
            cornersItem[0].x, cornersItem[0].y,
            cornersItem[2].x - cornersItem[0].x,
            cornersItem[2].y - cornersItem[0].y);
        Rect rectDrop = new Rect(
            cornersDrop[0].x, cornersDrop[0].y,
            cornersDrop[2].x - cornersDrop[0].x,
            cornersDrop[2].y - cornersDrop[0].y);

        return rectItem.Overlaps(rectDrop);
    }
}
