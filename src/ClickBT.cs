/*
 * Records in one static flag whether the pointer is over this UI element, so Bird and GameUI
 * ignore clicks made there.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ClickBT : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public static bool on = false;

    public void OnPointerEnter(PointerEventData eventData)
    {
        on = true;          //Курсор в пределах UI
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        on = false;         //Курсор за пределами UI
    }
}
