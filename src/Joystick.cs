/*
 * Turns a ScrollRect into an on-screen joystick. While it is dragged, the handle (content) follows
 * the pointer but stays inside a circle around the control's centre.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Joystick : ScrollRect
{
    private RectTransform myRectTransform;

    public RectTransform rectTransform
    {
        get
        {
            if (myRectTransform == null)
            {
                myRectTransform = GetComponent<RectTransform>();
            }
            return myRectTransform;
        }
    }

    public override void OnDrag(PointerEventData eventData)//當Joystick被拖曳時呼叫
    {
        Vector2 pointerPos = eventData.position;
        Vector3 dir = new Vector3(pointerPos.x, pointerPos.y, 0) - rectTransform.position;

        // The radius is half the rect's width. On a stick 100 wide, a pointer 80 units away puts
        // the handle 50 units out in the same direction.
        float radius = rectTransform.sizeDelta.x / 2;
        float dirLength = dir.magnitude;

        if (dirLength < radius)
        {
            content.position = pointerPos;
        }
        else
        {
            Vector3 clampPos = rectTransform.position + dir.normalized * radius;
            content.position = clampPos;
        }
    }
}
