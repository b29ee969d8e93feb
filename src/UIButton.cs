/*
 * A sprite button driven by pointer events. A press fires ButtonDown and then ButtonPress on every
 * frame until release, which fires ButtonUp. OnButtonNormal and OnButtonPress swap the sprite and
 * can be hooked to those events.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(BoxCollider))]
public class UIButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private SpriteRenderer spriteRenderer;
    private bool isPress;

    public Sprite normal, press;

    public UnityEvent ButtonDown;
    public UnityEvent ButtonUp;
    public UnityEvent ButtonPress;

    private void Awake()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteRenderer.sprite = normal;
    }

    public void OnButtonNormal()
    {
        spriteRenderer.sprite = normal;
    }

    public void OnButtonPress()
    {
        spriteRenderer.sprite = press;
    }

    void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
    {
        Debug.Log(gameObject.name + " Down");
        ButtonDown.Invoke();
        isPress = true;
        // Each press starts a new loop, which ends on its first check after isPress turns false.
        StartCoroutine(OnPress());
    }

    void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
    {
        ButtonUp.Invoke();
        isPress = false;
    }

    private IEnumerator OnPress()
    {
        while (isPress)
        {
            ButtonPress.Invoke();
            // Yielding null waits one frame, so ButtonPress fires once per frame while the button
            // is held.
            yield return null;
        }
    }
}
