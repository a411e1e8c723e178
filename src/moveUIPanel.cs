/*
 * While the pointer is held on this element, each frame moves panel to the mouse's world position,
 * shifted by yBias and with z set to 0.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class moveUIPanel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public GameObject panel;
    public float yBias = -9f;
    bool down;

    public void OnPointerDown(PointerEventData eventData)
    {
        down = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        down = false;
    }

    void Update()
    {
        if (!down) return;

        Vector3 position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        position.y = position.y + yBias;
        position.z = 0;
        panel.transform.position = position;
    }
}
