/*
 * Receives drops on this UI area and passes the dropped object's DragItem to
 * PuzzleManager.CekJawaban, logging pointer enter, exit and drop. Drops with no dragged object, or
 * with an object that has no DragItem, log a warning and are ignored.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DropZone : MonoBehaviour,
    IDropHandler, IPointerEnterHandler, IPointerExitHandler
{
    public PuzzleManager puzzleManager;

    public void OnPointerEnter(PointerEventData eventData)
    {
        Debug.Log("🎯 Pointer masuk DropZone");
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Debug.Log("🚪 Pointer keluar DropZone");
    }

    public void OnDrop(PointerEventData eventData)
    {
        Debug.Log("✅ OnDrop terpanggil!");
        if (eventData.pointerDrag == null)
        {
            Debug.LogWarning("⚠️ pointerDrag null!");
            return;
        }
        // pointerDrag is the object the drag started on, not whatever lies under the pointer.
        DragItem item = eventData.pointerDrag.GetComponent<DragItem>();
        if (item == null)
        {
            Debug.LogWarning("⚠️ DragItem tidak ditemukan!");
            return;
        }
        puzzleManager.CekJawaban(item);
    }
}
