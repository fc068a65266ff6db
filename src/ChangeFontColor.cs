/*
 * Only when enable is ticked, looks up the TextMesh on this object at Awake (replacing any
 * Inspector-assigned one) and sets its renderer material's colour.
 */
using UnityEngine;

public class ChangeFontColor : MonoBehaviour {
    public TextMesh textMesh;
    public Color color;
    public bool enable;

    void Awake()
    {
        if (!enable)
            return;

        textMesh = gameObject.GetComponent("TextMesh") as TextMesh;

        if ((bool)textMesh == false)
            return;
        textMesh.renderer.material.color = color;
    }
}
